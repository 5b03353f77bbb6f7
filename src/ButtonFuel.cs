/*
 * Draws the player's fuel as up to ten coloured bars and runs the fuel offer panel, with a
 * rewarded-video button and a purchase button. When a rewarded video completes, one fuel is added
 * and the bars are redrawn. The video button is greyed out and disabled whenever no rewarded ad is
 * available.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFuel : MonoBehaviour
{

    public GameObject litFuelPrefab;
    public GameObject fuelOffers;
    private RectTransform myTransform;
    /// <summary>
    /// Anchored position of the first bar. Each later bar is shifted right by litOffsetX.
    /// </summary>
    private Vector2 startLitPosition = new Vector2(-72, 29);
    private float litOffsetX = 26.4f;
    GameObject watchVideoButton;
    /// <summary>
    /// Ten colours, one per bar position, so the bar at index i always has the same colour.
    /// UpdateFuel clamps the count to 10 to stay within this array.
    /// </summary>
    Color[] colors = new Color[]
    {
        new Color(217 / 255F,33 / 255F,40 / 255F),new Color(217 / 255F,33 / 255F,40 / 255F),new Color(217 / 255F,33 / 255F,40 / 255F),
 new Color(244 / 255F,116 / 255F,33 / 255F), 
 new Color(244 / 255F,116 / 255F,33 / 255F), 
 new Color(244 / 255F,116 / 255F,33 / 255F), 
 new Color(198 / 255F,219 / 255F,48 / 255F), 
 new Color(198 / 255F,219 / 255F,48 / 255F), 

        new Color(51 / 255F,217 / 255F,55 / 255F), new Color(51 / 255F,217 / 255F,55 / 255F)
    };
    void Start()
    {
        myTransform = GetComponent<RectTransform>();
        watchVideoButton = myTransform.Find("ImageBuyFuel/ImagePanel/BtnWatchVideo").gameObject;
        // Hides the panel two levels above the video button (ImageBuyFuel) so the offer starts
        // closed.
        watchVideoButton.transform.parent.transform.parent.gameObject.SetActive(false);
        UpdateFuel();
        // Subscribes to rewarded-ad completion. OnDestroy removes the handler so a destroyed
        // button is not called later.
        TGTools.Ads.onRewardedCompleted += RewardedCompleted;
    }

    private void RewardedCompleted()
    {
        TGTools.Billing.AddCurrencyAmount(TGInAppsCurrencyName.Fuel, 1);
        UpdateFuel();
    }

    private void OnDestroy()
    {
        if (TGTools.Ads != null)
        {
            TGTools.Ads.onRewardedCompleted -= RewardedCompleted;
        }
    }

    /// <summary>
    /// The flag is inverted: false shows the offers and true hides them. The video button state is
    /// refreshed on every call.
    /// </summary>
    public void openCloseBtn(bool opened)
    {
        if (!TGTools.Ads.RewardedAvailable())
        {
            if (watchVideoButton && watchVideoButton.GetComponent<Button>())
            {
                watchVideoButton.GetComponent<Button>().enabled = false;
                watchVideoButton.GetComponent<Image>().color = new Color(0.2745f, 0.2745f, 0.2745f, 0.2745f);
            }
        }
        else
        {
            if (watchVideoButton && watchVideoButton.GetComponent<Button>())
            {
                watchVideoButton.GetComponent<Button>().enabled = true;
                watchVideoButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
        }

        if (!opened)
        {

            fuelOffers.SetActive(true);
        }
        else if (opened)
        {
            fuelOffers.SetActive(false);
        }
    }

    public void rewarded()
    {
        TGTools.Ads.ShowRewarded();
    }

    public void buyFuel()
    {
        TGTools.Billing.StartItemPurchase("fullgas");
    }

    public void UpdateFuel()
    {
        // Closes the offer panel on every redraw, including the redraw after a reward.
        openCloseBtn(true);
        int refilCount = PlayerPrefsHelper.GetFuel();
        refilCount = Mathf.Clamp(refilCount, 0, 10);
        // Removes bars from the previous draw by matching the "(Clone)" suffix that Instantiate
        // adds to copied objects.
        foreach (Transform child in transform)
            if (child.name == litFuelPrefab.name + "(Clone)") Destroy(child.gameObject);

        for (int i = 0; i < refilCount; i++)
        {
            GameObject refill = GameObject.Instantiate(litFuelPrefab);

            RectTransform refillRectTransform = refill.GetComponent<RectTransform>();

            refillRectTransform.SetParent(myTransform);
            refillRectTransform.localScale = Vector3.one;

            // Bars run left to right, for example i = 2 gives x = -72 + 26.4 × 2 = -19.2.
            refillRectTransform.anchoredPosition = new Vector2(startLitPosition.x + litOffsetX * i, startLitPosition.y);
            refill.GetComponent<Image>().color = colors[i];
        }
    }
}
