/*
 * Each fixed step copies the GameCamera's field of view, and its near plane when copyNear is set,
 * onto this Camera.
 */
using UnityEngine;

public class CameraCopyFromParent : MonoBehaviour {

	private Camera camParent;
	private Camera myCam;
	public bool copyNear;
	
	public float percent = 1;
	
	void Start () {
		myCam = this.GetComponent<Camera>();
		camParent = FindObjectOfType<GameCamera>().gameCamera;
	}
	
	void FixedUpdate () {
		myCam.fieldOfView = camParent.fieldOfView;
		if(copyNear)
		{
			myCam.nearClipPlane = camParent.nearClipPlane;
		}
	}
}
