/*
 * Owns the ordered camera rigs. Start numbers and initialises each one, then selects index 8, so
 * order needs at least nine entries.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	public static int cameraIndex = 0;

	public GameObject[] order;
	public Camera mainCamera;

	public void Start() {
		for(int i = 0; i < order.Length; i++) {
			AircraftCamera cam = order[i].GetComponent<AircraftCamera>();
			cam.index = i;
			cam.init();
		}
		this.setMainCameraToCameraIndex(8);
	}

	public void setMainCameraToCameraIndex(int index) {
		cameraIndex = index;
		// Any index other than 0 parents the main camera to that rig with a zero local pose. Index
		// 0 unparents it, which puts it at the world origin.
		mainCamera.gameObject.transform.parent = order[index].transform;
		if(index != 0) {
			mainCamera.transform.localPosition = Vector3.zero;
			mainCamera.transform.localEulerAngles = Vector3.zero;
		}
		else {
			mainCamera.transform.parent = null;
			mainCamera.transform.localPosition = Vector3.zero;
			mainCamera.transform.localEulerAngles = Vector3.zero;
		}
		// Every rig is disabled first, so the previous camera's disable runs before the new one's
		// enable.
		for(int i = 0; i < order.Length; i++) {
			AircraftCamera cam = order[i].GetComponent<AircraftCamera>();
			cam.disable();
			cam.gameObject.SetActive(false);
		}
		for(int i = 0; i < order.Length; i++) {
			AircraftCamera cam = order[i].GetComponent<AircraftCamera>();
			if(i == index) {
				cam.gameObject.SetActive(true);
				cam.enable();
			}
		}
	}

}
