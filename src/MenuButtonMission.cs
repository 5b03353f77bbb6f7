/*
 * Sets up one mission button. Initialize shows the two-digit mission number, loads this mission's
 * saved status for the selected airplane, and then picks a frame sprite or adds a lock overlay.
 * Locked missions ignore clicks until UnlockMission removes the overlay and saves the new status
 * under the same airplane and mission names.
 */
using UnityEngine;
using System.Linq;

public class MenuButtonMission : MonoBehaviour
{
	[HideInInspector]
	public float						originalXPosition;
	[HideInInspector]
	public RectTransform				myTransform;
	[HideInInspector]
	public string						missionName;

	private MenuContainerMissions		parentContainer;
	private int							myIndex;
	private UnityEngine.UI.Image		myFrame;
	private DefinitionMission			mission;
	private GameObject					lockedImage;
	[HideInInspector]
	public MissionStatus		missionStatus;
	private MenuController				menuController;
	private ClickSound					clickSound;

	public void Initialize(MenuContainerMissions parent, int index, DefinitionMission mission)
	{
		clickSound = FindObjectOfType<ClickSound>();
		Time.timeScale = 1;
		menuController = FindObjectOfType<MenuController>();
		this.mission = mission;
		myTransform = GetComponent<RectTransform>();
		myFrame = myTransform.Find("AirportImageFrame").GetComponent<UnityEngine.UI.Image>();
		parentContainer = parent;
		originalXPosition = myTransform.anchoredPosition.x;
		myIndex = index;
		missionName = mission.name;
		// Set mission number images
		myTransform.Find("MissionNumber1").GetComponent<UnityEngine.UI.Image>().sprite = menuController.missionNumberSprites.Where(s => s.name == (mission.menuOrder / 10).ToString()).First();
		myTransform.Find("MissionNumber2").GetComponent<UnityEngine.UI.Image>().sprite = menuController.missionNumberSprites.Where(s => s.name == (mission.menuOrder % 10).ToString()).First();

		// Status is stored per airplane, so the same mission can show a different state for each
		// airplane.
		missionStatus = PlayerPrefsHelper.GetMissionStatus(menuController.GetSelectedAirplaneName(), mission.name);

		// Landed and Completed each get their own frame; other non-locked states keep the default
		// frame.
		if (missionStatus == MissionStatus.Landed)
		{
			myFrame.sprite = menuController.landDoneMissionSprite;
		}
		if (missionStatus == MissionStatus.Completed)
		{
			myFrame.sprite = menuController.doneMissionSprite;
		}
		else if (missionStatus == MissionStatus.Locked)
		{
			lockedImage = GameObject.Instantiate(menuController.lockedImagePrefab);
			RectTransform transLockedImage = lockedImage.GetComponent<RectTransform>();
			transLockedImage.SetParent(myTransform);
			transLockedImage.anchoredPosition = Vector2.zero;
			transLockedImage.localScale = Vector3.one;
		}
	}

	public void UnlockMission()
	{
		// Writes only when the mission is locked, so calling this on an unlocked mission leaves
		// its saved status unchanged.
		if (missionStatus == MissionStatus.Locked)
		{
			Destroy(lockedImage);
			missionStatus = MissionStatus.Unlocked;
			PlayerPrefsHelper.SetMissionStatus(menuController.GetSelectedAirplaneName(), mission.name, MissionStatus.Unlocked);
		}
	}

	public void AdjustVisibility(bool visible)
	{
		for(int i = 0 ; i < myTransform.childCount; i++)
		{
			myTransform.GetChild(i).gameObject.SetActive(visible);
		}
	}
	
	public void CheckVisibleAndAdjust()
	{
		AdjustVisibility(parentContainer.IsItemVisible(myIndex));
	}

	public void OnClick()
	{
		clickSound.PlayClickSound();

		if (missionStatus != MissionStatus.Locked)
		{
			SelectThisMission();
		}
	}

	private void SelectThisMission()
	{
		parentContainer.SelectMission(mission);
	}

	public void SetSelected(bool selected)
	{
		if (selected)
		{
			// The same light blue tint that selected airplane buttons use.
			myFrame.color = new Color(0.7647f, 0.7764f, 1);
		}
		else
		{
			myFrame.color = new Color(1f, 1f, 1f);
		}
	}
}
