/*
 * Loads an aircraft prefab from the Resources folder "Aircrafts" and turns it into a static
 * display model for the menu. Awake loads the last saved aircraft, and InstantiateAircraft swaps
 * in another by name. On each swap it places the prefab using a per-aircraft x offset, adds a
 * shadow, and removes animation, lever, light, particle and turbine components. It then scales the
 * model by aircraft size, detaches "_model" and destroys the rest of the instance. The static
 * selectedAircraft holds the current name, which checkPos reads.
 */
using UnityEngine;
using static TGTools;

public class AircraftsPrefab : MonoBehaviour {
	
	private	MenuController menuController;
	private float auxEixoDistancia, scale;

	private LightBlinking[] lightBlinking;
	private JetEngineParticleSystem[] turbineEngineManager;
	private TurbineManager[] turbineManager;
	private	ParticleSystem[] particles;

	public float[] aircraftsPrefabsXoffset;

	private AircraftInfo aircraftInfo;

	public static string selectedAircraft;
	public GameObject shadow;

	/// <summary>
	/// Stays false until InstantiateAircraft has run once, so only the second and later calls
	/// remove the previous shadow and dummy.
	/// </summary>
	private bool firstTime;

	private GameObject SelectedAirplaneObject;

	void Awake () {
		Time.timeScale = 1;
		// The saved name is lowercased and trimmed before the path is built, so a saved "
		// Cezna_172" loads "Aircrafts/cezna_172".
		SelectedAirplaneObject = (GameObject)Resources.Load ("Aircrafts/" + PlayerPrefsHelper.GetLastAirplane().ToLower().Trim());
		selectedAircraft = SelectedAirplaneObject.name;
	}

	// Use this for initialization
	void Start () 
	{
		menuController = FindObjectOfType<MenuController> ();
	}


	int index;
	/// <summary>
	/// Maps selectedAircraft to its slot in aircraftsPrefabsXoffset; for example, "fighter_22"
	/// gives 9. A name not in the list leaves index at its previous value, which is 0 on first use.
	/// </summary>
	void checkPos(){
		if (selectedAircraft == "ailerontrainner") {
			index = 0;
		} else if (selectedAircraft == "arbus_380_neo_emarites") {
			index = 1;
		} else if (selectedAircraft == "boing_747_8i_lifthanza") {
			index = 2;
		} else if (selectedAircraft == "cezna_172") {
			index = 3;
		} else if (selectedAircraft == "cezna_182") {
			index = 4;
		} else if (selectedAircraft == "corair_fu41_after_world_war") {
			index = 5;
		} else if (selectedAircraft == "corair_fu41_world_war_2") {
			index = 6;
		} else if (selectedAircraft == "fighter_14") {
			index = 7;
		} else if (selectedAircraft == "fighter_15") {
			index = 8;
		} else if (selectedAircraft == "fighter_22") {
			index = 9;
		} else if (selectedAircraft == "foker_dreidcke_1") {
			index = 10;
		} else if (selectedAircraft == "mc_300_bloodhorse") {
			index = 11;
		} else if (selectedAircraft == "richtofe_red_baron_war_1") {
			index = 12;
		} else if (selectedAircraft == "spitfire_super_world_war_2") {
			index = 13;
		} else if (selectedAircraft == "zero_a6_mitshu") {
			index = 14;
		}
	}


	public void InstantiateAircraft( string aircraft){

		SelectedAirplaneObject = (GameObject)Resources.Load ("Aircrafts/" + aircraft);
		selectedAircraft = aircraft;
		// Removes the "_model" that an earlier call detached and left in the scene.
		DestroyImmediate(GameObject.Find("_model"));

		if (firstTime) {
			DestroyImmediate (FindObjectOfType<MenuShadow> ().gameObject.transform.parent.gameObject);
			DestroyImmediate (GameObject.Find ("aircraftDummie"));
		}
			
		// Must run before Instantiate, because the spawn position reads
		// aircraftsPrefabsXoffset[index].
		checkPos ();

		// Subtracting the vector shifts the spawn left by the offset and 0.425 forward on z: with
		// an offset of 1.2 from the origin, the plane lands at (-1.2, 0, 0.425).
		GameObject plane = Instantiate(SelectedAirplaneObject, transform.position - new Vector3(aircraftsPrefabsXoffset[index], 0, -0.425f), transform.rotation);

		// Called only after the plane instance exists, so install finds it in the scene.
		FindObjectOfType<TGAircraftCreator>().install();

		GameObject newShadow = Instantiate (shadow, plane.transform.position, Quaternion.identity);
		// The shadow is moved to a fixed point below the origin whatever the plane's position.
		newShadow.transform.position = new Vector3 (0, -2, 0);
		newShadow.transform.localScale = new Vector3 (0.7f,0.7f, 0.7f);

		aircraftInfo = FindObjectOfType<AircraftInfo> ();
		if (aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Fighter) {
			Debug.Log ("é um fighter.");
			DestroyImmediate (GameObject.Find ("[ENGINE_LEFT_0]"));
			DestroyImmediate (GameObject.Find ("[ENGINE_RIGHT_0]"));
		}

		//		DesativarAnimation
		plane.GetComponentInChildren<Animation>().enabled = false;

		//		DesativarScriptsDeLeversEMenusEmboras
		DestroyImmediate(FindObjectOfType<LEVERGear>());
		// FindObjectOfType removes only one instance of each of these types; the loops below
		// remove every instance of the types they cover.
		DestroyImmediate(FindObjectOfType<LEVERSpeedBreak>());
		DestroyImmediate(FindObjectOfType<LEVERThrottle>());
		DestroyImmediate(FindObjectOfType<LEVERFlap>());
		DestroyImmediate(FindObjectOfType<JetEngineParticleSystem>());

		//		DesativarLuzesPiscaEParticulas
		lightBlinking = FindObjectsOfType<LightBlinking>();
		for (int i = 0; i < lightBlinking.Length; i++) {
			DestroyImmediate(lightBlinking[i]);
		}

		//		DestruirTodasAsParticulas
		particles = FindObjectsOfType<ParticleSystem>();
		for (int i = 0; i < particles.Length; i++) {
			DestroyImmediate(particles[i]);
		}

		//		DestruirScriptDeEngineTurbo
		turbineEngineManager = FindObjectsOfType<JetEngineParticleSystem>();
		for (int i = 0; i < turbineEngineManager.Length; i++) {
			DestroyImmediate(turbineEngineManager[i]);
		}

		//		DestruirScriptTurbinasComPlanoDaFrente
		turbineManager = FindObjectsOfType<TurbineManager>();
		for (int i = 0; i < turbineManager.Length; i++) {
			DestroyImmediate(turbineManager[i]);
		}

		//		ConsertarScaleDoAviao:
		auxEixoDistancia = aircraftInfo.aircraftSize;
		// The aircraft size picks the display scale: below 16 gives 0.6, 16 up to 26 gives 0.5,
		// and 26 or more gives 0.3. A size of 20 therefore scales the model to 0.5.
		if(auxEixoDistancia < 16){
			scale = 0.6f;
		}
		if(auxEixoDistancia >= 16 && auxEixoDistancia < 26){
			scale = 0.5f;
		}
		if(auxEixoDistancia >= 26){
			scale = 0.3f;
		}
		plane.transform.localScale = new Vector3(scale, scale, scale);

		//		DestruirAsSombras:
		plane.transform.Find("_model").transform.parent = null;
		// Setting the parent to null keeps "_model" at its world position and scale, so destroying
		// the root leaves only the scaled model in the scene.
		DestroyImmediate(plane.gameObject);

		//		initializarEscalas: trocar textos de escala
		menuController.txtSizesPlane [0].text = "1:" + aircraftInfo.scales[1];

		// The first size button gets ratio 1 and is then selected, so the menu starts at that
		// size.
		menuController.sizesPlane[0] = 1f;

		menuController.btnSize(0);

		firstTime = true;
	}
}
