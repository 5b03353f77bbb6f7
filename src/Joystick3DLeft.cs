/*
 * Turns one on-screen 3D stick into flight inputs by tracking a single finger inside the object's
 * box collider, tilting the stick model to follow it, and writing values into static fields that
 * Joystick3DRight and JoystickManche also read and write. Which axis drives throttle, rudder, or
 * the right stick's JoyX/JoyY depends on MissionController.controlMode, mirroring the mapping in
 * Joystick3DRight. A finger is claimed when it begins inside the stick, then each frame it is
 * either dragged or released. Update also handles keyboard shortcuts for reset, throttle steps and
 * rudder.
 */
using UnityEngine;

public class Joystick3DLeft : MonoBehaviour
{

	Vector3 screenPoint;
	Vector3 offset;

	Camera ortoCam;

	private GameObject childJoytick;
	Vector3 tempVector;
    
    /// <summary>
    /// Shared by both sticks: a drag gives Joyrudder in -1..1 and JoyThrottle in 0..1, while keys
    /// can set other values.
    /// </summary>
    public static float Joyrudder = 0;
    public static float JoyThrottle = 0;
	public static bool Down;

	float top;
	float bottom;
	float left;
	float right;

	Vector3 mousePos;
	Vector2 relativeMousePos;

	/// <summary>
	/// fingerId of the finger this stick follows, or -1 when none is claimed.
	/// </summary>
	int monitoringTouch;

    public void ResetJoy()
    {
	    // Only in modes where this stick is the throttle: a 30° pitch is the pose TouchDragged
	    // gives at the bottom edge ((0 - 0.5) * -60 = 30), so it matches the zero throttle set
	    // here.
	    if (MissionController.controlMode == MissionController.ControlMode.DefaultMode || MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
	    {
		    tempVector = new Vector3 (30, 180, 0) ;
		    transform.eulerAngles = tempVector;
		    JoyThrottle = 0;
	    }
    }

	// Use this for initialization
	void Start ()
	{
		monitoringTouch = -1;
		relativeMousePos = Vector2.zero;
		ortoCam = GameObject.Find ("CameraJoystick").GetComponent<Camera> ();
		childJoytick = transform.Find ("Object002").gameObject;

		// The hit rectangle is taken once from the collider's world bounds and is later compared
		// with touch points converted through the joystick camera.
		top = transform.position.y + GetComponent<BoxCollider> ().bounds.extents.y;
		bottom = transform.position.y - GetComponent<BoxCollider> ().bounds.extents.y;
		left = transform.position.x - GetComponent<BoxCollider> ().bounds.extents.x;
		right = transform.position.x + GetComponent<BoxCollider> ().bounds.extents.x;

		if (MissionController.controlMode == MissionController.ControlMode.DefaultMode || MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
		{
			tempVector = new Vector3 (30, 180, 0) ;
			transform.eulerAngles = tempVector;
		}

    }


    // Update is called once per frame
    void Update()
    {
	    // Space resets the airplane only while the rewind button is not clicked.
	    if(Input.GetKeyDown(KeyCode.Space))
	    {
		    ResetAirplane resetairplane = FindObjectOfType<ResetAirplane>();
		    RewindButton rewind = FindObjectOfType<RewindButton>();
		    if(rewind.isClicked == false)
		    {
				resetairplane.Reset(true);
		    }
	    }
	    
        // Number keys set throttle in tenths from 0 (key 1) to 0.8 (key 9), and key 0 gives full
        // throttle; they change only the value, not the stick's pose.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            Joystick3DLeft.JoyThrottle = 0;
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            Joystick3DLeft.JoyThrottle = 0.10f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            Joystick3DLeft.JoyThrottle = 0.20f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            Joystick3DLeft.JoyThrottle = 0.30f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha5))
        {
            Joystick3DLeft.JoyThrottle = 0.40f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha6))
        {
            Joystick3DLeft.JoyThrottle = 0.50f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha7))
        {
            Joystick3DLeft.JoyThrottle = 0.60f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha8))
        {
            Joystick3DLeft.JoyThrottle = 0.70f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha9))
        {
            Joystick3DLeft.JoyThrottle = 0.80f;
        }
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            Joystick3DLeft.JoyThrottle = 1f;
        }

        // F and G set the rudder to ±10, beyond the ±1 a drag produces; JoystickManche halves it
        // to 5 and then clamps it to 1.
        if (Input.GetKeyDown(KeyCode.F))
        {
        	Joyrudder = -10;
        }

         if (Input.GetKeyDown(KeyCode.G))
        {
        	Joyrudder = 10;
        }

		// With no finger claimed, only a touch whose Began phase lands inside the rectangle is
		// taken, so a finger sliding in from outside is ignored.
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
			// Once claimed, only that finger is looked at; if it is absent from this frame's
			// touches nothing changes.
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
		// Releasing re-centres the horizontal axis and its value, plus in mirror modes the
		// vertical tilt and JoyY; in default modes the pitch stays where it was, so the throttle
		// holds.
		monitoringTouch = -1;
		Down = false;
        if (MissionController.controlMode == MissionController.ControlMode.DefaultMode)
        {
            tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;
			
			Joyrudder = 0;
		} else if (MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
	    {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;

			Joystick3DRight.JoyX = 0;
		}
        else if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault)
        {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;
			tempVector = transform.localEulerAngles;
			tempVector.x = 0;
			transform.localEulerAngles = tempVector;
			Joystick3DRight.JoyY = 0;
			Joystick3DRight.JoyX = 0;
		} else if (MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
	    {
			tempVector = childJoytick.transform.localEulerAngles;
			tempVector.y = 0;
			childJoytick.transform.localEulerAngles = tempVector;
			tempVector = transform.localEulerAngles;
			tempVector.x = 0;
			transform.localEulerAngles = tempVector;
			Joyrudder = 0;
			Joystick3DRight.JoyY = 0;
		}
	}

	void TouchDragged (Vector2 touchPosition)
	{
		mousePos = ortoCam.ScreenToWorldPoint (touchPosition);

		mousePos.x = Mathf.Clamp (mousePos.x, left, right);
		mousePos.y = Mathf.Clamp (mousePos.y, bottom, top);

		// Maps the clamped point to 0..1 on each axis; e.g. a touch three quarters up gives y =
		// 0.75, a pitch of (0.75 - 0.5) * -60 = -15°, and throttle 0.75 or JoyY -0.5 depending on
		// mode.
		relativeMousePos.x = (mousePos.x - left) / (right - left);
		relativeMousePos.y = (mousePos.y - bottom) / (top - bottom);

		tempVector = transform.eulerAngles;
		tempVector.x = (relativeMousePos.y - 0.5f) * -60;
		transform.eulerAngles = tempVector;
		if (MissionController.controlMode == MissionController.ControlMode.DefaultMode || MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
            JoyThrottle = relativeMousePos.y;
        else if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
	    {
		    Joystick3DRight.JoyY = (relativeMousePos.y - 0.5f) * -2;
	    }
		
		
		tempVector = childJoytick.transform.localEulerAngles;
		// Horizontal position yaws the child model up to ±30° and gives -1 at the left edge and +1
		// at the right.
		tempVector.y = (relativeMousePos.x - 0.5f) * -60;
		childJoytick.transform.localEulerAngles = tempVector;

		if (MissionController.controlMode == MissionController.ControlMode.DefaultMode || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
			Joyrudder = (relativeMousePos.x - 0.5f) * 2;
		else if (MissionController.controlMode == MissionController.ControlMode.DefaultVariation || MissionController.controlMode == MissionController.ControlMode.MirrorDefault)
		{
			Joystick3DRight.JoyX = (relativeMousePos.x - 0.5f) * 2;
		}
	}


	public void JogarComJoystick ()
	{
	}
}
