/*
 * Builds the scrolling row of city buttons from MenuController.citiesDefinitions and animates city
 * selection: the chosen city slides to the left edge of the view while the buttons beside it slide
 * under it and are parked, and a second click restores the row. LoadCities lays out the buttons
 * and computes the remembered city's scroll position, which Start applies before clicking that
 * city, so LoadCities must run first. Clicking a city that is not owned starts a purchase instead
 * of the animation. When the chosen city reaches the edge and an airplane is selected, the
 * missions for that airplane-and-city pair are loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuContainerCities : MonoBehaviour
{
	[HideInInspector]
	public MenuButtonCity[] cityButtonObjects;

	/// <summary>
	/// Index of the open city in cityButtonObjects and citiesDefinitions, or -1;
	/// MenuContainerAirplanes reads it to reach the open city's button.
	/// </summary>
	[HideInInspector]
	public int selectedCity;

	private float itemHideSpeed;

	private RectTransform contentRectTransform;

	private int parentCanvasWidth;

	private float itemPositionLeft;

	private float itemPositionRight;

	private Vector2 awayItemsPosition;

	private int movingItemIndex;

	private Vector2 movingItemNewPos;

	private int leftOffsetPixels;

	private bool restoringItemPositions;

	private ScrollRect myScroll;

	private int movedAwayItems;

	private MenuButtonCity movingCity;

	private MenuContainerAirplaneGroups airplanesGroups;

	private MenuController menuController;

	/// <summary>
	/// City to open in Start and its normalized scroll position; position keeps its prior value (0
	/// on a first load) when the computed scroll is not positive.
	/// </summary>
	private int index;

	private float position;

	public string GetSelectedCityName()
	{
		if (this.selectedCity != -1)
		{
			return MenuController.citiesDefinitions[this.selectedCity].name;
		}
		return string.Empty;
	}

	/// <summary>
	/// Each sprite is taken from citiesTexturesDictionary under "city" plus the lower-cased name,
	/// so a missing entry throws and stops the load. Buttons run from leftOffsetPixels with gaps of
	/// leftOffsetPixels, and offsetMax.x is the laid-out width less the trailing gap and
	/// canvasWidth.
	/// </summary>
	public void LoadCities(int leftOffsetPixels, int canvasWidth)
	{
		this.menuController = UnityEngine.Object.FindObjectOfType<MenuController>();
		this.selectedCity = -1;
		this.movingItemIndex = -1;
		this.itemHideSpeed = 4500f;
		this.leftOffsetPixels = leftOffsetPixels;
		this.movedAwayItems = 0;
		this.restoringItemPositions = false;
		this.myScroll = base.GetComponent<ScrollRect>();
		this.parentCanvasWidth = canvasWidth;
		this.airplanesGroups = UnityEngine.Object.FindObjectOfType<MenuContainerAirplaneGroups>();
		this.awayItemsPosition = new Vector2(-1000f, 0f);
		List<MenuButtonCity> cityButtons = new List<MenuButtonCity>();
		this.contentRectTransform = base.GetComponent<ScrollRect>().content;
		int offsetContent = leftOffsetPixels;
		string lastCityName = PlayerPrefsHelper.GetLastCity().ToLower().Trim();
		Debug.Log(PlayerPrefsHelper.GetLastCity());
		int lastCityIndex = 0;
		RectTransform rectTransform = null;
		for (int i = 0; i < MenuController.citiesDefinitions.Count; i++)
		{
			if (lastCityName == MenuController.citiesDefinitions[i].name.ToLower().Trim())
			{
				lastCityIndex = i;
			}
			GameObject buttonObject = UnityEngine.Object.Instantiate<GameObject>(this.menuController.cityButtonTemplate);
			buttonObject.name = "CityButton_" + MenuController.citiesDefinitions[i].name;
			buttonObject.transform.SetParent(this.contentRectTransform);
			RectTransform buttonTransform = buttonObject.GetComponent<RectTransform>();
			rectTransform = buttonTransform;
			Image buttonImage = buttonObject.GetComponent<Image>();
			buttonImage.sprite = this.menuController.citiesTexturesDictionary["city" + MenuController.citiesDefinitions[i].name.ToLower()];
			buttonTransform.localScale = Vector3.one;
			buttonTransform.anchoredPosition = new Vector2(offsetContent, 0f);
			offsetContent += (int)buttonTransform.sizeDelta.x + leftOffsetPixels;
			cityButtons.Add(buttonObject.GetComponent<MenuButtonCity>());
			cityButtons[cityButtons.Count - 1].Initialize(this, cityButtons.Count - 1, leftOffsetPixels, MenuController.citiesDefinitions[i].name);
		}
		this.GetComponent<RectTransform>().SetSiblingIndex(2);
		offsetContent += leftOffsetPixels * -1 - canvasWidth;
		this.contentRectTransform.offsetMax = new Vector2(offsetContent, 0f);
		this.cityButtonObjects = cityButtons.ToArray();
		this.OnDrag();
		// Aims to place the remembered city about two and a half slots from the left: index 5 with
		// width 300 and gap 20 gives 2.5 × 320 = 800, then clamped and divided by offsetMax.x.
		float scrollPosition = (lastCityIndex - 2.5f) * rectTransform.sizeDelta.x + (lastCityIndex - 2.5f) * leftOffsetPixels;
		if (scrollPosition > 0f)
		{
			scrollPosition = Mathf.Clamp(scrollPosition, 0f, this.contentRectTransform.offsetMax.x);
			this.position = scrollPosition / this.contentRectTransform.offsetMax.x;
		}
		this.index = lastCityIndex;
	}

	/// <summary>
	/// Scrolls before clicking, so the hide chain started by the click measures visibility at the
	/// restored scroll position.
	/// </summary>
	private void SetPositionSelect()
	{
		ScrollRect scrollRect = base.GetComponent<ScrollRect>();
		scrollRect.horizontalNormalizedPosition = this.position;
		this.cityButtonObjects[this.index].OnClick();
	}

	public void SetPricesVisibility()
	{
		for (int i = 0; i < this.cityButtonObjects.Length; i++)
		{
			this.cityButtonObjects[i].CheckVisibleAndAdjust();
		}
	}

	private void Start()
	{
		this.SetPositionSelect();
	}

	/// <summary>
	/// Clicks are ignored while an animation runs. Clicking the open city closes it, resets every
	/// button to its original x and refreshes visibility. For another city: not owned starts a
	/// store purchase for itemName, owned but not downloaded does nothing, and owned and downloaded
	/// starts the hide chain from the last visible button on its right.
	/// </summary>
	public void HandleItemClick(int itemIndex, bool owned, string price, string itemName, bool downloaded)
	{
		if (this.restoringItemPositions)
		{
			return;
		}
		if (this.movingItemIndex != -1)
		{
			return;
		}
		if (itemIndex == this.selectedCity)
		{
			this.cityButtonObjects[itemIndex].UnselectThisItem();
			this.movingItemNewPos.x = this.cityButtonObjects[this.selectedCity].myTransform.anchoredPosition.x;
			for (int i = 0; i < this.cityButtonObjects.Length; i++)
			{
				this.cityButtonObjects[i].desiredX = this.cityButtonObjects[i].originalXPosition;
				this.cityButtonObjects[i].CheckVisibleAndAdjust();
				this.cityButtonObjects[i].myTransform.SetSiblingIndex(i);
				if (this.cityButtonObjects[i].myTransform.anchoredPosition.x != this.cityButtonObjects[i].originalXPosition)
				{
					this.cityButtonObjects[i].myTransform.anchoredPosition = this.movingItemNewPos;
				}
			}
			this.cityButtonObjects[this.selectedCity].myTransform.SetSiblingIndex(this.cityButtonObjects.Length - 1);
			this.selectedCity = -1;
			this.SetPricesVisibility();
			this.restoringItemPositions = true;
			this.movedAwayItems = 0;
			this.menuController.imageCityPlus.SetActive(false);
		}
		else if (!owned)
		{
			TGTools.Billing.StartItemPurchase(itemName);
		}
		else if (downloaded)
		{
			this.myScroll.enabled = false;
			int lastVisibleIndex = itemIndex;
			for (int j = itemIndex + 1; j < this.cityButtonObjects.Length; j++)
			{
				if (!this.IsItemVisible(j))
				{
					break;
				}
				lastVisibleIndex = j;
			}
			// selectedCity is set before SetToMoveHide, so if the clicked city is itself the last
			// visible one it is moved straight away under the selected-button rule.
			this.selectedCity = itemIndex;
			this.SetToMoveHide(lastVisibleIndex);
		}
	}

	private void Update()
	{
		if (this.restoringItemPositions)
		{
			this.RestoreItemsPositions();
		}
		else if (this.movingItemIndex != -1)
		{
			this.MoveItems();
		}
	}

	/// <summary>
	/// Ends on the first frame in which every button is within 0.1 of its target; array draw order
	/// and scrolling are then restored.
	/// </summary>
	private void RestoreItemsPositions()
	{
		this.restoringItemPositions = false;
		for (int i = 0; i < this.cityButtonObjects.Length; i++)
		{
			if (Mathf.Abs(this.cityButtonObjects[i].desiredX - this.cityButtonObjects[i].myTransform.anchoredPosition.x) > 0.1f)
			{
				this.movingItemNewPos.x = this.cityButtonObjects[i].desiredX;
				this.cityButtonObjects[i].myTransform.anchoredPosition = Vector2.MoveTowards(this.cityButtonObjects[i].myTransform.anchoredPosition, this.movingItemNewPos, this.itemHideSpeed * Time.deltaTime);
				this.restoringItemPositions = true;
			}
		}
		if (!this.restoringItemPositions)
		{
			for (int j = 0; j < this.cityButtonObjects.Length; j++)
			{
				this.cityButtonObjects[j].myTransform.SetSiblingIndex(j);
			}
			this.myScroll.enabled = true;
		}
	}

	/// <summary>
	/// Same hide chain as in MenuContainerAirplaneGroups. At the edge, missions are looked up only
	/// when the airplane groups object exists and reports a selected airplane; a missing file is
	/// logged, and the chain still ends and shows the plus image, only without a missions
	/// container.
	/// </summary>
	private void MoveItems()
	{
		this.movingCity = this.cityButtonObjects[this.movingItemIndex];
		this.movingItemNewPos.x = this.movingCity.desiredX;
		this.movingCity.myTransform.anchoredPosition = Vector2.MoveTowards(this.movingCity.myTransform.anchoredPosition, this.movingItemNewPos, this.itemHideSpeed * Time.deltaTime);
		if (Mathf.Abs(this.movingCity.myTransform.anchoredPosition.x - this.movingItemNewPos.x) > 0.1f)
		{
			return;
		}
		if (this.movingItemIndex == this.selectedCity)
		{
			if (Mathf.Abs(this.movingCity.myTransform.anchoredPosition.x - (this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f)) > 0.1f)
			{
				this.movedAwayItems++;
				this.cityButtonObjects[this.selectedCity - this.movedAwayItems].myTransform.anchoredPosition = this.awayItemsPosition;
				this.cityButtonObjects[this.selectedCity - this.movedAwayItems].AdjustVisibility(false);
				this.SetToMoveHide(this.selectedCity);
			}
			else
			{
				if (this.airplanesGroups != null && this.airplanesGroups.GetSelectedAirplaneName() != string.Empty)
				{
					string missionsFileName = this.airplanesGroups.GetSelectedAirplaneName().ToLower().Trim() + "_" + MenuController.citiesDefinitions[this.selectedCity].name.ToLower().Trim() + "_missions";
					TextAsset missionsXML = Resources.Load<TextAsset>("Menu/Data/Missions/" + missionsFileName);
					if (missionsXML == null)
					{
						Debug.LogError("MISSIONS FILE : Menu/Data/Missions/" + missionsFileName + " not found !");
						this.movingItemIndex = -1;
						this.menuController.imageCityPlus.SetActive(true);
						return;
					}
					this.cityButtonObjects[this.selectedCity].CreateMissionsContainer(missionsXML);
				}
				this.movingItemIndex = -1;
				this.menuController.imageCityPlus.SetActive(true);
			}
		}
		else
		{
			this.movingCity.myTransform.anchoredPosition = this.awayItemsPosition;
			this.movingCity.AdjustVisibility(false);
			this.SetToMoveHide(this.movingItemIndex - 1);
		}
	}

	/// <summary>
	/// Unlike MenuContainerAirplaneGroups.SetToMoveHide, the selected button falls back to the left
	/// view edge once no unhidden button remains on its left: selected 2 with 2 buttons hidden
	/// gives 2 - 2 - 1 &lt; 0, so it aims at the edge.
	/// </summary>
	private void SetToMoveHide(int index)
	{
		if (index != this.selectedCity)
		{
			this.cityButtonObjects[index].myTransform.SetSiblingIndex(0);
		}
		else
		{
			this.cityButtonObjects[index].myTransform.SetSiblingIndex(this.cityButtonObjects.Length - 1);
		}
		if (index == 0)
		{
			this.cityButtonObjects[index].desiredX = this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f;
		}
		else if (index == this.selectedCity)
		{
			if (index - this.movedAwayItems - 1 < 0)
			{
				this.cityButtonObjects[index].desiredX = this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f;
			}
			else if (this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f > this.cityButtonObjects[index - this.movedAwayItems - 1].originalXPosition)
			{
				this.cityButtonObjects[index].desiredX = this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f;
			}
			else
			{
				this.cityButtonObjects[index].desiredX = this.cityButtonObjects[index - this.movedAwayItems - 1].originalXPosition;
			}
		}
		else
		{
			this.cityButtonObjects[index].desiredX = this.cityButtonObjects[index - 1].originalXPosition;
		}
		this.movingItemIndex = index;
	}

	/// <summary>
	/// Tests original x shifted by the scroll offset against 0..parentCanvasWidth, ignoring where
	/// the button currently is.
	/// </summary>
	public bool IsItemVisible(int index)
	{
		this.itemPositionLeft = this.contentRectTransform.offsetMin.x + this.cityButtonObjects[index].originalXPosition;
		this.itemPositionRight = this.itemPositionLeft + this.cityButtonObjects[index].myTransform.sizeDelta.x;
		return this.itemPositionRight >= 0f && this.itemPositionLeft <= this.parentCanvasWidth;
	}

	/// <summary>
	/// Does the same per-button refresh as SetPricesVisibility.
	/// </summary>
	public void OnDrag()
	{
		for (int i = 0; i < this.cityButtonObjects.Length; i++)
		{
			this.cityButtonObjects[i].CheckVisibleAndAdjust();
		}
	}
}
