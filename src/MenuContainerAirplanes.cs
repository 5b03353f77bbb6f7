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
		int num = 0;
		this.contentRectTransform = base.GetComponent<ScrollRect>().content;
		List<MenuButtonAirplane> list = new List<MenuButtonAirplane>();
		RectTransform rectTransform = null;
		int num2 = 0;
		string b = PlayerPrefsHelper.GetLastAirplane().ToLower().Trim();
		for (int i = 0; i < this.airplanes.Count; i++)
		{
			if (this.airplanes[i].name.ToLower().Trim() == b)
			{
				num2 = i;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.airplaneTemplate);
			list.Add(gameObject.GetComponent<MenuButtonAirplane>());
			gameObject.name = "Airplane_" + this.airplanes[i].name;
			gameObject.transform.SetParent(this.contentRectTransform);
			rectTransform = gameObject.GetComponent<RectTransform>();
			rectTransform.localScale = Vector3.one;
			rectTransform.anchoredPosition = new Vector2((float)num, 0f);
			num += leftOffsetPixels + (int)Mathf.Ceil(rectTransform.sizeDelta.x);
			list[list.Count - 1].Initialize(this, list.Count - 1, this.airplanes[i]);
		}
		if (this.menuController.hasMultipleAirplaneGroups)
		{
			num += (int)Mathf.Ceil(rectTransform.sizeDelta.x) + leftOffsetPixels - this.menuController.canvasX;
		}
		else
		{
			num -= this.menuController.canvasX;
		}
		this.contentRectTransform.offsetMax = new Vector2((float)(num - leftOffsetPixels), 0f);
		this.airplaneButtons = list.ToArray();
		this.SelectAirplane(this.airplanes[num2]);
		float num3 = ((float)num2 - 1.5f) * rectTransform.sizeDelta.x + ((float)num2 - 1.5f) * (float)leftOffsetPixels;
		if (num3 > 0f)
		{
			num3 = Mathf.Clamp(num3, 0f, this.contentRectTransform.offsetMax.x);
			ScrollRect component = base.GetComponent<ScrollRect>();
			component.horizontalNormalizedPosition = num3 / this.contentRectTransform.offsetMax.x;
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

	public bool IsItemVisible(int index)
	{
		this.itemPositionLeft = this.contentRectTransform.offsetMin.x + this.airplaneButtons[index].originalXPosition;
		this.itemPositionRight = this.itemPositionLeft + this.airplaneButtons[index].myTransform.sizeDelta.x;
		if (this.menuController.hasMultipleAirplaneGroups)
		{
			return this.itemPositionRight >= 0f && this.itemPositionLeft <= (float)this.menuController.canvasX - this.airplaneButtons[index].myTransform.sizeDelta.x + (float)this.leftOffsetPixels * -2f;
		}
		return this.itemPositionRight >= 0f && this.itemPositionLeft <= (float)this.menuController.canvasX + (float)this.leftOffsetPixels * -2f;
	}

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
			MenuButtonAirplane menuButtonAirplane = (from plane in this.airplaneButtons
			where plane.airplaneName.ToLower().Trim() == this.selectedAirplaneName.ToLower().Trim()
			select plane).First<MenuButtonAirplane>();
			menuButtonAirplane.SetSelected(false);
		}
		MenuButtonAirplane menuButtonAirplane2 = (from plane in this.airplaneButtons
		where plane.airplaneName.ToLower().Trim() == airplane.name.ToLower().Trim()
		select plane).First<MenuButtonAirplane>();
		menuButtonAirplane2.SetSelected(true);
		this.selectedAirplaneName = airplane.name;
		this.buttonPlay.SetSelectedAirplane(airplane);
		if (this.cities != null && this.cities.GetSelectedCityName() != string.Empty)
		{
			string text = this.selectedAirplaneName.ToLower().Trim() + "_" + this.cities.GetSelectedCityName().ToLower().Trim() + "_missions";
			TextAsset textAsset = Resources.Load<TextAsset>("Menu/Data/Missions/" + text);
			if (textAsset == null)
			{
				Debug.LogError("MISSIONS FILE : Menu/Data/Missions/" + text + " not found !");
				return;
			}
			this.cities.cityButtonObjects[this.cities.selectedCity].CreateMissionsContainer(textAsset);
		}
	}

	private string getConfigurationValue(TextAsset txt, string key)
	{
		string[] array = txt.text.Split(new char[]
		{
			'\n'
		});
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].IndexOf(key) >= 0)
			{
				string text = array[i].Split(new char[]
				{
					':'
				})[1];
				return text.Trim();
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
