/*
 * Drives one city button. Initialize reads purchase state and price, lays out the price badge in a
 * wide buy form or a narrow owned form, and registers the button by item name. Store updates can
 * refresh the price text, purchase and download calls switch to the owned form, and a click sends
 * the city's state to the parent container. Selecting a city spawns a missions container to its
 * right, and while any city is selected the price badges stay hidden.
 */
using UnityEngine;

public class MenuButtonCity : MonoBehaviour
{
	[HideInInspector]
	public float					desiredX;
	[HideInInspector]
	public float					originalXPosition;
	[HideInInspector]
	public RectTransform			myTransform;

	private MenuContainerCities		parentContainer;
	private int						myIndex;
	private GameObject				missionsContainer;
	private int						leftOffsetPixels;
	private GameObject[]			priceItems;
	private bool					owned;
	private string					price;
	private string					itemName;
	private UnityEngine.UI.Image	imagePriceBackground;
	private MenuController			menuController;
	private UnityEngine.UI.Text		infoText;
	private bool					downloaded;
	private ClickSound				clickSound;

	private void Start()
	{
		// Subscribed here and removed in OnDestroy, so the store event never calls a destroyed
		// button.
		TGTools.Billing.onReceivedInApps += Billing_OnReceivedInApps;
	}

	private void Billing_OnReceivedInApps()
	{
		for (int i = 0; i < TGInApps.INAPPS.Length; i++)
		{
			// Matches by substring of the GameObject name, unlike the exact item-name match in
			// Initialize.
			if (gameObject.name.Contains(TGInApps.INAPPS[i].bundle))
			{
				SetPriceText(TGInApps.INAPPS[i].priceText);
			}
		}
	}

	private void OnDestroy()
	{
		if (TGTools.Billing != null)
			TGTools.Billing.onReceivedInApps -= Billing_OnReceivedInApps;
	}

	public void SetPriceText(string price)
	{
		// Owned cities keep an empty price, so late store data cannot bring a price back.
		if (!owned)
		{
			this.price = price;
			infoText.text = price;
		}
	}

	public void Initialize(MenuContainerCities parent, int index, int leftOffsetPixels, string itemname)
	{
		clickSound = FindObjectOfType<ClickSound>();
		menuController = FindObjectOfType<MenuController>();
		myTransform = GetComponent<RectTransform>();
		parentContainer = parent;
		myIndex = index;
		originalXPosition = myTransform.anchoredPosition.x;
		desiredX = originalXPosition;
		this.leftOffsetPixels = leftOffsetPixels;
		priceItems = new GameObject[] { myTransform.Find("ImagePriceBackground").gameObject };
		imagePriceBackground = myTransform.Find("ImagePriceBackground").gameObject.GetComponent<UnityEngine.UI.Image>();
		infoText = gameObject.GetComponentInChildren<UnityEngine.UI.Text>();
		owned = TGTools.Billing.IsPurchased(itemname);
		if (!owned)
		{
			downloaded = true;
            
			for (int i = 0; i < TGInApps.INAPPS.Length; i++)
			{
				// Needs an exact bundle match. With no match, or a blank price, the badge falls
				// back to "$".
				if (itemname == TGInApps.INAPPS[i].bundle)
				{
					price = TGInApps.INAPPS[i].priceText;
				}
			}

			if (price == null || price.Trim() == string.Empty)
			{
				price = "$";
			}
			infoText.text = price;
			imagePriceBackground.sprite = menuController.upperBuyImage;
			// Unowned layout uses a wider 272 by 86 badge to fit the price text; the owned layout
			// below is 152 wide and shifted right.
			imagePriceBackground.GetComponent<RectTransform>().anchoredPosition = new Vector2(104.33f, -121.5f);
			imagePriceBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(272f, 86f);
		}
		else
		{
			price = string.Empty;
			downloaded = true;
			imagePriceBackground.sprite = menuController.upperOwnedImage;
			imagePriceBackground.GetComponent<RectTransform>().anchoredPosition = new Vector2(165f, -121.5f);
			imagePriceBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(152f, 86f);
		}

		itemName = itemname;
		imagePriceBackground = priceItems[0].GetComponent<UnityEngine.UI.Image>();
		// Dictionary.Add throws if a button with this item name is already registered, so item
		// names must be unique.
		menuController.citiesButtonsBundles.Add(itemname, this);
	}


	public void SetItemPurchased()
	{
		owned = true;
		for (int i = 0; i < MenuController.citiesDefinitions.Count; i++)
		{
			// Names are compared lowercased and trimmed, and only the first matching definition is
			// marked owned.
			if (MenuController.citiesDefinitions[i].name.ToLower().Trim() == itemName.ToLower().Trim())
			{
				MenuController.citiesDefinitions[i].owned = true;
				break;
			}
		}
		imagePriceBackground.GetComponent<RectTransform>().anchoredPosition = new Vector2(104.33f, -121.5f);
		imagePriceBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(272f, 86f);

		// Ends in the narrow owned layout, replacing the position and size set just above.
		UpdateCityDownloaded();
	}

	public void UpdateDownloadPct(string pct)
	{
		// Shows the given progress string unchanged in the badge text.
		infoText.text = pct;
	}

	public void UpdateCityDownloaded()
	{
		downloaded = true;
		imagePriceBackground.sprite = menuController.upperOwnedImage;
		imagePriceBackground.GetComponent<RectTransform>().anchoredPosition = new Vector2(165f, -121.5f);
		imagePriceBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(152f, 86f);
		infoText.text = string.Empty;
	}

	public void OnClick()
	{
		clickSound.PlayClickSound();
		parentContainer.HandleItemClick(myIndex, owned, price, itemName, downloaded);
	}

	public void UnselectThisItem()
	{
		if (missionsContainer != null)
		{
			missionsContainer.AddComponent<MoveRightAndDestroy>();
			missionsContainer = null;
		}
	}

	public void CreateMissionsContainer(TextAsset missionsXML)
	{
		// An older container is sent off to animate out before the new one replaces the reference.
		if (missionsContainer != null)
		{
			missionsContainer.AddComponent<MoveRightAndDestroy>();
		}
		missionsContainer = GameObject.Instantiate(menuController.missionsContainerTemplate);
		RectTransform containerTransform = missionsContainer.GetComponent<RectTransform>();
		containerTransform.SetParent(myTransform.parent);
		containerTransform.SetSiblingIndex(0);
		
		containerTransform.localScale = Vector3.one;
		// Placed right after this button plus the left offset; the width uses the same canvas
		// formula as the airplane list.
		containerTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x + myTransform.sizeDelta.x + (leftOffsetPixels), 0f);
		containerTransform.sizeDelta = new Vector2(menuController.canvasX - (myTransform.anchoredPosition.x * 2f + myTransform.sizeDelta.x), 0);

		missionsContainer.GetComponent<MenuContainerMissions>().Initialize(missionsXML, leftOffsetPixels);
		// Asks the parent to refresh the price badges, which ShowPrice hides while a city is
		// selected.
		parentContainer.SetPricesVisibility();
	}

	public void AdjustVisibility(bool visible)
	{
		GetComponent<UnityEngine.UI.Image>().enabled = visible;
		for(int i = 0 ; i < myTransform.childCount; i++)
		{
			myTransform.GetChild(i).gameObject.SetActive(visible);
		}
		ShowPrice(visible);
	}
	
	public void CheckVisibleAndAdjust()
	{
		AdjustVisibility(parentContainer.IsItemVisible(myIndex));
	}

	public void ShowPrice(bool show)
	{
		// Any selected city (an index other than -1) overrides the request and keeps every price
		// hidden.
		if (parentContainer.selectedCity != -1)
		{
			show = false;
		}
		for(int i = 0 ; i < priceItems.Length; i++)
		{
			priceItems[i].SetActive(show);
		}
	}
}
