/*
 * Each physics step turns the shared stick values into aileron, elevator and rudder inputs on the
 * scene's AirplaneController, unless the HUD autopilot is on, in which case the autopilot's
 * autoInput is copied instead.
 */
using UnityEngine;

public class JoystickManche : MonoBehaviour
{
	public static float rudderButton = 0f;
	public static bool usingAccelerometer = true;

	private float manualX;
	private float manualY;
	private float manualZ;
	private float max = 1f;
	private float min = 0.01f;
	private Vector3 accel = Vector3.zero;
	public static Vector2 axis = Vector2.zero;
	private AirplaneController airplaneController;
	private TGAutoPilot autoPilot;

	void Start ()
	{
		gameObject.AddComponent<CalibrationManager> ();
	}

	void FixedUpdate ()
	{
		// The first step only finds the controller and its autopilot and returns, so inputs start
		// one physics step later.
		if (airplaneController == null) {
			airplaneController = FindObjectOfType<AirplaneController> ();
			autoPilot = airplaneController.GetComponent<TGAutoPilot> ();
			return;
		}

		if (TGTools.isMobilePlatform ()) {
			controllerManche ();

		} else {
			controllerManche ();
		}

		// Each axis is clamped to ±1, and values smaller than 0.01 in size are zeroed as a dead
		// zone.
		manualX = Mathf.Clamp (manualX, -max, max);
		manualY = Mathf.Clamp (manualY, -max, max);
		manualZ = Mathf.Clamp (manualZ, -max, max);

		manualX = Mathf.Abs (manualX) < min ? 0 : manualX;
		manualY = Mathf.Abs (manualY) < min ? 0 : manualY;
		manualZ = Mathf.Abs (manualZ) < min ? 0 : manualZ;

		if (HUDAutoPilot.autoPilotOn) {
			airplaneController.inputAileron = autoPilot.autoInput.x;
			airplaneController.inputElevator = autoPilot.autoInput.y;
			airplaneController.inputRudder = autoPilot.autoInput.z;
		} else {
			airplaneController.inputAileron = manualX;
			airplaneController.inputElevator = manualY;
			airplaneController.inputRudder = manualZ;
		}
	}

	void controllerAccelerometer ()
	{
		accel = CalibrationManager.FixedAcceleration () * Time.deltaTime * 40f;

		manualX = accel.x * 5f;
		manualY = -accel.y * 5;

		axis.x = manualX;
		axis.y = manualY;
	}

	void controllerManche ()
	{
		float scale = 0.5f;
		// Elevator is scaled by 5, so JoyY 0.1 gives 0.5 and anything past 0.2 hits the clamp;
		// aileron passes through 1:1 and rudder is halved.
		manualX = Joystick3DRight.JoyX * scale * 2;
		manualY = Joystick3DRight.JoyY * scale * 10;
		manualZ = Joystick3DLeft.Joyrudder * scale;
	}

	void controllerSetas ()
	{
		usingAccelerometer = false;
		manualX = Input.GetAxis ("aileron");
		manualY = Input.GetAxis ("elevator");
		manualZ = Input.GetAxis ("rudder");
		axis.x = manualX;
		axis.y = manualY;
	}
}
