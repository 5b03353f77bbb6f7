/*
 * Lays out a horizontally scrolling row of airplane-group buttons built from XML resources and
 * animates group selection. Clicking a group slides it to the left edge of the view while the
 * buttons beside it slide under it and are parked off to the left; clicking it again slides every
 * button back. LoadAirplaneGroups must run first, because it fills the button array and the fields
 * the other methods read. HandleItemClick only sets targets and flags, and Update then advances
 * the hide chain (MoveItems, fed by SetToMoveHide) or the undo (RestoreItemsPositions) one frame
 * at a time, ignoring clicks meanwhile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuContainerAirplaneGroups : MonoBehaviour
{
	/// <summary>
	/// Slide speed in canvas units per second; it is scaled by Time.deltaTime, so each frame's step
	/// depends on the frame time.
	/// </summary>
	private float itemHideSpeed;

	private List<DefinitionAirplaneGroup> airplaneGroupsDefinitions;

	private RectTransform contentRectTransform;

	private MenuButtonAirplaneGroup[] airplaneGroupsButtonObjects;

	/// <summary>
	/// Index of the open group in airplaneGroupsButtonObjects, or -1 when no group is open.
	/// </summary>
	private int selectedAirplaneGroup;

	private int parentCanvasWidth;

	private float itemPositionLeft;

	private float itemPositionRight;

	private GameObject imageAirplaneGroupPlus;

	private Vector2 awayItemsPosition;

	/// <summary>
	/// Button currently driven by MoveItems, or -1 when no hide chain runs; any value other than -1
	/// also blocks clicks.
	/// </summary>
	private int movingItemIndex;

	private Vector2 movingItemNewPos;

	private int leftOffsetPixels;

	private bool restoringItemPositions;

	private ScrollRect myScroll;

	/// <summary>
	/// How many buttons left of the selected one are already parked; the next one to hide is
	/// selectedAirplaneGroup minus this count.
	/// </summary>
	private int movedAwayItems;

	private MenuButtonAirplaneGroup movingAirplaneGroup;

	private MenuController menuController;

	public string GetSelectedAirplaneName()
	{
		if (this.selectedAirplaneGroup == -1)
		{
			return string.Empty;
		}
		return this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup].GetSelectedAirplaneName();
	}

	public string GetSelectedAirplaneGroupName()
	{
		if (this.selectedAirplaneGroup != -1)
		{
			return this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup].groupName;
		}
		return string.Empty;
	}

	/// <summary>
	/// Groups are sorted by menuOrder and placed left to right from leftOffsetPixels with a gap of
	/// leftOffsetPixels, e.g. 200-wide buttons with a gap of 20 land at x 20, 240 and 460. Each
	/// button receives its own airplane list, read from the lower-cased group name plus
	/// "_airplanes".
	/// </summary>
	public void LoadAirplaneGroups(int leftOffsetPixels, int canvasWidth)
	{
		this.menuController = UnityEngine.Object.FindObjectOfType<MenuController>();
		this.selectedAirplaneGroup = -1;
		this.movingItemIndex = -1;
		this.itemHideSpeed = 4500f;
		this.leftOffsetPixels = leftOffsetPixels;
		this.movedAwayItems = 0;
		this.restoringItemPositions = false;
		this.myScroll = base.GetComponent<ScrollRect>();
		this.parentCanvasWidth = canvasWidth;
		this.awayItemsPosition = new Vector2(-1000f, 0f);
		this.imageAirplaneGroupPlus = GameObject.Find("ImageAirplanePlus");
		this.imageAirplaneGroupPlus.SetActive(false);
		List<MenuButtonAirplaneGroup> groupButtons = new List<MenuButtonAirplaneGroup>();
		this.contentRectTransform = base.GetComponent<ScrollRect>().content;
		this.airplaneGroupsDefinitions = new List<DefinitionAirplaneGroup>();
		TextAsset groupsXML = Resources.Load<TextAsset>("Menu/Data/Airplanes/Airplane_Groups");
		ObjectDefinition.LoadXmlIntoList<DefinitionAirplaneGroup>(groupsXML.text, this.airplaneGroupsDefinitions);
		this.airplaneGroupsDefinitions.Sort((DefinitionAirplaneGroup item1, DefinitionAirplaneGroup item2) => item1.menuOrder.CompareTo(item2.menuOrder));
		int offsetContent = leftOffsetPixels;
		int lastGroupIndex = 0;
		// Matched after trimming and lower-casing; if no group matches, index 0 (first in menu
		// order) is opened, and if several match, the last one wins.
		string lastGroupName = PlayerPrefsHelper.GetLastAirplaneGroup().ToLower().Trim();
		this.menuController.hasMultipleAirplaneGroups = !(this.airplaneGroupsDefinitions.Count == 1);
		for (int i = 0; i < this.airplaneGroupsDefinitions.Count; i++)
		{
			if (this.airplaneGroupsDefinitions[i].name.ToLower().Trim() == lastGroupName)
			{
				lastGroupIndex = i;
			}
			GameObject buttonObject = UnityEngine.Object.Instantiate<GameObject>(this.menuController.airplaneGroupButtonTemplate);
			buttonObject.name = "AirplaneGroupButton_" + this.airplaneGroupsDefinitions[i].name;
			buttonObject.transform.SetParent(this.contentRectTransform);
			RectTransform buttonTransform = buttonObject.GetComponent<RectTransform>();
			buttonTransform.localScale = Vector3.one;
			buttonTransform.anchoredPosition = new Vector2(offsetContent, 0f);
			offsetContent += (int)buttonTransform.sizeDelta.x + leftOffsetPixels;
			groupButtons.Add(buttonObject.GetComponent<MenuButtonAirplaneGroup>());
			TextAsset airplanesXML = Resources.Load<TextAsset>("Menu/Data/Airplanes/" + this.airplaneGroupsDefinitions[i].name.ToLower() + "_airplanes");
			List<DefinitionAirplane> airplanes = new List<DefinitionAirplane>();
			ObjectDefinition.LoadXmlIntoList<DefinitionAirplane>(airplanesXML.text, airplanes);
			groupButtons[groupButtons.Count - 1].Initialize(this, groupButtons.Count - 1, airplanes.Count, airplanesXML, leftOffsetPixels, this.airplaneGroupsDefinitions[i].name);
		}
		this.GetComponent<RectTransform>().SetSiblingIndex(2);
		// With the example above, offsetContent ends at 680; removing the trailing gap and a
		// canvas width of 1280 gives offsetMax.x = -620.
		offsetContent += leftOffsetPixels * -1 - canvasWidth;
		this.contentRectTransform.offsetMax = new Vector2(offsetContent, 0f);
		this.airplaneGroupsButtonObjects = groupButtons.ToArray();
		this.OnDrag();
		this.airplaneGroupsButtonObjects[lastGroupIndex].OnClick();
	}

	/// <summary>
	/// Clicking the open group closes it: all buttons are aimed back at their original x, those not
	/// already there are snapped onto the closing button's current x so they fan out from under it,
	/// and the closing button is drawn on top. Clicking another group disables scrolling and starts
	/// the hide chain at the last button still visible to its right.
	/// </summary>
	public void HandleItemClick(int itemIndex)
	{
		if (this.restoringItemPositions)
		{
			return;
		}
		if (this.movingItemIndex != -1)
		{
			return;
		}
		if (itemIndex == this.selectedAirplaneGroup)
		{
			this.airplaneGroupsButtonObjects[itemIndex].UnselectThisItem();
			this.movingItemNewPos.x = this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup].myTransform.anchoredPosition.x;
			for (int i = 0; i < this.airplaneGroupsButtonObjects.Length; i++)
			{
				this.airplaneGroupsButtonObjects[i].desiredX = this.airplaneGroupsButtonObjects[i].originalXPosition;
				this.airplaneGroupsButtonObjects[i].CheckVisibleAndAdjust();
				this.airplaneGroupsButtonObjects[i].myTransform.SetSiblingIndex(i);
				if (this.airplaneGroupsButtonObjects[i].myTransform.anchoredPosition.x != this.airplaneGroupsButtonObjects[i].originalXPosition)
				{
					this.airplaneGroupsButtonObjects[i].myTransform.anchoredPosition = this.movingItemNewPos;
				}
			}
			this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup].myTransform.SetSiblingIndex(this.airplaneGroupsButtonObjects.Length - 1);
			this.selectedAirplaneGroup = -1;
			this.restoringItemPositions = true;
			this.movedAwayItems = 0;
			this.imageAirplaneGroupPlus.SetActive(false);
		}
		else
		{
			this.myScroll.enabled = false;
			int lastVisibleIndex = itemIndex;
			for (int j = itemIndex + 1; j < this.airplaneGroupsButtonObjects.Length; j++)
			{
				if (!this.IsItemVisible(j))
				{
					break;
				}
				lastVisibleIndex = j;
			}
			// selectedAirplaneGroup is assigned after this call, so when the clicked button is
			// itself the last visible one, its first target comes from the non-selected rule.
			this.SetToMoveHide(lastVisibleIndex);
			this.selectedAirplaneGroup = itemIndex;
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
	/// The flag is cleared first and set again by any button more than 0.1 from its target, so the
	/// undo finishes on the first frame in which all have arrived; draw order and scrolling are
	/// then restored.
	/// </summary>
	private void RestoreItemsPositions()
	{
		this.restoringItemPositions = false;
		for (int i = 0; i < this.airplaneGroupsButtonObjects.Length; i++)
		{
			if (Mathf.Abs(this.airplaneGroupsButtonObjects[i].desiredX - this.airplaneGroupsButtonObjects[i].myTransform.anchoredPosition.x) > 0.1f)
			{
				this.movingItemNewPos.x = this.airplaneGroupsButtonObjects[i].desiredX;
				this.airplaneGroupsButtonObjects[i].myTransform.anchoredPosition = Vector2.MoveTowards(this.airplaneGroupsButtonObjects[i].myTransform.anchoredPosition, this.movingItemNewPos, this.itemHideSpeed * Time.deltaTime);
				this.restoringItemPositions = true;
			}
		}
		if (!this.restoringItemPositions)
		{
			for (int j = 0; j < this.airplaneGroupsButtonObjects.Length; j++)
			{
				this.airplaneGroupsButtonObjects[j].myTransform.SetSiblingIndex(j);
			}
			this.myScroll.enabled = true;
		}
	}

	/// <summary>
	/// Once the moving button is within 0.1 of its target, a button right of the selection is
	/// parked and hidden and the chain continues with the one on its left. The selected button, if
	/// not yet at the left view edge, hides the next button on its left and is retargeted; at the
	/// edge, its airplanes container is built and the chain ends.
	/// </summary>
	private void MoveItems()
	{
		this.movingAirplaneGroup = this.airplaneGroupsButtonObjects[this.movingItemIndex];
		this.movingItemNewPos.x = this.movingAirplaneGroup.desiredX;
		this.movingAirplaneGroup.myTransform.anchoredPosition = Vector2.MoveTowards(this.movingAirplaneGroup.myTransform.anchoredPosition, this.movingItemNewPos, this.itemHideSpeed * Time.deltaTime);
		if (Mathf.Abs(this.movingAirplaneGroup.myTransform.anchoredPosition.x - this.movingItemNewPos.x) > 0.1f)
		{
			return;
		}
		if (this.movingItemIndex == this.selectedAirplaneGroup)
		{
			// Left view edge in content coordinates: a gap of 20 with offsetMin.x at -300 gives 20
			// + 300 = 320.
			if (Mathf.Abs(this.movingAirplaneGroup.myTransform.anchoredPosition.x - (this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f)) > 0.1f)
			{
				this.movedAwayItems++;
				this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup - this.movedAwayItems].myTransform.anchoredPosition = this.awayItemsPosition;
				this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup - this.movedAwayItems].AdjustVisibility(false);
				this.SetToMoveHide(this.selectedAirplaneGroup);
			}
			else
			{
				this.airplaneGroupsButtonObjects[this.selectedAirplaneGroup].CreateAirplanesContainer();
				this.movingItemIndex = -1;
				if (this.menuController.hasMultipleAirplaneGroups)
				{
					this.imageAirplaneGroupPlus.SetActive(true);
				}
			}
		}
		else
		{
			this.movingAirplaneGroup.myTransform.anchoredPosition = this.awayItemsPosition;
			this.movingAirplaneGroup.AdjustVisibility(false);
			this.SetToMoveHide(this.movingItemIndex - 1);
		}
	}

	/// <summary>
	/// Non-selected buttons go to the back of the draw order and aim at the previous button's
	/// original x. The selected button goes to the front and aims at the original x of the first
	/// unhidden button on its left, or at the left view edge when that edge lies further right.
	/// Index 0 always aims at the edge.
	/// </summary>
	private void SetToMoveHide(int index)
	{
		if (index != this.selectedAirplaneGroup)
		{
			this.airplaneGroupsButtonObjects[index].myTransform.SetSiblingIndex(0);
		}
		else
		{
			this.airplaneGroupsButtonObjects[index].myTransform.SetSiblingIndex(this.airplaneGroupsButtonObjects.Length - 1);
		}
		if (index == 0)
		{
			this.airplaneGroupsButtonObjects[index].desiredX = this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f;
		}
		else if (index == this.selectedAirplaneGroup)
		{
			if (this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f > this.airplaneGroupsButtonObjects[index - this.movedAwayItems - 1].originalXPosition)
			{
				this.airplaneGroupsButtonObjects[index].desiredX = this.leftOffsetPixels + this.contentRectTransform.offsetMin.x * -1f;
			}
			else
			{
				this.airplaneGroupsButtonObjects[index].desiredX = this.airplaneGroupsButtonObjects[index - this.movedAwayItems - 1].originalXPosition;
			}
		}
		else
		{
			this.airplaneGroupsButtonObjects[index].desiredX = this.airplaneGroupsButtonObjects[index - 1].originalXPosition;
		}
		this.movingItemIndex = index;
	}

	/// <summary>
	/// Uses original x shifted by the scroll offset, not the current x: offsetMin.x -300, original
	/// x 250 and width 200 give -50..150, which overlaps 0..parentCanvasWidth and counts as
	/// visible.
	/// </summary>
	public bool IsItemVisible(int index)
	{
		this.itemPositionLeft = this.contentRectTransform.offsetMin.x + this.airplaneGroupsButtonObjects[index].originalXPosition;
		this.itemPositionRight = this.itemPositionLeft + this.airplaneGroupsButtonObjects[index].myTransform.sizeDelta.x;
		return this.itemPositionRight >= 0f && this.itemPositionLeft <= this.parentCanvasWidth;
	}

	public void OnDrag()
	{
		for (int i = 0; i < this.airplaneGroupsButtonObjects.Length; i++)
		{
			this.airplaneGroupsButtonObjects[i].CheckVisibleAndAdjust();
		}
	}
}
