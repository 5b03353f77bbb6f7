/*
 * Holds a static flag that UI events set through clicked; Update logs its value every frame.
 */
using UnityEngine;

public class HUDClickArea : MonoBehaviour {

    public static bool clickOnGui = false;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(clickOnGui);
    }

    public void clicked(bool status)
    {
        clickOnGui = status;
    }
}
