/*
 * Starts a free flight from the menu using the airplane and mission selected in ButtonPlay. An
 * unowned airplane starts a purchase, an empty tank opens the fuel offer, and otherwise one fuel
 * is spent and the game scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonFreeFlight : MonoBehaviour
{

    MenuController menuController;
    ButtonPlay buttonPlay;

    void Start()
    {
        menuController = GameObject.FindObjectOfType<MenuController>();
        buttonPlay = GameObject.FindObjectOfType<ButtonPlay>();
    }

    public void OnClick()
    {
        Time.timeScale = 1;
        if (buttonPlay.selectedAirplane != null && !buttonPlay.selectedAirplane.owned)
        {
            //Comprar aviao
            TGTools.Billing.StartItemPurchase(buttonPlay.selectedAirplane.name);
        }
        else if (PlayerPrefsHelper.GetFuel() > 0)
        {
            if (buttonPlay.selectedAirplane != null && buttonPlay.selectedMission != null)
            {
                // The city is the third underscore-separated part of the mission name, so
                // "Mission_03_X" stores "X". A name with fewer than three parts throws here.
                PlayerPrefsHelper.SetLastCity(buttonPlay.selectedMission.name.Split('_')[2]);
                PlayerPrefsHelper.SetLastAirplane(buttonPlay.airplaneGroups.GetSelectedAirplaneGroupName(), buttonPlay.airplaneGroups.GetSelectedAirplaneName());
                TGTools.Billing.ExpendCurrencyAmount(TGInAppsCurrencyName.Fuel, 1);
                menuController.setPush();
                // Replaces the objective list on the shared selected mission with an empty one, so
                // the flight that follows has no objectives to complete.
                buttonPlay.selectedMission.missionTypes = new List<DefinitionMission.MissionType>();
                TGGameManager.currentMission = buttonPlay.selectedMission;
                TGGameManager.currentAirplane = buttonPlay.selectedAirplane;
                TGTools.LoadScene("GameScene");
            }
        }
        else
        {
            buttonPlay.FuelOffer.SetActive(true);
        }
    }
}
