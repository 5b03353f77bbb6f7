using UnityEngine;

public class TGEnginesManager : MonoBehaviour
{
	public TGEngine[]		engines;

	AudioSource[]			audioState1;
	AudioSource[]			audioState2;
	AudioSource[]			audioFar;

	public GameObject cameras;									// Pointer to main camera for Listener Handling
	Transform cameraPosition;									// Pointer to main camera for Listener Handling
	[HideInInspector]
	public Transform		Pointer;
	
	//This points the engine sound relative to the listener
	[HideInInspector] public float			ListenerAngle;

	[HideInInspector]
	public AirplaneController airplaneController;

	public float			volumeDuringStart;
	[HideInInspector] public float			volumeDivisorMinimo = 1f;
	public float			volumeDivisorMotorLigado = 1f;
	
	private float			minimumVolume;
	private bool			canUpdateVolume;
	
	//Fan Noise from Jet Exhaust
	public float			fan;
	public bool				isAicraftDestroyed;

	void Start ()
	{
		Pointer = transform.Find ("pointer");

		airplaneController = GetComponent<AirplaneController> ();

		//get all sound sources on the engines and put them on array
		audioState1 = new AudioSource[engines.Length];
		audioState2 = new AudioSource[engines.Length];
		audioFar = new AudioSource[engines.Length];

		for (int index = 0; index < engines.Length; index++) {
			TGEngine engine = engines [index];

			engine.Stage1 = engine.transform.Find ("SOUND_stage1").GetComponent<AudioSource> ();
			engine.Stage2 = engine.transform.Find ("SOUND_stage2").GetComponent<AudioSource> ();
			engine.Far = engine.transform.Find ("SOUND_far").GetComponent<AudioSource> ();

			audioState1 [index] = engine.Stage1.GetComponent<AudioSource> ();
			audioState2 [index] = engine.Stage2.GetComponent<AudioSource> ();
			audioFar [index] = engine.Far.GetComponent<AudioSource>();
		}
		GameCamera gameCamera = FindObjectOfType<GameCamera>();
		Camera cameraCockpit = gameCamera.GetComponent<Camera>();
		cameraPosition = cameraCockpit.transform;
		
		//start engines
		turnEngineOn ();
	}
	
	//Physics & Sound
	void FixedUpdate ()
	{
		//if the player destroys the plane, an algorithm to minimize the volume sound
		if (isAicraftDestroyed) {
			for (int index = 0; index < engines.Length; index++) {
				audioState1[index].volume = 0.05f;
				audioState2[index].volume = audioState1[index].volume;
				audioFar[index].volume = 0f;
			}
		} else { //if not destroyed
			if (canUpdateVolume) { //updates engine state (pitch, sound & physics) 		
				Pointer.LookAt (cameraPosition);
				
				for (int index = 0; index < engines.Length; index++){
					
					float tgtThrust = 0f;
					TGEngine engine = engines[index];
					engine.throttle = airplaneController.throttle;
					
					if (engine.on){
					
					if (engine.wepOn){
						tgtThrust = Mathf.Lerp(tgtThrust, engine.power + engine.wepOrAbPoweradd, Time.deltaTime * 100);
					} else {
						tgtThrust = Mathf.Lerp(tgtThrust, engine.power, Time.deltaTime * 100);
					}
					
					engine.rate = Mathf.Lerp(engine.rate, engine.throttle * 100, Time.deltaTime * engine.inertia);
					
					engine.thrust = tgtThrust * (engine.rate / 100) * 9.8f;
					
					engine.fuelConsumption = (engine.fuelConsumRate + engine.fuelConsumRateAB) * (engine.rate / 100);
					
					//accelerates the object
					GetComponent<Rigidbody>().AddForceAtPosition(engine.transform.TransformDirection(new Vector3(0f,0f,engine.thrust)),engine.transform.position);

				}else{
						engine.rate = Mathf.Lerp(engine.rate, 0f, Time.deltaTime * engine.inertia);
					}

					fan = 10 + engine.rate;
					engine.FanRPM = fan;
					
				ListenerAngle = Pointer.localEulerAngles.y;
					
					if(engine.on){

						if(!audioFar[index].isPlaying){ //Ok, we need to invert the logic here. The only reason for createing a "Stop" behavior
							audioFar[index].Play();	   //is that the pitch is always changed in real Time. Ideally the pitch and volume changes
						}																															 //should be called and played before calling the Play function. 
						
							if (!audioState1 [index].isPlaying) {			
								audioState1 [index].Play ();
							}

							if (!audioState2 [index].isPlaying) {
								audioState2 [index].Play ();
							}
						
						float RPM = engine.rate / 100f;
						ListenerAngle = GameCamera.isCameraCockpit || GameCamera.isCameraPassanger ? 90 : ListenerAngle;
						float volCockpitAdjust = GameCamera.isCameraCockpit || GameCamera.isCameraPassanger ? -0.2f : 0;
		
						//far sound
						float listenerNormalized = (ListenerAngle >= 180f ? ListenerAngle - 360 : ListenerAngle) / 90f;
						float pitchSurge = Mathf.Abs(listenerNormalized);
  						float farVolume = (1f - pitchSurge);
						farVolume *= RPM;
						farVolume = farVolume < 0 ? 0 : farVolume;

						audioFar[index].volume = farVolume;
						audioFar [index].panStereo = listenerNormalized;
						
						//stage1 (engine) & 2 (exaust) Sound Play
						float stagedBehindAngle = (ListenerAngle - 180f) / 90f;
						float stagedBehindVolume = (1f - Mathf.Abs(stagedBehindAngle));
						float volume = stagedBehindVolume * RPM;

						float setEngineMinimum = pitchSurge < 1 ? 0.1f + (stagedBehindVolume/20) : 0.1f;

						volume = volume < setEngineMinimum ? setEngineMinimum : volume;

						audioState1[index].volume = volume;

						audioState2[index].volume = volume / 2.5f;

						float activePitch = 1-engine.PitchFactor + volCockpitAdjust;
						
						//simulate engine wine sound (basically emits w00t w00t)
						audioState1 [index].pitch = activePitch + (engine.PitchFactor * RPM);
						audioState2 [index].pitch = activePitch + (engine.PitchFactor * RPM);
					}
				}

				//correct the volume when engine is on
				for (int count = 0; count < engines.Length; count++) {
					audioState1[count].volume = audioState1[count].volume * volumeDivisorMotorLigado;
					audioState2[count].volume = audioState2[count].volume * volumeDivisorMotorLigado;
					audioFar[count].volume = audioFar[count].volume * volumeDivisorMotorLigado;
				}

			} else { //when engine is off
				
				for (int count = 0; count < engines.Length; count++) {
					audioState1 [count].volume = minimumVolume * volumeDivisorMinimo; //base volume of engine sound
					audioState2 [count].volume = 0 * volumeDivisorMinimo;
					audioFar [count].volume = 0 * volumeDivisorMinimo;
				}
			}

			//Sound Volume! currently turns the starter sound, like "Wum Wum Wum" to louder and louder
			if (volumeDuringStart != 0 && canUpdateVolume) {
				for (int count = 0; count < engines.Length; count++) {
					audioState1[count].volume = audioState1[count].volume + volumeDuringStart;
				}

				volumeDuringStart = volumeDuringStart < 0.05f ? 0 : volumeDuringStart - 0.05f;
			}

			//Sound divisor
			for (int count = 0; count < engines.Length; count++) {
				audioState1 [count].volume = audioState1[count].volume / 20f;
				audioState2 [count].volume = audioState2[count].volume / 20f;
				audioFar [count].volume = audioFar[count].volume / 20f;
			}
		}
	}

	//Engine Switch
	public void turnEngineOn () //turn the engine physics ON
	{
		canUpdateVolume = true;

		//set ON to TRUE
		foreach (TGEngine engine in engines){
			engine.on = true;
		}
	}

	public void turnStarterOn () //ramp up the starter sound
	{
		starting ();
	}
	
	public void turnEngineOff ()	//turn eng off and set some stuff to 0
	{	
		foreach (TGEngine engine in engines){
			engine.timer = 0;
			engine.StartUp = false;
			canUpdateVolume = false;
			engine.on = false;

			shuttingDown ();
		}
	}

	private void starting ()
	{
		float intensityChange = 0.001f;
		float maximum = 0.02f;


		minimumVolume = minimumVolume < maximum ? minimumVolume + intensityChange : maximum;
		
		if (minimumVolume != maximum) {
			Invoke ("starting", 0.05f);
		}
	}

	private void shuttingDown ()
	{
		for (int count = 0; count < engines.Length; count++) {
			
			float intensityChange = 0.001f;

			audioState1[count].volume = audioState1[count].volume > 0f ? audioState1[count].volume - intensityChange : 0f;
			audioState2[count].volume = audioState2[count].volume > 0f ? audioState2[count].volume - intensityChange : 0f;
			audioFar[count].volume = audioFar[count].volume > 0f ? audioFar[count].volume - intensityChange : 0f;
		}
		minimumVolume = 0;
		if (audioState1 [0].volume != 0f) {
			Invoke ("shuttingDown", 0.05f);
		}
	}
}
