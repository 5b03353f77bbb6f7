/*
 * Shows this shadow mesh on the Aircraft layer only after 0.1 seconds, and at that moment turns
 * off a camera found under its parent.
 */
using UnityEngine;

public class MenuShadow : MonoBehaviour
{
	Camera camera;
	MeshRenderer shadowRenderer;

	void Start ()
	{
		shadowRenderer = GetComponent<MeshRenderer>();
		shadowRenderer.enabled = false;
		gameObject.layer = LayerMask.NameToLayer("Aircraft");
		camera = transform.parent.GetComponentInChildren<Camera>();

		Invoke("killCameraRender", 0.1f);
	}

	void killCameraRender(){
		camera.enabled = false;
		shadowRenderer.enabled = true;
	}
}
