using UnityEngine;
using UnityEngine.UI;

public class ConfigControlMobile : ConfigControl {

    // Use this for initialization
    void Start () {
        EnableJoystickImage();
    }
}
