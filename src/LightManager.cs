/*
 * Runs a flare that turns to face the game camera every 0.2 s, optionally blinking its child
 * quads. The flare is scaled by aircraft size, and a headlight's Light child is moved out from
 * under it.
 */
using UnityEngine;

public class LightManager : MonoBehaviour {

	public	float	blinkTime;
	MeshRenderer[]	quads;
	public bool isBigFlare;
	public	float			aircraftSize;
	public bool isFarol;

	private Transform cameraTransform;

	void Start () {
		setFlareBig (aircraftSize);

		InvokeRepeating ("lookAt",0.2f,0.2f);

		if (isFarol) {
			Light light = gameObject.GetComponentInChildren <Light > ();
			// Reparenting the Light to this object's parent means it no longer inherits the
			// flare's camera-facing rotation and scale.
			light.gameObject.transform.parent = gameObject.transform.parent;
		}

		if (blinkTime != 0) {
			quads	= gameObject.GetComponentsInChildren<MeshRenderer>();
			// The first blink waits a random time below blinkTime so flares are out of step, then
			// repeats every blinkTime. A blinkTime of 0 disables blinking entirely.
			InvokeRepeating ("blink", Random.Range (0f, blinkTime), blinkTime);
		}
	}

	void blink()
	{
		for (int i = 0; i < quads.Length; i++) {
			quads [i].gameObject.SetActive (true);
		}

		// Each blink lights the quads for 0.1 s before apagar hides them again.
		Invoke ("apagar", 0.1f);
	}
	void apagar()
	{
		for (int i = 0; i < quads.Length; i++) {
			quads [i].gameObject.SetActive (false);
		}
	}

	void lookAt(){
		// The first calls search for the camera and do no rotation until one is found.
		if (cameraTransform == null) {
			GameCamera gc = FindObjectOfType<GameCamera> ();
			if (gc != null) {
				cameraTransform = gc.gameObject.transform;
			}
		} else {
			// The flare looks along the camera's back direction, with the camera's down as its up,
			// so it mirrors the camera's orientation rather than pointing at its position.
			transform.LookAt (transform.position + cameraTransform.rotation * Vector3.back,
				cameraTransform.rotation * -Vector3.up);
		}
	}

	public void setFlareBig(float size){
		aircraftSize = size;
		isBigFlare = (size > 15);
		float bigScale = 2;
		// Sizes above 15 scale the flare by 2, otherwise by 1; for example, a size of 30 gives (2,
		// 2, 2).
		transform.localScale = new Vector3 (isBigFlare? bigScale : 1 ,isBigFlare? bigScale : 1  ,isBigFlare? bigScale : 1   );
	}
}
