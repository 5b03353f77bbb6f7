using UnityEngine;

// The HUD's rewind (reset) button. isClicked is true from a tap on it until the reset has set up
// the new aircraft (ResetAirplane calls Start again), so the Space key cannot reset it twice.
public class RewindButton : MonoBehaviour {

	[HideInInspector]
	public bool isClicked;

	public void Start () {
		isClicked = false;
	}

	public void OnClick () {
		isClicked = true;
	}
}
