/*
 * Each physics step, shows the second child (the purchased image) if TGTools.Billing reports an
 * item named like this GameObject as purchased. Otherwise it shows the first child (the buy
 * image).
 */
using UnityEngine;

public class CheckButtonPurchased : MonoBehaviour {

    GameObject purchasedImage;
    GameObject buyImage;
	// Use this for initialization
	void Awake () {
        buyImage = transform.GetChild(0).gameObject;
        purchasedImage = transform.GetChild(1).gameObject;
	}
	
	void FixedUpdate () {
	if (TGTools.Billing.IsPurchased(this.gameObject.name))
        {
            buyImage.SetActive(false);
            purchasedImage.SetActive(true);
        }
     else
        {
            buyImage.SetActive(true);
            purchasedImage.SetActive(false);
        }
     }
}
