/*
 * Builds and drives one airplane button. Initialize loads the preview sprite and purchase state,
 * fills in the definition's price and owned flags, and registers the button by airplane name in
 * the menu controller. Purchase and download calls later switch the price badge to the owned
 * sprite and update the play button when this airplane is the selected one. Clicks pass the
 * definition to the parent container, which selects it and shows or hides buttons through
 * AdjustVisibility.
 */
using UnityEngine;

public class MenuButtonAirplane : MonoBehaviour
{
	[HideInInspector]
	public RectTransform	myTransform;
	public float			originalXPosition;

	private MenuContainerAirplanes	parentContainer;
	private int						myIndex;
	private UnityEngine.UI.Image	myImage;
	private UnityEngine.UI.Image	airplaneImage;
	public string					airplaneName;
	private DefinitionAirplane		airplane;
	private GameObject[]			priceItems;
	private UnityEngine.UI.Image	imagePriceBackground;
	private MenuController			menuController;
	private ButtonPlay              playButton;
    private GameObject              imageDownloading;
    private float                   rotationSpeed = -3f;
	private ClickSound				clickSound;

	/// <summary>
	/// Spins the download indicator 3 degrees per frame while it is shown, so its speed follows the
	/// frame rate.
	/// </summary>
	void Update()
	{
		if (imageDownloading.activeInHierarchy)
		{
			imageDownloading.GetComponent<RectTransform>().Rotate(0 , 0, rotationSpeed);
		}
	}


	/// <summary>
	/// Must run before any other method, because every cached reference used below is set here.
	/// </summary>
	public void Initialize(MenuContainerAirplanes parent, int index, DefinitionAirplane definition)
	{
		clickSound = FindObjectOfType<ClickSound>();
		playButton = FindObjectOfType<ButtonPlay>();
		menuController = FindObjectOfType<MenuController>();
		airplane = definition;
		myImage = GetComponent<UnityEngine.UI.Image>();
		myTransform = GetComponent<RectTransform>();
		imageDownloading = myTransform.Find("ImageAirplanePriceBackground/ImageDownloading").gameObject;
		imageDownloading.SetActive(false);
		parentContainer = parent;
		originalXPosition = myTransform.anchoredPosition.x;
		myIndex = index;
		airplaneName = definition.name;
		airplaneImage = myTransform.Find("AirplaneImage").GetComponent<UnityEngine.UI.Image>();
		if (!menuController.airplaneTexturesDictionary.ContainsKey("preview_" + definition.name))
		{
			Debug.LogError("Sprite \"preview_" + definition.name + " not found !");
		}

		// A missing preview only logs the error above; the failed lookup is swallowed so the rest
		// of the button still builds.
		try
		{
			airplaneImage.sprite = menuController.airplaneTexturesDictionary["preview_" + definition.name];
		}
		catch {}

		priceItems = new GameObject[] { myTransform.Find("ImageAirplanePriceBackground").gameObject };
		imagePriceBackground = priceItems[0].GetComponent<UnityEngine.UI.Image>();

		definition.owned = TGTools.Billing.IsPurchased(definition.name);
		// For an unowned airplane the price comes from the last in-app entry whose bundle contains
		// the lowercased, trimmed name, so "Jet " matches a bundle containing "jet". The buy
		// sprite is set whether or not an entry matches.
		if (!definition.owned)
		{
			string	pureName = definition.name.ToLower().Trim();
			for (int i = 0; i < TGInApps.INAPPS.Length; i++)
			{
				if (TGInApps.INAPPS[i].bundle.Contains(pureName))
				{
					
					definition.price = TGInApps.INAPPS[i].priceText;
					imagePriceBackground.sprite = menuController.lowerBuyImage;
				}
				else
				{
					imagePriceBackground.sprite = menuController.lowerBuyImage;
				}
			}
		}
		else
		{
			definition.price = string.Empty;
			definition.downloaded = true;
			imagePriceBackground.sprite = menuController.lowerOwnedImage;
		}
		myTransform.Find("AirplaneName").GetComponent<UnityEngine.UI.Text>().text = definition.displayName;
		// Keyed by airplane name, so a later button for the same name replaces the earlier one
		// instead of throwing.
		if (menuController.airplanesButtonsBundles.ContainsKey(airplaneName))
		{
			menuController.airplanesButtonsBundles[airplaneName] = this;
		}
		else
		{
			menuController.airplanesButtonsBundles.Add(airplaneName, this);
		}
	}

	public void SetItemPurchased()
	{
		// Only the first call changes the definition and offers the download on the play button.
		// The null check returns before UpdateAirplaneDownloaded runs.
		if (!airplane.downloaded)
		{
			airplane.owned = true;
			airplane.downloaded = true;
			airplane.price = string.Empty;

			if (imageDownloading == null)
			{
				Debug.LogWarning("imageDownloading estava nulo ?");
				return;
			}
			imageDownloading.SetActive(false);
			if (parentContainer.selectedAirplaneName == airplaneName)
			{
				playButton.SetTextAndImage("DOWNLOAD", true, false);
			}
		}
		UpdateAirplaneDownloaded();
	}

	/// <summary>
	/// Marks the airplane ready: it hides the spinner, shows the owned badge, and clears the play
	/// button text when this airplane is selected.
	/// </summary>
	public void UpdateAirplaneDownloaded()
	{
		imageDownloading.SetActive(false);
		airplane.downloaded = true;
		imagePriceBackground.sprite = menuController.lowerOwnedImage;
		if (parentContainer.selectedAirplaneName == airplaneName)
		{
			playButton.SetTextAndImage(string.Empty, true, true);
		}
	}

	public void AdjustVisibility(bool visible)
	{
		myImage.enabled = visible;
		for(int i = 0 ; i < myTransform.childCount; i++)
		{
			myTransform.GetChild(i).gameObject.SetActive(visible);
		}
		// The price background is also a child, so this repeats the state it was already given
		// above.
		ShowPrice(visible);
	}

	public void CheckVisibleAndAdjust()
	{
		AdjustVisibility(parentContainer.IsItemVisible(myIndex));
	}

	public void OnClick()
	{
		clickSound.PlayClickSound();
		parentContainer.SelectAirplane(airplane);
	}

	public void SetSelected(bool selected)
	{
		if (selected)
		{
			myImage.color = new Color(0.7647f, 0.7764f, 1f);
		}
		else
		{
			myImage.color = new Color(1f, 1f, 1f);
		}
	}

	public void ShowPrice(bool show)
	{
		for(int i = 0 ; i < priceItems.Length; i++)
		{
			priceItems[i].SetActive(show);
		}
	}
}
