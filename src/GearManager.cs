using UnityEngine;

public class GearManager : MonoBehaviour {

	public AudioSource gearSound;
	public int GEAR_STATE;
	private bool changeState ;
	private bool animating ;
	public AirplaneController aircraftController;

	//animation referecen we need for this aircraft (There are better classes for managing the aircraft components 
	//animation like Chassis, Brakes, Hook, Flaps etc with a lot liek 4 animations etc. But since we don't need it like that, I made the most simple)
	private Animation animAircraft ;

	private TGPlaneControl planeControl;
	private bool gearUp = false;

	public string animationName;

	//gear state GUI indicators
	public static int GEAR_DOWN = 1;
	public static int GEAR_UP = 2;
	public static int GEAR_DOWN_TO_UP = 3;
	public static int GEAR_UP_TO_DOWN= 4;

	//The aircraft script that manage the Gear Animation
	private TGWheelsManager wheelsManager;

	//let's prevent having double gear states
	private bool gKeyPressed;

	// Gear animation speed
	public float speed = 0.1f;


	void Start ()
	{
		aircraftController = GetComponent<AirplaneController>();
		animAircraft = gameObject.GetComponentInChildren<Animation>();
		planeControl = gameObject.GetComponent<TGPlaneControl>();
		wheelsManager = gameObject.GetComponent<TGWheelsManager>();
		
		GEAR_STATE = GEAR_DOWN;
		gearUp = false;
	}
	
	public void tryingToSetGear()
	{
		gKeyPressed = true; 
		Invoke("cancelGPressed", 1.0f);		
	}

	private void cancelGPressed()
	{
		gKeyPressed = false;
	}
	
	// Close Gear Now
	public void CloseGearNow()
	{
		//get animator
		animAircraft = gameObject.GetComponentInChildren<Animation>();

		//Play the last animation frame
		animAircraft[animationName].normalizedTime = 1.0f;

		//With powered speed play it.
		animAircraft[animationName].speed  = 100;
		animAircraft.Play(animationName);
	}

	void LateUpdate ()
	{
		if (Input.GetKeyUp ("g") && !planeControl.grounded) {
			tryingToSetGear();
		}

		if (gKeyPressed && !animating || changeState && !animating) {
			if (gearUp) {
				//Gear goes down (Play in reverse)
				animAircraft[animationName].normalizedTime = 1.0f;
				animAircraft[animationName].speed = -speed;
				GEAR_STATE = GEAR_UP_TO_DOWN;
			} else {
				//Gear goes up (start from 0 and play)
				animAircraft[animationName].normalizedTime = 0.0f;
				animAircraft[animationName].speed = speed;
				GEAR_STATE = GEAR_DOWN_TO_UP;
			}

			// gear movement sound
			gearSound.volume = 2f;
			gearSound.Play();
			animating = true;
			gearUp = !gearUp;
			changeState = false;

			//set the redundant gear down state (gearUp is true once the gear has gone up)
			planeControl.GearDwn = !gearUp;

			// Start the gear Animation
			animAircraft.Play(animationName);

			//Wait for animation end to stop animating (Duration / speed modifies the duration time)
			Invoke("Unblock",animAircraft[animationName].length/speed);

		}
		else {
			changeState = false;
		}

	}

	public void Unblock()
	{
		animating = false;
		
		if (GEAR_STATE == GEAR_UP_TO_DOWN) {
			GEAR_STATE = GEAR_DOWN;
			wheelsManager.setGearState(true);
		} else if (GEAR_STATE == GEAR_DOWN_TO_UP) {
			GEAR_STATE = GEAR_UP;
			wheelsManager.setGearState(false);
		}
	}
}
