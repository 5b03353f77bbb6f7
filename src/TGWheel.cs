using UnityEngine;

public class TGWheel : MonoBehaviour
{
	public AnimationCurve frictionCurve;							// friction curve
	public AnimationCurve tractionCurve;							// traction curve
	public float tireGrip;											// friction value for ramp
	public Transform suspensionAnchor;							
	public Transform suspensionArm;								// wheel position
	public float radius;											// radius of wheel
	public float suspensionRun;										// suspension wheel lenght
	public float damp;												// damper
	public float suspensionForce;									// suspension force
	public float brakeForce;										// how much force for brake
	public float wheelMass;											// wheel mass
	public float deltaRpm;											// wheel rpm speed
	public float wheelInertia;										// wheel inertia
	
	//stats readings
	public RaycastHit hit;											// collission?
	public Vector3 pointVelocity;									// velocity
	public float pvX;
	public float pvZ;												// velocity in X and Z
	public float sideSlip;											// side slipping
	public bool onGround;											// on ground?
	public float rpm;												// rpm speed
	public float trpm;												// rpm speed
	public float rpmDiff;											// rpm speed difference
	public float compression;										// suspension compression value
	//wheel sound audio
	public AudioSource audioSource;									// audio source
	public bool playAudio;											// start AudioSource
}
