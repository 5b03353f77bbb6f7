/*
 * Second on-screen stick with the same claim, drag and release cycle as Joystick3DLeft, sharing
 * its static inputs. In default modes it drives JoyY vertically and either JoyX or the left
 * stick's Joyrudder horizontally; in mirror modes its vertical axis becomes the throttle, so the
 * two sticks swap roles.
 */
using UnityEngine;

public class Joystick3DRight : MonoBehaviour
{

    Vector3 screenPoint;
	Vector3 offset;

	Camera ortoCam;
	private GameObject childJoytick;
	/// <summary>
	/// Drag outputs in -1..1; JoystickManche turns JoyX into aileron and JoyY into elevator.
	/// </summary>
	public static float JoyX = 0;
    public static float JoyY = 0;
	Vector3 tempVector;
	Vector3 tempMousePosition;

	public static bool Down;

	float top;
	float bottom;
	float left;
	float right;

	Vector3 mousePos;
	Vector2 relativeMousePos;

	int monitoringTouch;

	// Use this for initialization
	void Start ()
	{
		monitoringTouch = -1;
		// Both sticks look up the same named joystick camera and a child named Object002 as the
		// yawing part, so the scene must contain them.
		ortoCam = GameObject.Find ("CameraJoystick").GetComponent<Camera> ();
		childJoytick = transform.Find ("Object002").gameObject;

		top = transform.position.y + GetComponent<BoxCollider> ().bounds.extents.y;
		bottom = transform.position.y - GetComponent<BoxCollider> ().bounds.extents.y;
		left = transform.position.x - GetComponent<BoxCollider> ().bounds.extents.x;
		right = transform.position.x + GetComponent<BoxCollider> ().bounds.extents.x;

		// Starts in the bottom, zero-throttle pose only in modes where this stick controls the
		// throttle.
		if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
		{
			tempVector = new Vector3 (30, 180, 0) ;
			transform.eulerAngles = tempVector;
		}
		
	}
    
     public void ResetJoy()
    {
	    // Same 30° pose as Start, and also zeroes the shared throttle.
	    if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
	    {
		    tempVector = new Vector3 (30, 180, 0) ;
		    transform.eulerAngles = tempVector;
		    Joystick3DLeft.JoyThrottle = 0;
	    }
    }

	// Update is called once per frame
	void Update ()
	{

		// Only a touch whose Began phase lands inside the rectangle is claimed; after that just
		// that fingerId is followed until it ends or is cancelled.
		if (monitoringTouch == -1) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);

				mousePos = ortoCam.ScreenToWorldPoint (touch.position);

				if (mousePos.x >= left && mousePos.x <= right && mousePos.y >= bottom && mousePos.y <= top) {
					if (touch.phase == TouchPhase.Began) {
						monitoringTouch = touch.fingerId;
						TouchPressed ();
						break;
					}
				}
			}
		} else {
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch (i).fingerId == monitoringTouch) {
					if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {
						TouchReleased ();
					} else {
						TouchDragged (Input.GetTouch (i).position);
					}
					break;
				}
			}
		}
	}
    
    

	void TouchPressed ()
	{
		Down = true;
	}

	void TouchReleased ()
	{
		// Setting fingerId back to -1 lets the next Began touch be claimed. Pitch is re-centred
		// only in default modes, where vertical drives JoyY; in mirror modes it stays tilted so
		// the throttle holds.
		monitoringTouch = -1;
		Down = false;
        if (MissionController.controlMode == MissionController.ControlMode.DefaultMode)
        {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;
			tempVector = transform.localEulerAngles;
			tempVector.x = 0;
			transform.localEulerAngles = tempVector;

			JoyX = 0;
			JoyY = 0;
		} else if (MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
	    {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;
			tempVector = transform.localEulerAngles;
			tempVector.x = 0;
			transform.localEulerAngles = tempVector;

			JoyY = 0;
			Joystick3DLeft.Joyrudder = 0;
		}
		else if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault)
        {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;
			Joystick3DLeft.Joyrudder = 0;
		} else if (MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
	    {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;

			JoyX = 0;
		}
	}

	void TouchDragged (Vector2 touchPosition)
	{
		mousePos = ortoCam.ScreenToWorldPoint (touchPosition);

		mousePos.x = Mathf.Clamp (mousePos.x, left, right);
		mousePos.y = Mathf.Clamp (mousePos.y, bottom, top);

		// The clamped point becomes 0..1 per axis; with y = 0.2 the stick pitches (0.2 - 0.5) *
		// -60 = 18°, giving JoyY 0.6 or throttle 0.2 depending on mode.
		relativeMousePos.x = (mousePos.x - left) / (right - left);
		relativeMousePos.y = (mousePos.y - bottom) / (top - bottom);

		tempVector = transform.eulerAngles;
		tempVector.x = (relativeMousePos.y - 0.5f) * -60;
		transform.eulerAngles = tempVector;
		if (MissionController.controlMode == MissionController.ControlMode.DefaultMode || MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
            JoyY = (relativeMousePos.y - 0.5f) * -2;
        else if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
	        Joystick3DLeft.JoyThrottle = (relativeMousePos.y);

		tempVector = childJoytick.transform.localEulerAngles;
		// Horizontal position yaws the child up to ±30°; e.g. x = 0.9 gives a yaw of -24° and an
		// output of 0.8 to JoyX or Joyrudder.
		tempVector.y = (relativeMousePos.x - 0.5f) * -60;
		childJoytick.transform.localEulerAngles = tempVector;

		if (MissionController.controlMode == MissionController.ControlMode.DefaultMode || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
            JoyX = (relativeMousePos.x - 0.5f) * 2;
		else if (MissionController.controlMode == MissionController.ControlMode.DefaultVariation || MissionController.controlMode == MissionController.ControlMode.MirrorDefault)
        {
	        Joystick3DLeft.Joyrudder = (relativeMousePos.x - 0.5f) * 2;
        }
	}
}
