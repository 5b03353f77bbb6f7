using UnityEngine;


using static TGTools;


using Debug = UnityEngine.Debug;

[ExecuteInEditMode]
public class AircraftBuilder : MonoBehaviour {
	//LOCALS


	public	enum	EngineType { Helice2, Helice4 ,Turbina, TurbinaJato , Helice3  }
	public	enum	AircraftPadrao { Cessna, Fighter, Jato, WW2, CessnaJato, CARGUEIRO, WW1 }

	//DEF
	public	GameObject[]	aircraftPadraoPrefabs;
	public	bool executar;
	public	TextAsset toCreate;

	public bool install = true;

	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	void Update () {
	}
}
