/*
 * Shows flight readings and key help on screen for this aircraft. Start caches TGPlaneControl,
 * TGEnginesManager and AirplaneController from the same GameObject, so Update and OnGUI depend on
 * it having run first. Each frame, Update copies and converts the readings into the public int and
 * string fields. OnGUI then draws those fields as text in three boxes.
 */
using UnityEngine;
using TMPro;

public class TGDebugHud : MonoBehaviour
{
	public int IAS;													// airspeed indicator
	public int vSpeed; 												// Vertical Speed
	public int throttle;

	public int trim;
	public string aero;												// manages the Aerobrake HUD info
	public int altitude;
	[HideInInspector]
	public TGPlaneControl planeControl;
	[HideInInspector]
	public AirplaneController airplaneController;
	[HideInInspector]
	public TGEnginesManager engine;

	// Use this for initialization
	void Start ()
	{
		planeControl = GetComponent<TGPlaneControl> ();
		engine = GetComponent<TGEnginesManager> ();
		airplaneController = GetComponent<AirplaneController> ();
	}

	// Read Stats from ControlManager & Formating
	void Update ()
	{
		IAS = planeControl.IAS;										// read airspeed
		vSpeed = (int)planeControl.VerticalSpeed;					// read vertical speed

		// Throttle is scaled to a percentage and the int cast truncates toward zero, so 0.756
		// becomes 75.6 and shows as 75.
		throttle = (int)(airplaneController.throttle * 100);

		// Trim uses the same scaling and truncation as throttle, so -0.123 gives -12.
		trim = (int)(airplaneController.hudElevatorTrim * 100);
		if (planeControl.aerobrakeon) {										// check aerobrake and if ON the info goes "ON"
			aero = "ON"; 
		} else {															// if not the info goes "OFF"
			aero = "OFF"; 
		}

		// Altitude is this object's world Y coordinate, truncated, not a reading taken from
		// planeControl.
		altitude = (int)gameObject.transform.position.y;
	}

	// Boxes that show the aircraft stats and the Tutorial info
	void OnGUI ()
	{
		// The boxes sit side by side: this one spans x 100 to 250, the tutorial 250 to 450 and the
		// checklist 450 to 850, all 160 high.
		GUI.Box (new Rect (100, 0, 150, 160), "INSTRUMENTS " +
		                                                   "\nSpeed: " + IAS + "Kts" +
		                                                   "\nV. Speed: " + vSpeed + "m/s" +
		                                                   "\nThrottle: " + throttle + "%" +
		                                                   "\nAerobrake: " + aero +
		                                                   "\nAltitude: " + altitude + "");

		GUI.Box (new Rect (250, 0, 200, 160), "TUTORIAL" +
		                                                   "\n 0 - Throttle UP " + 
														   "\n 9 - Throttle DOWN " + 
														   "\n q - flap UP " +
														   "\n w - flap DOWN " +
														   "\n z-x - rudder " +
		                                                   "\n g - Gear UP/DOWN " +
		                                                   "\n / - Aerobrake ON/OFF " +
		                                                   "\n r - Reverse ON/OFF " +
		                                                   "\n 1,2,3,4,5 - cameras");

		GUI.Box (new Rect (450, 0, 400, 160), "CHECKLIST" +
		         "\n1 -  superficies de controle (aileron e elevator)" +
		         "\n2 - flaps full (apertar 'q' 10 vezes e esperar a animacao)" +
		         "\n3 - gear: apertar 'g' e assistir a animacao" +
		         "\n4 - reverso: apertar 'r' e assistir a animacao" +
		         "\n5 - colider com luz das pistas" +
		         "\n6 - Voar e conferir: rodas girando, luzes verde/azul/farol..." +
		         "\n");
	}
}
