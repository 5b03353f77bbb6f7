/*
 * Static flag raised by clicked and lowered by parouClick, readable from any class.
 */
using UnityEngine;

public class HUDClickManager : MonoBehaviour {

    public static bool clickOutsideUI = false;

	public void clicked () {

        clickOutsideUI = true;
	}

    public void parouClick()
    {
        clickOutsideUI = false;
    }
}
