using UnityEngine;

// The cockpit speed brake lever (objects named BuilderVARIABLES.LEVER_SPEED_BREAK); the menu preview removes it.
public class LEVERSpeedBreak : MonoBehaviour {
}
