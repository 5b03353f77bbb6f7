/*
 * Sets up a flight scene on Awake: restores time scale and HUD, applies the saved control layout,
 * clears both joysticks' shared values, makes sure a mission exists, then places the skybox,
 * ground material and aircraft according to the city named in the mission. The camera button stays
 * disabled for one second and is re-enabled by an Invoke, and Update keeps the HUD component
 * switched on.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadAircraftOfMenu : MonoBehaviour
{
	/// <summary>
	/// Loaded from the 'scale' preference in Awake; PlayerPrefs returns 0 when it was never saved.
	/// </summary>
	public static int scale = 0;

	private GameObject aircraft;
	private GameObject cubemap;
	public Vector3 initpos;
	public Vector3 initRot;
	private TerrainScript terrain;
	public Material[] groundMats;
	public float cubemapOffset;
	int stage;

	public Button CameraButton;
	
	public HUDControl hudControl;

	int Control;
	
	void Awake ()
	{

		Time.timeScale = 1;

		HUDControl.instantiateTheHUD();

		if (hudControl == null) {
			hudControl = FindObjectOfType<HUDControl>();
		}



		if (CameraButton == null) {
			CameraButton = GameObject.Find("btnCamera").GetComponent<Button>();
		}

		CameraButton.enabled = false;

        scale = PlayerPrefs.GetInt("scale");
	    
	    Control = PlayerPrefs.GetInt("Control");

	    // Maps the saved layout index to a mode; a missing key reads as 0 and gives
	    // MirrorDefaultVariation, and any value outside 0..3 leaves the previous mode in place.
	    if (Control == 0)
	    {
		    MissionController.controlMode = MissionController.ControlMode.MirrorDefaultVariation;
	    }
	    else if (Control == 1)
	    {
		    MissionController.controlMode = MissionController.ControlMode.DefaultMode;
	    }
	    else if (Control == 2)
	    {
		    MissionController.controlMode = MissionController.ControlMode.MirrorDefault;
	    }
	    else if (Control == 3)
	    {
		    MissionController.controlMode = MissionController.ControlMode.DefaultVariation;
	    }

	    // Zeroed here because these statics outlive the scene and would otherwise carry stick
	    // positions and throttle into the new flight.
	    Joystick3DLeft.Joyrudder = 0;
        Joystick3DLeft.JoyThrottle = 0;
		Joystick3DLeft.Down = false;
		Joystick3DRight.JoyX = 0;
        Joystick3DRight.JoyY = 0;
		Joystick3DRight.Down = false;

		HUDCamera.idCamera = 0;
		
		terrain = FindObjectOfType<TerrainScript> ();
		// Fallback spawn: half a unit above the terrain origin with a -7° pitch, used when the
		// city below matches no known key.
		initpos = new Vector3(terrain.transform.position.x, terrain.transform.position.y+0.5f, terrain.transform.position.z);
		initRot = new Vector3(-7, terrain.transform.eulerAngles.y, 0);

		//Carregamento da missoncontroller de acordo com a fase
		if (TGGameManager.currentMission == null) {
			// Without a chosen mission, the first entry of the XML resource named from the
			// lowercased, trimmed moon and current city names is used, and an airplane definition
			// named after the moon is created.
			List<DefinitionMission> missions = new List<DefinitionMission> ();

			string missionFileName = TGGameManager.Instance.moon.ToLower ().Trim () + "_" + CampaignMission.currentCity.ToLower ().Trim () + "_missions";
			
			TextAsset asset = Resources.Load<TextAsset>("Menu/Data/Missions/" + missionFileName);
			ObjectDefinition.LoadXmlIntoList<DefinitionMission>(asset.text, missions);
			
			TGGameManager.currentMission = missions [0];
			TGGameManager.currentAirplane = new DefinitionAirplane { name = TGGameManager.Instance.moon };
		}

		// The third underscore-separated part of the mission name is the city key; a name with
		// fewer than three parts throws here.
		string[] getCity= TGGameManager.currentMission.name.Split('_');
		
		cubemap = (GameObject)Resources.Load("SkyboxPrefabs/" + getCity[2]);
		// The skybox prefab for the city is placed 500 units below the origin.
		GameObject instanciate_cubemap = Instantiate (cubemap,new Vector3(0, -500, 0),Quaternion.identity); 

        //Tratamento da posição do terreno e skybox
	    if(getCity[2]=="bargteheide")
	    {
		    initpos = new Vector3(-23, -0.1f, 63);
		    initRot = new Vector3(0, 70, 0);
		    cubemapOffset = 42;
		    stage = 0;
	    }
	     else if(getCity[2]=="elfarobeach")
	    {
		    initpos = new Vector3(-61, -0.1f, -22);
		    initRot = new Vector3(0, 94, 0);
		    cubemapOffset = 60;
		    stage = 1;
	    }
	     else if(getCity[2]=="foggyfield")
	    {
		    initpos = new Vector3(6.5f, -0.1f, 48);
		    initRot = new Vector3(0, 180, 0);
		    cubemapOffset = 42;
		    stage = 2;
	    }
	     else if(getCity[2]=="gaushornermoor")
	    {
		    initpos = new Vector3(-52, -0.1f, 39);
		    initRot = new Vector3(0, 350, 0);
		    cubemapOffset = 35;
		    stage = 3;
	    }
	      else if(getCity[2]=="golfcourse")
	    {
		    initpos = new Vector3(0.5f, -0.1f, 15);
		    initRot = new Vector3(0, 180, 0);
		    cubemapOffset = 180;
		    stage = 4;
	    }
	     else if(getCity[2]=="heringsdorfairport")
	    {
		    initpos = new Vector3(3, -0.1f, 24);
		    initRot = new Vector3(0, 90, 0);
		    cubemapOffset = -66;
		    stage = 5;
	    }
	       else if(getCity[2]=="luebeckairport")
	    {
		    initpos = new Vector3(-40, -0.1f, 32);
		    initRot = new Vector3(0, 76, 0);
		    cubemapOffset = 98;
		    stage = 6;
	    }
	        else if(getCity[2]=="schollhall")
	    {
		    initpos = new Vector3(90, -0.1f, 72);
		    initRot = new Vector3(0, 270, 0);
		    cubemapOffset = 117;
		    stage = 7;
	    }
	          else if(getCity[2]=="sportplaza")
	    {
		    initpos = new Vector3(41, -0.1f, -29);
		    initRot = new Vector3(0, 90, 0);
		    cubemapOffset = 60;
		    stage = 8;
	    }
	          else if(getCity[2]=="stpeter")
	    {
		    initpos = new Vector3(41, -0.1f, -54);
		    initRot = new Vector3(0, 90, 0);
		    cubemapOffset = 66;
		    stage = 9;
	    }
	           else if(getCity[2]=="summerpark")
	    {
		    initpos = new Vector3(-42, -0.1f, 54);
		    initRot = new Vector3(0, 90, 0);
		    cubemapOffset = 40;
		    stage = 10;
	    }
	            else if(getCity[2]=="tellingstedt")
	    {
		    initpos = new Vector3(96, -0.1f, 93);
		    initRot = new Vector3(0, 270, 0);
		    cubemapOffset = 13;
		    stage = 11;
	    }
	            else if(getCity[2]=="wiesbeischiphorst")
	    {
		    initpos = new Vector3(-70, -0.1f, 21f);
		    initRot = new Vector3(0, 90, 0);
		    cubemapOffset = 4;
		    stage = 12;
	    }
	            else if(getCity[2]=="winterpark")
	    {
		    initpos = new Vector3(49, -0.1f, 72);
		    initRot = new Vector3(0, 90, 0);
		    cubemapOffset = 36;
		    stage = 13;
	    }

	    // groundMats needs at least 14 entries for stage 13, and every terrain child needs a
	    // MeshRenderer to receive the same material.
	    terrain.GetComponent<MeshRenderer> ().material = groundMats[stage];
	    
	    for (int i = 0; i < terrain.transform.childCount; i++)
		{
			terrain.transform.GetChild (i).GetComponent<MeshRenderer>().material = groundMats[stage];
	    }
	    
		TGPlaneControl previousData = FindObjectOfType<TGPlaneControl> ();
		
		bool isDestroyed = false;
		TGDestroyAircraft destroyAircraftCheck = FindObjectOfType<TGDestroyAircraft> ();
		if(destroyAircraftCheck != null && destroyAircraftCheck.isDestroyed){
			isDestroyed = true;
		}
		// A new aircraft is spawned when none carries over or the existing one is destroyed;
		// otherwise the surviving TGPlaneControl object is reused.
		if (previousData == null || isDestroyed) {

			if(string.IsNullOrEmpty(AircraftsPrefab.selectedAircraft))
			{
				AircraftsPrefab.selectedAircraft = "ailerontrainner";
			}

			aircraft = (GameObject)Resources.Load("Aircrafts/" + AircraftsPrefab.selectedAircraft);
			GameObject instancedAircraft = Instantiate (aircraft, initpos, Quaternion.Euler(initRot));
			
			// Renaming drops the '(Clone)' suffix Unity adds, so the instance carries the prefab
			// key.
			instancedAircraft.name = aircraft.name;
		} else {
			aircraft = previousData.gameObject;
		}

		// Both branches reach these calls, so they see whichever aircraft is now in the scene.
		FindObjectOfType<TGAircraftCreator> ().install ();

		FindObjectOfType<HUDBotoes>().ativarScripts();
		
		
		Invoke("EnableButtonCamera", 1);
	}

	void EnableButtonCamera()
	{
		CameraButton.enabled = true;
	}
	
	void Update()
	{
		if(!hudControl.enabled)
		{
			hudControl.enabled = true;
		}
	}
}
