/*
 * Runs one airplane-group button. Initialize stores the group's airplane XML and shows the
 * airplane count, and a click goes to the parent container, which then calls
 * CreateAirplanesContainer or UnselectThisItem. The button holds at most one spawned airplanes
 * container at a time, and GetSelectedAirplaneName reads its selection from it.
 */
using UnityEngine;

public class MenuButtonAirplaneGroup : MonoBehaviour
{
	private MenuContainerAirplaneGroups parentContainer;
	private int							myIndex;
	[HideInInspector]
	public float						originalXPosition;
	[HideInInspector]
	public RectTransform				myTransform;
	private GameObject					airplanesContainer;
	[HideInInspector]
	public float						desiredX;
	private TextAsset					airplanesXML;
	private int							leftOffsetPixels;
	private MenuController				menuController;
	[HideInInspector]
	public string						groupName;
	private ClickSound clickSound;

	public void Initialize(MenuContainerAirplaneGroups parent, int index, int airplanesCount, TextAsset airplanesXML, 
		int leftOffsetPixels, string groupName)
	{
		clickSound = FindObjectOfType<ClickSound>();
		this.groupName = groupName;
		menuController = FindObjectOfType<MenuController>();
		myTransform = GetComponent<RectTransform>();
		parentContainer = parent;
		myIndex = index;
		originalXPosition = myTransform.anchoredPosition.x;
		desiredX = originalXPosition;
		// The first child shows the count with a plus sign, so 5 airplanes reads "+5".
		myTransform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "+" + airplanesCount;
		this.leftOffsetPixels = leftOffsetPixels;
		this.airplanesXML = airplanesXML;
	}

	public string GetSelectedAirplaneName()
	{
		if (airplanesContainer != null)
		{
			return airplanesContainer.GetComponent<MenuContainerAirplanes>().selectedAirplaneName;
		}

		// Empty once the container has been retired or was never created.
		return string.Empty;
	}

	public void OnClick()
	{
		clickSound.PlayClickSound();
		parentContainer.HandleItemClick(myIndex);
	}

	public void UnselectThisItem()
	{
		if (airplanesContainer != null)
		{
			// The container animates out and destroys itself, so only the reference is dropped
			// here.
			airplanesContainer.AddComponent<MoveRightAndDestroy>();
			airplanesContainer = null;
		}
	}

	public void CreateAirplanesContainer()
	{
		airplanesContainer = GameObject.Instantiate(menuController.airplanesContainerTemplate);
		RectTransform containerTransform = airplanesContainer.GetComponent<RectTransform>();
		containerTransform.SetParent(myTransform.parent);
		// Sibling index 0 draws the new list behind the group buttons.
		containerTransform.SetSiblingIndex(0);
		containerTransform.localScale = Vector3.one;
		if (menuController.hasMultipleAirplaneGroups)
		{
			containerTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x + myTransform.sizeDelta.x, 0);
		}
		else
		{
			containerTransform.anchoredPosition = new Vector2(0, 0);
			this.gameObject.SetActive(false);
		}
		// Width is the canvas minus the button and a left margin mirrored on the right. For a 1920
		// canvas, x 40 and width 200, this gives 1920 - 280 = 1640.
		containerTransform.sizeDelta = new Vector2(menuController.canvasX - (myTransform.anchoredPosition.x * 2f + myTransform.sizeDelta.x), 0);
		airplanesContainer.GetComponent<MenuContainerAirplanes>().Initialize(airplanesXML, leftOffsetPixels);
	}

	public void AdjustVisibility(bool visible)
	{
		GetComponent<UnityEngine.UI.Image>().enabled = visible;
		for(int i = 0 ; i < myTransform.childCount; i++)
		{
			myTransform.GetChild(i).gameObject.SetActive(visible);
		}
	}
	
	public void CheckVisibleAndAdjust()
	{
		AdjustVisibility(parentContainer.IsItemVisible(myIndex));
	}
}
