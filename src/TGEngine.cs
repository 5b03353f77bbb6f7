using UnityEngine;

public class TGEngine : MonoBehaviour
{
	//set Engine Settings

	public float		power;									// power output of this engine

	public float		inertia;								// engine RPM inertia. how fast the engine responds to input movement

	public float		wepOrAbPoweradd;						// extra power added to the engine if both WEP and afterburner is engaged

	public float		fuelConsumRate;							// fuel consumption rate per second when engine is online
	public float		fuelConsumRateAB;						// fuel consumption rate per second when AB is on (probably don't use this for planes)

	public float		startUpTime;							// amount of time taken for the engine to start (currently unused)
	
	[HideInInspector] public float			timer;										// the timer for the start function 
	[HideInInspector] public float			fuelConsumption;							// current fuel consumption
	[HideInInspector] public bool			wepOn;												// is WEP activated?
	
	//internal stuff
	public float rate;
	public bool StartUp;
	public bool on;
	public float thrust;
	public float throttle;

	//engine sound stuff here
	public AudioSource	Stage1;											// engine sound
	public AudioSource	Stage2;
	public AudioSource	Far;

	//This is the target RPM, which will be clamped between 20..100
	[HideInInspector] public float			FanRPM;


	
	//Number used to calculate how much the pitch should increase
	public float		PitchFactor;
}
