/*
 * Keeps a flat shadow quad under the player's aircraft. Start hides the quad and lets a camera in
 * the parent render for 0.5 s. killCameraRender then turns off that camera, moves the parent to
 * the scene root at the origin and shows the quad. Each frame after that, Update follows the
 * plane's x, z and heading, placing the quad just above the wheel floor height.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour {

	TGPlaneControl planeControl;
	Transform planeTransform;
	Vector3 desloc;
	TGWheelsManager wheels;
	Camera camera;
	MeshRenderer shadowRenderer;

	// Use this for initialization
	void Start () {

		shadowRenderer = GetComponent<MeshRenderer> ();
		shadowRenderer.enabled = false;
		// Start needs a TGPlaneControl with a TGWheelsManager on the same object, because the
		// lookups below use it directly.
		gameObject.layer = LayerMask.NameToLayer ("Effects");

		planeControl = FindObjectOfType <TGPlaneControl>();
		wheels = planeControl.GetComponent <TGWheelsManager>();

		// pega camera apenas para ela ativar o render da textura, desativa essa camera depois de 0,5f;
		camera = transform.parent.GetComponentInChildren<Camera>();

		planeTransform = planeControl.transform;
		desloc = Vector3.zero;

		Invoke ("killCameraRender", .5f);
	}

	void killCameraRender(){
		camera.enabled = false;
		// After this, the parent sits at the origin with no rotation, which is what lets Update
		// fill local coordinates from the plane's world values.
		transform.parent.parent = null;
		transform.parent.position = Vector3.zero;
		transform.parent.rotation = Quaternion.identity;
		shadowRenderer.enabled = true;
	}

	// Update is called once per frame
	void Update () {

		if (planeControl == null) {
			return;
		}
		desloc = transform.localEulerAngles;
		desloc.x = 90f;
		// x = 90 lays the quad flat, and y follows the plane's heading minus a fixed 2.12 degrees.
		desloc.y = planeTransform.eulerAngles.y - 2.12f ;
		desloc.z = 0;
		transform.localEulerAngles = desloc;

		desloc = transform.localPosition;
		desloc.x = planeTransform.position.x;
		// The quad sits 0.03 above the floor height reported by the wheels.
		desloc.y = wheels.positionFloorY + 0.03f;
		desloc.z = planeTransform.position.z;
		transform.localPosition = desloc;

	}

	public void desactivateShadow(){
		// This only hides the quad; Update keeps moving it.
		GetComponent<MeshRenderer> ().enabled = false;
	}
}
