/*
 * Drives the shop panel: it shows or hides the offers object and marks purchased items. When the
 * panel opens, UpdateOfferChecks pairs each product id with the shop item whose GameObject name
 * equals it. Purchase and restore requests go to Billing, using the button's name as the product
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using static TGTools;


public class ButtonOffers : MonoBehaviour {

	public GameObject offers;


	// Use this for initialization
	void Start () {
		
	}


	public void UpdateOfferChecks()
	{

		// Saves PlayerPrefs before asking Billing for purchase state.
		Debug.Log ("entrouu");	

		PlayerPrefs.Save ();

		string [] iapProductIds = { InAppManager.IAP_PACK_AMERICA, InAppManager.IAP_ALL_PRODUCTS, InAppManager.IAP_PACK_COMMERCIAL, InAppManager.IAP_PACK_MILITARY, InAppManager.IAP_PACK_EUROPE, InAppManager.IAP_PACK_SMALL, InAppManager.IAP_PREMIUM_SUBSCRIBE, InAppManager.IAP_ALL_PRODUCTS };
		for (int i = 0; i < iapProductIds.Length; i++) {
			// Shop items are the children of the offers object's first child, and matching is by
			// exact GameObject name.
			for (int j = 0; j < offers.transform.GetChild (0).childCount; j++) {
				Transform uiShopItem = offers.transform.GetChild (0).GetChild (j);
				if (iapProductIds[i] == uiShopItem.name) {
					// Child 0 of an item acts as its purchased mark; the button stays clickable
					// only while that mark is hidden.
					uiShopItem.GetChild (0).gameObject.SetActive (Billing.IsPurchased (iapProductIds[i]));
					uiShopItem.GetComponent<Button> ().interactable = !uiShopItem.GetChild (0).gameObject.activeSelf;
				}
			}
		}

	}

	/// <summary>
	/// opened is the panel's current state: false refreshes the checks and then shows the panel,
	/// and true hides it.
	/// </summary>
	public void openCloseBtn(bool opened){
		
		if (opened == false) {
			UpdateOfferChecks();
			offers.SetActive (true);
		} else if(opened == true){
			offers.SetActive (false);
		}
	}

	public void purchases(Button btn){
		Debug.Log ("NAME: " + btn.name); 
		// The button's GameObject name must equal the product id for the purchase to start.
		Billing.StartItemPurchase(btn.name);
	}

	public void restore()
	{
		Billing.RestorePurchases();
	}
}
