/*
 * Builds a horizontally scrolling row of mission buttons from an XML asset and tracks which one is
 * selected. Initialize parses the missions, sorts them by menu order, places one button per
 * mission side by side in the ScrollRect content, sizes the content, selects an unlocked mission
 * and scrolls toward it. OnDrag and IsItemVisible let each button check whether it is on screen.
 * SelectMission deselects the previous button by name and passes the new mission to the play
 * button. Initialize must run first because it fills missionButtons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class MenuContainerMissions : MonoBehaviour
{
	//lista de missions
	private List<DefinitionMission> missions;

	//referência do template do componente que instanciaremos
	public GameObject missionTemplate;

	private  MenuButtonMission[] missionButtons;
	private float itemPositionLeft;
	private float itemPositionRight;
	private RectTransform contentRectTransform;
	private string selectedMissionName;
	private int leftOffsetPixels;

	private ButtonPlay buttonPlay;

	private MenuController menuController;

	//inicializa e carrega todas as missões do XML recebido
	public void Initialize (TextAsset missionsXML, int leftOffsetPixels)
	{
		this.menuController = FindObjectOfType<MenuController> ();
		this.buttonPlay = FindObjectOfType<ButtonPlay> ();
		this.leftOffsetPixels = leftOffsetPixels;

		missions = new List<DefinitionMission> ();
		selectedMissionName = string.Empty;

		ObjectDefinition.LoadXmlIntoList<DefinitionMission> (missionsXML.text, missions);
		missions.Sort ((DefinitionMission mission1, DefinitionMission mission2) => {
			return mission1.menuOrder.CompareTo (mission2.menuOrder);
		});
		int offsetContent = 0;

		contentRectTransform = GetComponent<ScrollRect> ().content;
		List<MenuButtonMission> buttons = new List<MenuButtonMission> ();

		RectTransform lastInstantiatedMission = null;
		int unlockedMissionIndex = 0;
		for (int i = 0; i < missions.Count; i++) {
			GameObject missionObject = GameObject.Instantiate (missionTemplate);
			buttons.Add (missionObject.GetComponent<MenuButtonMission> ());
			missionObject.name = "Mission_" + missions [i].name;
			missionObject.transform.SetParent (contentRectTransform);

			lastInstantiatedMission = missionObject.GetComponent<RectTransform> ();
			lastInstantiatedMission.localScale = Vector3.one;
			lastInstantiatedMission.anchoredPosition = new Vector2 (offsetContent, 0);

			// Each button starts after the previous one at leftOffsetPixels plus the previous
			// button's width rounded up; with an offset of -78 and 300-wide buttons the positions
			// are 0, 222 and 444.
			offsetContent += leftOffsetPixels + (int)Mathf.Ceil (lastInstantiatedMission.sizeDelta.x);

			buttons [buttons.Count - 1].Initialize (this, buttons.Count - 1, missions [i]);
			// Because the test is against 0, an unlocked mission at index 0 still lets a later
			// unlocked mission replace it; otherwise the first unlocked index is kept.
			if (buttons [buttons.Count - 1].missionStatus == MissionStatus.Unlocked && unlockedMissionIndex == 0) {
				unlockedMissionIndex = i;
			}
		}
		// The first mission is unlocked after the loop, so the status test above saw its stored
		// status.
		buttons [0].UnlockMission ();

		offsetContent += (int)Mathf.Ceil (lastInstantiatedMission.sizeDelta.x) + this.leftOffsetPixels - this.menuController.canvasX;
		contentRectTransform.offsetMax= new Vector2 (offsetContent, 0);

		missionButtons = buttons.ToArray ();
		OnDrag ();

		SelectMission (missions[unlockedMissionIndex]);

		// The scroll target lies 1.5 items before the selected mission; for index 4, width 300 and
		// offset -78, the target is 2.5*300 + 2.5*-78 = 555. Targets of zero or less leave the
		// list at its start.
		float nextVisibleMissionPosition = (unlockedMissionIndex - 1.5f) * lastInstantiatedMission.sizeDelta.x + ((unlockedMissionIndex - 1.5f) * leftOffsetPixels);
		if (nextVisibleMissionPosition > 0) {
			nextVisibleMissionPosition = Mathf.Clamp (nextVisibleMissionPosition, 0, contentRectTransform.offsetMax.x);
			ScrollRect scrollRect = GetComponent<ScrollRect> ();
			// The normalized position is the target divided by the content's right offset.
			scrollRect.horizontalNormalizedPosition = nextVisibleMissionPosition / contentRectTransform.offsetMax.x;	
		}
	}

	//atualiza a posição de todas as missões conforme a visibilidade na tela do dispositivo
	public void OnDrag ()
	{
		for (int i = 0; i < missionButtons.Length; i++) {
				missionButtons [i].CheckVisibleAndAdjust ();
		}
	}

	//retorna se uma determinada missão está visíve na tela
	public bool IsItemVisible (int index)
	{
		itemPositionLeft = contentRectTransform.offsetMin.x + missionButtons [index].originalXPosition;
		itemPositionRight = itemPositionLeft + missionButtons [index].myTransform.sizeDelta.x;
		// An item is visible when its right edge is at 0 or beyond and its left edge is at most
		// canvasX minus its width minus twice leftOffsetPixels; with an offset of -78 that bound
		// grows by 156.
		return (itemPositionRight >= 0
		&& itemPositionLeft <= menuController.canvasX  - missionButtons [index].myTransform.sizeDelta.x + (leftOffsetPixels * (- 2)));
	}

	public void SelectMission (DefinitionMission mission)
	{
		if (selectedMissionName != string.Empty) {
			// Names are matched without regard to case or surrounding whitespace.
			missionButtons.Where (m => m.missionName.ToLower ().Trim () == selectedMissionName.ToLower ().Trim ()).First ().SetSelected (false);
		}

		missionButtons.Where (m => m.missionName.ToLower ().Trim () == mission.name.ToLower ().Trim ()).First ().SetSelected (true);
		selectedMissionName = mission.name;

		this.buttonPlay.SetSelectedMission (mission);
	}
}
