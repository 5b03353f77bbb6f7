/*
 * Plain per-aircraft data holder, read by other components such as AirplaneController, which picks
 * an elevator trim from aircraftType.
 */
using UnityEngine;

public class AircraftInfo : MonoBehaviour {

	public string aircraftName;
	public int cockpitType = 0;
	public AircraftBuilder.AircraftPadrao aircraftType;

	public bool haveGear;

	public bool haveSpoiler;

	public Transform posWheelFront;
	public Transform posWheelLeft;
	public Transform posWheelRight;

	public float aircraftSize;
	
	public string[] scales;
	
	void Start() {
	}
	
	void Update() {
	}

}
