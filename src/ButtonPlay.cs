/*
 * Holds the mission and airplane chosen in the menu and launches the game from the Play button.
 * Play either starts a purchase for an unowned airplane, spends one fuel and loads the game scene
 * with the selection stored in TGGameManager, or opens the fuel offer when the tank is empty. The
 * setters update the button text and background sprite to match the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ButtonPlay : MonoBehaviour
{
    [HideInInspector]
    public DefinitionMission selectedMission;
    [HideInInspector]
    public DefinitionAirplane selectedAirplane;
    Text buttonText;
    [HideInInspector]
    bool clicked = false;
    MenuController menuController;
    [HideInInspector]
    public MenuContainerAirplaneGroups airplaneGroups;
    public Sprite ownedSprite;
    public Sprite downloadSprite;
    public Sprite buySprite;
    Image currentBackground;
    public GameObject FuelOffer;
    Text missionText;
    public Text freeFlightText;
    // Use this for initialization
    void Start()
    {
        airplaneGroups = FindObjectOfType<MenuContainerAirplaneGroups>();
        menuController = FindObjectOfType<MenuController>();
        currentBackground = this.GetComponent<Image>();
        clicked = false;
        // Found by name anywhere in the scene, while missionText is looked up only under this
        // button.
        buttonText = GameObject.Find("TextButtonPlay").GetComponent<Text>();
        missionText = GetComponent<RectTransform>().Find("TextPlayMission").GetComponent<Text>();
    }

    void OnEnable()
    {
        Time.timeScale = 1;
    }

    public void Play()
    {
        Time.timeScale = 1;
        if (!clicked)
        {
            if (selectedAirplane != null && !selectedAirplane.owned)
            {
                //Comprar aviao
                TGTools.Billing.StartItemPurchase(selectedAirplane.name);
            }
            else if (PlayerPrefsHelper.GetFuel() > 0)
            {
                if (selectedAirplane != null && selectedMission != null)
                {
                    // City is the third underscore-separated part of the mission name, as in
                    // ButtonFreeFlight.
                    PlayerPrefsHelper.SetLastCity(selectedMission.name.Split('_')[2]);
                    PlayerPrefsHelper.SetLastAirplane(airplaneGroups.GetSelectedAirplaneGroupName(), airplaneGroups.GetSelectedAirplaneName());
                    TGTools.Billing.ExpendCurrencyAmount(TGInAppsCurrencyName.Fuel, 1);
                    menuController.setPush();
                    // Locks further clicks before the scene loads.
                    clicked = true;
                    TGGameManager.currentMission = selectedMission;
                    TGGameManager.currentAirplane = selectedAirplane;
                    TGTools.LoadScene("GameScene");
                }
            }
            else
            {

                FuelOffer.SetActive(true);
            }
        }
    }

    public void SetSelectedMission(DefinitionMission mission)
    {
        selectedMission = mission;
        if (mission != null)
        {
            // Looks up the city whose name matches the third part of the mission name, ignoring
            // case and surrounding spaces, and appends the second part, which is the mission
            // number. First throws if no city matches.
            missionText.text = MenuController.citiesDefinitions.Where(c => c.name.ToLower().Trim() == selectedMission.name.Split('_')[2].ToLower().Trim()).First().displayName + " - " + selectedMission.name.Split('_')[1];
            // Shows only the city display name on the free-flight label.
            freeFlightText.text = MenuController.citiesDefinitions.Where(c => c.name.ToLower().Trim() == selectedMission.name.Split('_')[2].ToLower().Trim()).First().displayName;
        }
        else
        {
            missionText.text = string.Empty;
        }
    }
    public void SetSelectedAirplane(DefinitionAirplane airplane)
    {
        // A null airplane is ignored and the previous selection is kept.
        if (airplane == null)
        {
            return;
        }
        selectedAirplane = airplane;
        if (airplane != null && !airplane.owned)
        {
            // Checks every in-app entry, so when several bundles occur in the name, the price text
            // of the last match wins. If none match, the text stays unchanged.
            for (int i = 0; i < TGInApps.INAPPS.Length; i++)
            {
                if (airplane.name.Contains(TGInApps.INAPPS[i].bundle))
                {
                    buttonText.text = TGInApps.INAPPS[i].priceText;
                }
            }
            currentBackground.sprite = buySprite;
        }
        else
        {
            buttonText.text = string.Empty;
            currentBackground.sprite = ownedSprite;
        }

    }

    /// <summary>
    /// Both owned and downloaded give the owned sprite, owned alone gives the download sprite, and
    /// anything else gives the buy sprite.
    /// </summary>
    public void SetTextAndImage(string text, bool owned, bool downloaded)
    {
        buttonText.text = text;
        if (owned && downloaded)
        {
            currentBackground.sprite = ownedSprite;
        }
        else if (owned && !downloaded)
        {
            currentBackground.sprite = downloadSprite;
        }
        else
        {
            currentBackground.sprite = buySprite;

        }
    }
    /// <summary>
    /// Returns an empty string instead of null when nothing is selected.
    /// </summary>
    public string GetSelectedAirplane()
    {
        if (selectedAirplane != null)
        {
            return selectedAirplane.name;
        }
        return string.Empty;
    }
}
