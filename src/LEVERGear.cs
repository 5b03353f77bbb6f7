using UnityEngine;

// The cockpit gear lever (objects named BuilderVARIABLES.LEVER_GEAR); the menu preview removes it.
public class LEVERGear : MonoBehaviour {
}
