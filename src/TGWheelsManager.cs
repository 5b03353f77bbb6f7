using System.Linq;
using UnityEngine;

public class TGWheelsManager : MonoBehaviour
{
	public AnimationCurve compressionCurve;							// Suspension compression Ramp
	public TGWheel[] wheels;											// gets script TGWheel, which includes all the wheel settings
	public Transform touchSmoke;									// add smoke at wheels when touching the ground
	public bool grounded;											// tells if aircraft is grounded
	public TGInputsManager inputs;									// get scriipt from TGInputManager.cs
	public TGPlaneControl planeControl;								// 
	public Rigidbody myBody;										// define own rigidbody
	Vector3 desloc;													// assume suspension arm local position (Arm)
	public LayerMask collisionLayers;								// select layer which represents ground layers
	[HideInInspector]
	public TerrainScript terrainScript;

	private bool gearDown = true;									// gear state, set through setGearState
	private bool canMakeSoundAndSmoke;
	
	//provide ground position point (y) for gear override
	[HideInInspector]
	public float positionFloorY;

	void Start ()
	{
		inputs = GetComponent<TGInputsManager>();						// pointer to TGInputManager.cs
		planeControl = GetComponent<TGPlaneControl>();					// pointer to TGPlaneControl.cs
		myBody = GetComponent<Rigidbody>();								// pointer to aircraft Rigidbody
		terrainScript = GameObject.FindObjectOfType<TerrainScript>();

		//touchdown sound
		AudioClip touchTrackSound = (AudioClip)Resources.Load ("AircraftCreator/Sounds/USIM_Touch");
		
		//wheel settings
		
		for (int i = 0; i < wheels.Length; i++) {
			
			TGWheel wheel = wheels[i];										// getting the TGWheel script
			wheel.rpm = wheel.trpm = wheel.deltaRpm = 0;					// set the rpm values to 0
			
			//touchdown sound
			wheel.audioSource = wheel.GetComponent<AudioSource>();
			wheel.audioSource.clip = touchTrackSound;
		}
		InvokeRepeating ("turnSmokeOn", 5, 5);
	}

	void turnSmokeOn(){
		if(!grounded)
		{
		canMakeSoundAndSmoke = true;
		CancelInvoke("turnSmokeOn");
		}
	}

	public void setGearState(bool down)
	{
		gearDown = down;

		for (int i = 0; i < wheels.Length; i++) {
			wheels [i].gameObject.SetActive (gearDown);
		}
	}
	
	void FixedUpdate ()
	{
		//realistic? the wheels should act at a higher altitude?
		if (planeControl.altimeterAltitude > 10)
			return;

		if (!gearDown)
			return;
		
		//wheel settings, for each wheel compute it's parameters
		for (int i = 0; i < wheels.Length; i++) {
			
			TGWheel wheel = wheels[i];												//get wheel settings and read for each wheel loaded in each one
			Vector3 tireWorldVel = wheel.suspensionAnchor.TransformDirection(Vector3.down);		// compute direction relative to the wheel up direction
			wheel.trpm = planeControl.Speed / (3.14f * (wheel.radius * 2)); 		// assume that the correct wheel RPM should be trpm
			
			//start collision process
			if(Physics.Raycast(wheel.suspensionAnchor.position, tireWorldVel, out wheel.hit, wheel.radius + wheel.suspensionRun, collisionLayers))
			{
				grounded = true;
				if (wheel.playAudio && canMakeSoundAndSmoke) {
					wheel.audioSource.Play();
					wheel.playAudio = false;
				}
				positionFloorY = wheel.hit.point.y;
				wheel.onGround = true;													// collided, then it's really on the ground
				wheel.pointVelocity = myBody.GetPointVelocity(wheel.hit.point);			// gets the velocity
				wheel.pvX = wheel.pointVelocity.x;
				wheel.pvZ = wheel.pointVelocity.z;

				float sideVel = wheel.suspensionArm.InverseTransformDirection(wheel.pointVelocity).x;	// speed on side-axis relative to the car
				float fwdVel = wheel.suspensionArm.InverseTransformDirection(wheel.pointVelocity).z;	// speed on forward-axis relative to the car
				wheel.sideSlip = Mathf.Atan2(sideVel ,0.5f + fwdVel)*Mathf.Rad2Deg;		// converting speed in angles
				//end compute parameters
				
				wheel.compression = Mathf.InverseLerp(1, 0, wheel.hit.distance / (wheel.suspensionRun + wheel.radius));
				
				/* ------------------------ STARTING FORCES -----------------------------------*/
				//apply upwards force from suspension which is suspension pressure shown on gauge
				float compressionForce = compressionCurve.Evaluate(wheel.compression);
				Vector3 wheelWorldVec = Vector3.up * (compressionForce * wheel.suspensionForce);
				
				//apply force from damper
				Vector3 suspensionDampForce = myBody.GetPointVelocity(wheel.suspensionAnchor.position);
				suspensionDampForce.z = suspensionDampForce.x = 0;				//turnned zero because we only need the speed on Y-axis
				Vector3 touchdownDamp = suspensionDampForce * -wheel.damp;
				
				//calculate tire lateral grip
				float tireLatGrip = wheel.frictionCurve.Evaluate(wheel.sideSlip*Mathf.Clamp01(0.5f+fwdVel));
				float tireLongGrip = wheel.tireGrip * tireLatGrip;
				
				//apply forces at position
				myBody.AddForceAtPosition((wheelWorldVec*10) + (touchdownDamp*10), wheel.hit.point);
				
				wheel.wheelInertia = wheel.wheelMass * (wheel.radius * wheel.radius) / 2;		//assuming that we have a disk style wheel
				
				//calculate rpm with car speed
				wheel.rpm = fwdVel / (3.14f * (wheel.radius * 2)) * 60 ;
				
				// manage brakes
				float brakeTorqueNormalized = Mathf.Clamp01(fwdVel);							//added [ Mathf.Clamp01 ] to prevent brakes from reverting aircraft speed
				float torqueCurve = wheel.brakeForce * brakeTorqueNormalized * inputs.wheelBrake * Mathf.Clamp01(fwdVel*10);
				
				if (inputs.player){
					myBody.AddForceAtPosition(wheel.suspensionAnchor.TransformDirection(new Vector3(-tireLongGrip,0,-torqueCurve*10)),wheel.hit.point);
				}
				
				//put wheel at begining or move the wheel down
				if (fwdVel < 0){
					desloc = wheel.suspensionArm.localPosition;
					desloc.y = -wheel.hit.distance - wheel.suspensionRun - wheel.radius;
				}
				
				wheel.trpm = wheel.rpm;
				/* ------------------------ ENDING FORCES-------------------------------------*/
				
			}else{//put wheel back home
				wheel.onGround = false;
				wheel.playAudio = true;
				wheel.rpm = Mathf.Lerp(wheel.rpm, 0, Time.deltaTime / 4);
				desloc = wheel.suspensionArm.localPosition;
				desloc.y = wheel.radius;
				if(!wheels[0].onGround && !wheels[1].onGround){
					grounded = false;
				}
				
			}//end of collision process
			
			
			planeControl.grounded = grounded;	//pass variable to PlaneControl
		}
	}
}
