using UnityEngine;

// The cockpit throttle lever (objects named BuilderVARIABLES.LEVER_THROTTLE); the menu preview removes it.
public class LEVERThrottle : MonoBehaviour {
}
