using UnityEngine;

// The aircraft's flap settings, shown as the HUD's flap labels (1 stands for flaps up and shows
// as 0), and the WingManager that moves the flaps to the setting the HUD chooses.
public class FlapManager : MonoBehaviour {

	public int[] flaps = { 1, 10, 20, 30 };
	public WingManager controlFlaps;

	void Awake () {
		if (controlFlaps == null) {
			controlFlaps = GetComponent<WingManager>();
		}
	}
}
