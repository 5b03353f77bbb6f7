using UnityEngine;

// The cockpit flap lever (objects named BuilderVARIABLES.LEVER_FLAP); the menu preview removes it.
public class LEVERFlap : MonoBehaviour {
}
