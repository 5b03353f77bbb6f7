/*
 * Drives the aircraft's visible control surfaces and animation clips from input values. Start
 * gathers components, builds animation clips and starts sampling the surfaces' rest angles.
 * FixedUpdate stays idle until those rest angles exist. From then on it smooths the aileron,
 * elevator and rudder inputs and ramps the spoilers. Each surface is posed as its rest angle plus
 * one fresh deflection. Spoiler state is toggled by the "/" key or setSpoilerHud, and is mirrored
 * into TGPlaneControl.aerobrakeon.
 */
using UnityEngine;
using System.Collections;

public class AirplaneController : MonoBehaviour {

	public bool spoilersON = false;
	public float hudRudderAxisTrim;
	public float hudElevatorTrim;

	public float hudFuelBalance;
	
	ArrayList aircraftRigidybody;

	private TGPlaneControl planeControl;
	public TGEnginesManager engines;

	private AircraftInfo aircraftInfo;
	
	//Ailerons
	public GameObject[] aileronsLeft;
	public GameObject[] aileronsRight;
	
	//Elevators
	public GameObject[] elevatorsLeft;
	public GameObject[] elevatorsRight;
	
	//Rudders
	public GameObject[] rudders;
	
	// Spoilers
	public GameObject[] spoilersLeft;
	public GameObject[] spoilersRight;

	public string[] animationNames;
	public float[] animationTimes;
	
	/// <summary>
	/// Rest local Euler angles per surface, filled by updateFirstRotations. Each step rebuilds a
	/// surface's pose from these, so deflections never pile up. aileronsLeftFirstRotation stays
	/// null until captured, which keeps FixedUpdate idle.
	/// </summary>
	private Vector3 [] aileronsLeftFirstRotation;
	private Vector3 [] aileronsRightFirstRotation;
	private Vector3 [] elevatorsLeftFirstRotation;
	private Vector3 [] elevatorsRightFirstRotation;
	private Vector3 [] ruddersFirstRotation;
	private Vector3 [] spoilersLeftFirstRotation;
	private Vector3 [] spoilersRightFirstRotation;

	public Vector3 aileronAxis;
	public Vector3 elevatorAxis;
	public Vector3 rudderAxis;
	public Vector3 spoilersAxis;
	
	public float surfaceMaxAngle;
	public float rudderMaxAngle;
	public float spoilerMaxAngle; // deflection angle (max)
	public float axisAileron;
	public float axisRudder;
	public float axisElevator;
	private float axisSpoilerLeft; // 0 ~ 1 // 0 off // 1 on
	private float axisSpoilerRight;

	/// <summary>
	/// Upper clamp for both spoiler axes; it moves toward 1 while spoilers are on and back to 0.8
	/// while they are off.
	/// </summary>
	private float maxSpoilerAmplitude;

	
	//inputs
	public float throttle;

	//Terrain
	public GameObject terreno;
	
	// input initial aircraft deflection
	public float inputAileron;    // input from -1.0 to +1.0
	public float inputElevator;    // input from -1.0 to +1.0
	public float inputRudder;  		  // input from -1.0 to +1.0

	/// <summary>
	/// Extra per-side elevator deflection, as a fraction of surfaceMaxAngle, added on top of the
	/// shared elevator axis.
	/// </summary>
	public float elevatorLeftPlusDeflection;
	public float elevatorRightPlusDeflection;

	public Vector3 aircraftDesloc;
	
	void Start () {
		aircraftRigidybody = new ArrayList();
		aircraftRigidybody.Add(gameObject.GetComponent<Rigidbody>());
		Rigidbody[] rigidbodys = gameObject.GetComponentsInChildren<Rigidbody>();
		for(int i = 0; i < rigidbodys.Length; i++) {
			aircraftRigidybody.Add(rigidbodys[i]);
		}

		planeControl = gameObject.GetComponent<TGPlaneControl>();
		engines = gameObject.GetComponent<TGEnginesManager>();
		// Found by a scene-wide search, not on this object, so the first AircraftInfo found
		// decides the trim below.
		aircraftInfo = FindObjectOfType<AircraftInfo>();

		planeControl.aerobrakeon = spoilersON;

		createAnimations();
		// Rest angles are resampled every 0.1 s until left ailerons are assigned;
		// updateFirstRotations cancels the repeat.
		InvokeRepeating("updateFirstRotations", 0.1f, 0.1f);
		InvokeRepeating("updatePhysics", 0.1f, 0.1f);

		UpdateObjectsForPositions();

		// A separate scene object hosts the JoystickManche component.
		GameObject joystickObject = new GameObject("Joystick");
		joystickObject.AddComponent<JoystickManche>();

		// Calibration is delayed 2 s after Start.
		Invoke("calibrateAccelerometer", 2);
	}

	/// <summary>
	/// Keeps the previous terreno when no TerrainScript is in the scene.
	/// </summary>
	public void UpdateObjectsForPositions() {
		TerrainScript terrain = FindObjectOfType<TerrainScript>();
		if(terrain)
		{
			terreno = terrain.gameObject;
		}
	}

	private void calibrateAccelerometer() {
		CalibrationManager.Calibrate();
	}



	/// <summary>
	/// Cuts frames keyInit..keyFinal of "Take 001" into a new clip named name. The clip starts with
	/// weight 0 on the given layer and speed, and is stopped so it stays idle until played.
	/// </summary>
	private void createClip(Animation anim, string name, int keyInit, int keyFinal, float speed, int layer, WrapMode mode)
	 {
		anim.AddClip(anim["Take 001"].clip, name, keyInit, keyFinal);
		anim[name].wrapMode = mode;
		anim[name].weight = 0;
		anim[name].layer = layer;
		anim[name].blendMode = AnimationBlendMode.Blend;
		anim[name].enabled = true;
		anim[name].speed = speed;

		anim.Stop(name);
	 }

	 private void createAnimations() {
		Animation anim = gameObject.GetComponentInChildren<Animation>();
		anim["Take 001"].weight = 0;
		anim["Take 001"].blendMode = AnimationBlendMode.Blend;
		anim["Take 001"].layer = 0;

		anim.Play("Take 001");

		// Frames 0..2 play forever as an additive base layer with a very large weight.
		createClip(anim, "Loop", 0, 2, 1, 0, WrapMode.Loop);
		anim["Loop"].wrapMode = WrapMode.Loop;
		anim["Loop"].blendMode = AnimationBlendMode.Additive;
		anim["Loop"].weight = 1000;
		anim.Play("Loop");

		// Each named clip gets its own 30-frame block and layer i+1. For example i=0 gives frames
		// 3..29 and i=1 gives 30..59. animationTimes needs at least as many entries as
		// animationNames.
		int initFrame = 3;
		for(int i = 0; i < animationNames.Length; i++) {
			createClip(anim, animationNames[i], initFrame, (30 * (i + 1)) - 1, animationTimes[i], (i + 1), WrapMode.Once);
			initFrame = 30 * (i + 1);
		}
	 }

	private void criarAnim() {
	 }

	 /// <summary>
	 /// Sets the Flaps, Gear, Reverse and Wing clips to their end and plays them backwards slowly.
	 /// One second later updateTimes restores their start time and speeds. These names must exist
	 /// among the created clips.
	 /// </summary>
	 private void rewindAllAnim() {
		Animation anim = gameObject.GetComponentInChildren<Animation>();
		 anim["Flaps"].normalizedTime = 1;
		 anim["Flaps"].speed = -0.01f;
		 anim.Stop("Flaps");
		 anim.Play("Flaps");

		 anim["Gear"].normalizedTime = 1;
		 anim["Gear"].speed = -0.01f;
		 anim.Stop("Gear");
		 anim.Play("Gear");

		 anim["Reverse"].normalizedTime = 1;
		 anim["Reverse"].speed = -0.01f;
		 anim.Stop("Reverse");
		 anim.Play("Reverse");

		 anim["Wing"].normalizedTime = 1;
		 anim["Wing"].speed = -0.01f;
		 anim.Stop("Wing");
		 anim.Play("Wing");

		 Debug.Log("Returned");

		 Invoke("updateTimes", 1);
	 }

	 /// <summary>
	 /// Puts the four rewound clips back at their start and restores each named clip's speed from
	 /// animationTimes.
	 /// </summary>
	 private void updateTimes() {
		Animation anim = gameObject.GetComponentInChildren<Animation>();
		anim["Flaps"].normalizedTime = 0;
		anim["Gear"].normalizedTime = 0;
		anim["Reverse"].normalizedTime = 0;
		anim["Wing"].normalizedTime = 0;
		for(int i = 0; i < animationNames.Length; i++) {
			anim[animationNames[i]].speed = animationTimes[i];
		}
	 }
void updatePhysics()
	 {
	 }

	void FixedUpdate () {


		// Only runs once updateFirstRotations has captured the left aileron rest angles.
		if(aileronsLeftFirstRotation != null) {

			// Trim is overwritten every step for these types; other types keep whatever
			// hudElevatorTrim holds.
			if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.CessnaJato) {
				hudElevatorTrim = -0.25f;
			}
			else if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Fighter) {
				hudElevatorTrim = -0.32f;
			}
			else if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Jato) {
				hudElevatorTrim = -0.12f;
			}
			else if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.WW2) {
				hudElevatorTrim = -0.10f;
			}

			// FLIGHT SURFACES - ROTATIONS
			axisElevator = Mathf.Lerp(axisElevator, Mathf.Clamp(inputElevator + hudElevatorTrim, -1, 1), Time.deltaTime * 5);
			axisAileron = Mathf.Lerp(axisAileron, Mathf.Clamp(inputAileron, -1, 1), Time.deltaTime * 5);
			axisRudder = Mathf.Lerp(axisRudder, Mathf.Clamp(inputRudder + hudRudderAxisTrim, -1, 1), Time.deltaTime * 5);

			// Left and right ailerons take opposite signs so they deflect in opposite directions.
			moveControlSurface(aileronsLeft, aileronsLeftFirstRotation, aileronAxis, -axisAileron * surfaceMaxAngle);
			moveControlSurface(aileronsRight, aileronsRightFirstRotation, aileronAxis, axisAileron * surfaceMaxAngle);
			moveControlSurface(rudders, ruddersFirstRotation, rudderAxis, axisRudder * rudderMaxAngle);
			
			moveControlSurface(elevatorsLeft, elevatorsLeftFirstRotation, elevatorAxis, (axisElevator * surfaceMaxAngle) + (elevatorLeftPlusDeflection * surfaceMaxAngle));
			moveControlSurface(elevatorsRight, elevatorsRightFirstRotation, elevatorAxis, (axisElevator * surfaceMaxAngle) + (elevatorRightPlusDeflection * surfaceMaxAngle));

			// Spoilers open by 0.01 per step and close by 0.02 per step. From 0 they need 100
			// steps to reach 1.
			axisSpoilerLeft = spoilersON ? (axisSpoilerLeft + 0.01f) : (axisSpoilerLeft - 0.02f);
			axisSpoilerRight = spoilersON ? (axisSpoilerRight + 0.01f) : (axisSpoilerRight - 0.02f);
			// On the ground, a roll input of at least 0.2 raises the spoiler on the side the
			// aileron indicates by 0.05 per step. With spoilers off and aileron -0.5, the left
			// axis nets +0.03 per step until it hits the 0.8 cap.
			if(Mathf.Abs(axisAileron) >= 0.2f && planeControl.grounded) {
				axisSpoilerLeft = axisAileron < 0 ? (axisSpoilerLeft + 0.05f) : (axisSpoilerLeft);
				axisSpoilerRight = axisAileron > 0 ? (axisSpoilerRight + 0.05f) : (axisSpoilerRight);
			}
			// Moves the cap by 0.1 per step toward 1 when spoilers are on, or down to 0.8 when
			// off.
			maxSpoilerAmplitude = spoilersON ? (maxSpoilerAmplitude < 1 ?
											(maxSpoilerAmplitude + 0.1f) : 1) : 
												(maxSpoilerAmplitude > 0.8 ?
													(maxSpoilerAmplitude - 0.1f) : 0.8f); 
			// Clamps each spoiler axis into 0..maxSpoilerAmplitude.
			axisSpoilerLeft = axisSpoilerLeft >= maxSpoilerAmplitude ?
								maxSpoilerAmplitude : (axisSpoilerLeft <= 0 ?
									0 : axisSpoilerLeft);
			axisSpoilerRight = axisSpoilerRight >= maxSpoilerAmplitude ?
								maxSpoilerAmplitude : (axisSpoilerRight <= 0 ?
									0 : axisSpoilerRight);

			moveControlSurface(spoilersLeft, spoilersLeftFirstRotation, spoilersAxis, axisSpoilerLeft * spoilerMaxAngle);
			moveControlSurface(spoilersRight, spoilersRightFirstRotation, spoilersAxis, axisSpoilerRight * spoilerMaxAngle);
		}

	}

	void Update () {
		// Each press restarts a 0.1 s delay, so several presses within that window cause one
		// toggle.
		if(Input.GetKeyDown("/")) {
			this.CancelInvoke("setSpoilerOn");
			this.Invoke("setSpoilerOn", 0.1f);
		}
	}

	/// <summary>
	/// External setter that also pushes the state into TGPlaneControl.aerobrakeon.
	/// </summary>
	public void setSpoilerHud(bool status) {
		spoilersON = status;
		planeControl.aerobrakeon = spoilersON;
	}

	/// <summary>
	/// Flips spoilersON and mirrors it into TGPlaneControl.aerobrakeon.
	/// </summary>
	private void setSpoilerOn() {
		if(spoilersON == true) {
			spoilersON = false;
		}
		else if(spoilersON == false) {
			spoilersON = true;
		}
		planeControl.aerobrakeon = spoilersON;
	}

	/// <summary>
	/// Skips null or empty arrays. Otherwise firstRotation must be at least as long as surface.
	/// </summary>
	public void moveControlSurface(GameObject[] surface, Vector3[] firstRotation, Vector3 axis, float deflection) {
		if(surface == null || firstRotation == null) {
			return;
		}
		if(surface.Length == 0 || firstRotation.Length== 0) {
			return;
		}
		for(int i = 0; i < surface.Length; i++) {
			Transform t = surface[i].transform;
			// Resets to the rest pose, then rotates by deflection degrees about axis in local
			// space, so the pose never accumulates.
			t.localEulerAngles = firstRotation[i];
			t.Rotate(axis, deflection);
		}
	}

	private void initVetor(GameObject[] surface, Vector3[] fisrt) {
		if(surface != null && surface.Length > 0) {
			fisrt = new Vector3[surface.Length];
			for(int i = 0; i < surface.Length; i++) {
				fisrt[i] = surface[i].transform.localEulerAngles;
			}
		}
	}

	/// <summary>
	/// Copies each assigned surface group's current local Euler angles into its rest-angle array.
	/// </summary>
	private void updateFirstRotations() {
		// Ailerons
		if(aileronsLeft != null && aileronsLeft.Length > 0) {
			// The repeat stops only once left ailerons exist; the remaining groups are still
			// captured in this same call.
			this.CancelInvoke("updateFirstRotations");
			aileronsLeftFirstRotation = new Vector3[aileronsLeft.Length];
			for(int i = 0; i < aileronsLeft.Length; i++) {
				aileronsLeftFirstRotation[i] = aileronsLeft[i].transform.localEulerAngles;
			}
		}
		if(aileronsRight != null && aileronsRight.Length > 0) {
			aileronsRightFirstRotation = new Vector3[aileronsRight.Length];
			for(int i = 0; i < aileronsRight.Length; i++) {
				aileronsRightFirstRotation[i] = aileronsRight[i].transform.localEulerAngles;
			}
		}
		if(elevatorsLeft != null && elevatorsLeft.Length > 0) {
			// Elevators
			elevatorsLeftFirstRotation = new Vector3[elevatorsLeft.Length];
			for(int i = 0; i < elevatorsLeft.Length; i++) {
				elevatorsLeftFirstRotation[i] = elevatorsLeft[i].transform.localEulerAngles;
			}
		}
		if(elevatorsRight != null && elevatorsRight.Length > 0) {
			elevatorsRightFirstRotation = new Vector3[elevatorsRight.Length];
			for(int i = 0; i < elevatorsRight.Length; i++) {
				elevatorsRightFirstRotation[i] = elevatorsRight[i].transform.localEulerAngles;
			}
		}
		
		if(rudders != null && rudders.Length > 0) {
			// Rudders
			ruddersFirstRotation = new Vector3[rudders.Length];
			for(int i = 0; i < rudders.Length; i++) {
				ruddersFirstRotation[i] = rudders[i].transform.localEulerAngles;
			}
		}
		
		if(spoilersLeft != null && spoilersLeft.Length > 0) {
			// Spoilers
			spoilersLeftFirstRotation = new Vector3[spoilersLeft.Length];
			for(int i = 0; i < spoilersLeft.Length; i++) {
				spoilersLeftFirstRotation[i] = spoilersLeft[i].transform.localEulerAngles;
			}
		}
		
		if(spoilersRight != null && spoilersRight.Length > 0) {
			spoilersRightFirstRotation = new Vector3[spoilersRight.Length];
			for(int i = 0; i < spoilersRight.Length; i++) {
				spoilersRightFirstRotation[i] = spoilersRight[i].transform.localEulerAngles;
			}
		}
	}

}
