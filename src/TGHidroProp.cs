/*
 * Spins the object about its local z axis at a rate taken from the parent TGSimpleEngine's rpm,
 * and records the engine's output force scaled by efficiencyFactor on each physics step.
 */
using UnityEngine;

public class TGHidroProp : MonoBehaviour {

	public float mass;
	public float radius;
	public float efficiencyFactor;
	public float outputForce;
	public float shaftLength;
	public TGSimpleEngine connectedEngine;
	public Rigidbody targetRigidbody;
	public float inertiaMoment;
	public float angularAccel;
	public float deltaRotation;

	void Start () {
		connectedEngine = transform.parent.GetComponent<TGSimpleEngine>();
	}
	
	void FixedUpdate () {
		Debug.Log("OI BARCO");
		inertiaMoment = mass * (radius * radius);
		// An rpm of 955 gives about 100, which Rotate applies as degrees per second.
		deltaRotation = connectedEngine.rpm / 9.549f;
		outputForce = connectedEngine.outputForce * efficiencyFactor;
		transform.Rotate(Vector3.forward, deltaRotation * Time.deltaTime); 
	}
}
