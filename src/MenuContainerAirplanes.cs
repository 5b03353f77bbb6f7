/*
 * Builds the scrolling row of airplane buttons for one group from an airplanes XML asset and keeps
 * exactly one airplane highlighted. Initialize lays the buttons out, selects the remembered
 * airplane and scrolls it into view. SelectAirplane then spawns the chosen aircraft, moves the
 * highlight, informs ButtonPlay and, when a city is already chosen, loads that airplane-and-city
 * missions file into the city's button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MenuContainerAirplanes : MonoBehaviour
{
	private AircraftsPrefab aircraftsPrefab;

	private List<DefinitionAirplane> airplanes;

	public GameObject airplaneTemplate;

	private MenuButtonAirplane[] airplaneButtons;

	private float itemPositionLeft;

	private float itemPositionRight;

	private RectTransform contentRectTransform;

	[HideInInspector]
	public string selectedAirplaneName;

	private int leftOffsetPixels;

	private MenuContainerCities cities;

	private ButtonPlay buttonPlay;

	private MenuController menuController;

	private Image centerAirplaneImage;

	/// <summary>
	/// Buttons start at x 0 and are spaced by ceil(width) plus leftOffsetPixels; when several
	/// groups exist, the content is widened by one more button and gap. If the remembered airplane
	/// is not found, the first in menuOrder is selected.
	/// </summary>
	public void Initialize(TextAsset airplanesXML, int leftOffsetPixels)
	{
		this.aircraftsPrefab = UnityEngine.Object.FindObjectOfType<AircraftsPrefab>();
		this.menuController = UnityEngine.Object.FindObjectOfType<MenuController>();
		this.buttonPlay = UnityEngine.Object.FindObjectOfType<ButtonPlay>();
		this.cities = UnityEngine.Object.FindObjectOfType<MenuContainerCities>();
		this.leftOffsetPixels = leftOffsetPixels;
		this.airplanes = new List<DefinitionAirplane>();
		this.selectedAirplaneName = string.Empty;
		ObjectDefinition.LoadXmlIntoList<DefinitionAirplane>(airplanesXML.text, this.airplanes);
		this.airplanes.Sort((DefinitionAirplane plane1, DefinitionAirplane plane2) => plane1.menuOrder.CompareTo(plane2.menuOrder));
		int offsetContent = 0;
		this.contentRectTransform = base.GetComponent<ScrollRect>().content;
		List<MenuButtonAirplane> airplaneButtonsList = new List<MenuButtonAirplane>();
		RectTransform rectTransform = null;
		int lastAirplaneIndex = 0;
		string lastAirplaneName = PlayerPrefsHelper.GetLastAirplane().ToLower().Trim();
		for (int i = 0; i < this.airplanes.Count; i++)
		{
			if (this.airplanes[i].name.ToLower().Trim() == lastAirplaneName)
			{
				lastAirplaneIndex = i;
			}
			GameObject buttonObject = UnityEngine.Object.Instantiate<GameObject>(this.airplaneTemplate);
			airplaneButtonsList.Add(buttonObject.GetComponent<MenuButtonAirplane>());
			buttonObject.name = "Airplane_" + this.airplanes[i].name;
			buttonObject.transform.SetParent(this.contentRectTransform);
			rectTransform = buttonObject.GetComponent<RectTransform>();
			rectTransform.localScale = Vector3.one;
			rectTransform.anchoredPosition = new Vector2(offsetContent, 0f);
			offsetContent += leftOffsetPixels + (int)Mathf.Ceil(rectTransform.sizeDelta.x);
			airplaneButtonsList[airplaneButtonsList.Count - 1].Initialize(this, airplaneButtonsList.Count - 1, this.airplanes[i]);
		}
		if (this.menuController.hasMultipleAirplaneGroups)
		{
			offsetContent += (int)Mathf.Ceil(rectTransform.sizeDelta.x) + leftOffsetPixels - this.menuController.canvasX;
		}
		else
		{
			offsetContent -= this.menuController.canvasX;
		}
		this.contentRectTransform.offsetMax = new Vector2(offsetContent - leftOffsetPixels, 0f);
		this.airplaneButtons = airplaneButtonsList.ToArray();
		this.SelectAirplane(this.airplanes[lastAirplaneIndex]);
		// Places the selected airplane about one and a half slots from the left: index 4 with
		// width 200 and gap 20 gives 2.5 × 220 = 550, clamped to offsetMax.x and divided by it.
		// Indices 0 and 1 give a negative value, so the scroll position is left as it is.
		float scrollPosition = (lastAirplaneIndex - 1.5f) * rectTransform.sizeDelta.x + (lastAirplaneIndex - 1.5f) * leftOffsetPixels;
		if (scrollPosition > 0f)
		{
			scrollPosition = Mathf.Clamp(scrollPosition, 0f, this.contentRectTransform.offsetMax.x);
			ScrollRect scrollRect = base.GetComponent<ScrollRect>();
			scrollRect.horizontalNormalizedPosition = scrollPosition / this.contentRectTransform.offsetMax.x;
		}
		this.OnDrag();
	}

	public void OnDrag()
	{
		for (int i = 0; i < this.airplaneButtons.Length; i++)
		{
			this.airplaneButtons[i].CheckVisibleAndAdjust();
		}
	}

	/// <summary>
	/// The right bound is the canvas width less two gaps, and less one more button width when
	/// several groups exist.
	/// </summary>
	public bool IsItemVisible(int index)
	{
		this.itemPositionLeft = this.contentRectTransform.offsetMin.x + this.airplaneButtons[index].originalXPosition;
		this.itemPositionRight = this.itemPositionLeft + this.airplaneButtons[index].myTransform.sizeDelta.x;
		if (this.menuController.hasMultipleAirplaneGroups)
		{
			return this.itemPositionRight >= 0f && this.itemPositionLeft <= this.menuController.canvasX - this.airplaneButtons[index].myTransform.sizeDelta.x + this.leftOffsetPixels * -2f;
		}
		return this.itemPositionRight >= 0f && this.itemPositionLeft <= this.menuController.canvasX + this.leftOffsetPixels * -2f;
	}

	/// <summary>
	/// Reselecting the current airplane returns at once, so the aircraft is not spawned twice.
	/// Buttons are found by trimmed, case-insensitive name, and First throws if none matches.
	/// </summary>
	public void SelectAirplane(DefinitionAirplane airplane)
	{
		if (this.selectedAirplaneName != string.Empty && this.selectedAirplaneName == airplane.name)
		{
			return;
		}
		Debug.Log("Aircraft: " + airplane.name.Trim());
		this.aircraftsPrefab.InstantiateAircraft(airplane.name.Trim());
		if (this.selectedAirplaneName != string.Empty)
		{
			MenuButtonAirplane previousButton = (from plane in this.airplaneButtons
			where plane.airplaneName.ToLower().Trim() == this.selectedAirplaneName.ToLower().Trim()
			select plane).First<MenuButtonAirplane>();
			previousButton.SetSelected(false);
		}
		MenuButtonAirplane newButton = (from plane in this.airplaneButtons
		where plane.airplaneName.ToLower().Trim() == airplane.name.ToLower().Trim()
		select plane).First<MenuButtonAirplane>();
		newButton.SetSelected(true);
		this.selectedAirplaneName = airplane.name;
		this.buttonPlay.SetSelectedAirplane(airplane);
		// The resource name is "<airplane>_<city>_missions" in lower case; if it is missing, the
		// error is logged and the airplane stays selected with no missions container built.
		if (this.cities != null && this.cities.GetSelectedCityName() != string.Empty)
		{
			string missionsFileName = this.selectedAirplaneName.ToLower().Trim() + "_" + this.cities.GetSelectedCityName().ToLower().Trim() + "_missions";
			TextAsset missionsXML = Resources.Load<TextAsset>("Menu/Data/Missions/" + missionsFileName);
			if (missionsXML == null)
			{
				Debug.LogError("MISSIONS FILE : Menu/Data/Missions/" + missionsFileName + " not found !");
				return;
			}
			this.cities.cityButtonObjects[this.cities.selectedCity].CreateMissionsContainer(missionsXML);
		}
	}

	/// <summary>
	/// Returns the trimmed text between the first and second colon of the first line containing key
	/// anywhere, or an empty string if no line does; the not-found log is skipped for keys
	/// containing "ExtraTexture".
	/// </summary>
	private string getConfigurationValue(TextAsset txt, string key)
	{
		string[] lines = txt.text.Split(new char[]
		{
			'\n'
		});
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].IndexOf(key) >= 0)
			{
				string value = lines[i].Split(new char[]
				{
					':'
				})[1];
				return value.Trim();
			}
		}
		if (key.IndexOf("ExtraTexture") < 0)
		{
			Debug.Log(string.Concat(new object[]
			{
				"Parametro: ",
				key,
				" nao encontrado no arquivo ",
				txt.name
			}));
		}
		return string.Empty;
	}
}
