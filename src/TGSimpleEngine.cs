/*
 * A shaft engine: each physics step a starter on the same object may add torque, the added torque
 * speeds the shaft up against friction that grows with rpm (inertia sets how fast it follows), and
 * the output force grows with rpm. With torque T the rpm settles at T / friction.
 */
using UnityEngine;

public class TGSimpleEngine : MonoBehaviour {

	public float rpm;
	public float addedTorque;
	public float outputForce;
	public float inertia = 1;
	public float friction = 0.5f;
	public float forcePerRpm = 0.1f;
	public float maxRpm = 3000;

	private TGEngineStarter starter;

	void Start () {
		starter = GetComponent<TGEngineStarter>();
	}

	void FixedUpdate () {
		if (starter != null) {
			starter.startEngine(this);
		}
		rpm += (addedTorque - friction * rpm) / inertia * Time.deltaTime;
		rpm = Mathf.Clamp(rpm, 0, maxRpm);
		outputForce = rpm * forcePerRpm;
	}
}
