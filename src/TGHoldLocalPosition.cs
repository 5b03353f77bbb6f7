/*
 * Holds local x and z at their Start values every frame, letting only local y change.
 */
using UnityEngine;

public class TGHoldLocalPosition : MonoBehaviour {

	public Vector3 initPos;
	private Vector3 desloc;

	void Start () {
		initPos = transform.localPosition;
	}
	
	void Update () {
		desloc = transform.localPosition;
		desloc.x = initPos.x;
		desloc.z = initPos.z;
		transform.localPosition = desloc;
	}
}
