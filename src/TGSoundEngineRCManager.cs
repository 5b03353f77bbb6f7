/*
 * Plays looping idle and motor sounds and crossfades them by throttle: idle volume is 1 minus
 * throttle and motor volume equals throttle. Both pitches glide toward 0.8 plus half the throttle.
 * Jet clips are loaded for Jato and Fighter and propeller clips otherwise; canPlay false mutes
 * both.
 */
using UnityEngine;

public class TGSoundEngineRCManager : MonoBehaviour {

	private AirplaneController airplane;
	private float pitchHasToBe;

	public bool canPlay = true;

	public AudioSource soundIdle;
	public AudioSource soundMotor;

	void Start () {
		// The first AirplaneController found in the scene drives this sound.
		airplane = FindObjectOfType<AirplaneController>();
		GameObject ambientSound = (GameObject)Resources.Load("AircraftCreator/CommonItens/AmbientSound");

		GameObject ambientSoundInstance = Instantiate(ambientSound);
		ambientSoundInstance.transform.parent = this.transform;

		AircraftInfo aircraftInfo = airplane.GetComponent<AircraftInfo>();
		if(aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Jato || aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Fighter) {
			soundIdle.clip = (AudioClip)Resources.Load("AircraftCreator/Sounds/RC_B747_idle");
			soundMotor.clip = (AudioClip)Resources.Load("AircraftCreator/Sounds/RC_B747_motor");
		} else {
			soundIdle.clip = (AudioClip)Resources.Load("AircraftCreator/Sounds/RC_CESSNA_idle");
			soundMotor.clip = (AudioClip)Resources.Load("AircraftCreator/Sounds/RC_CESSNA_motor");
		}
		soundIdle.Play();
		soundMotor.Play();
	}


	void Update () {
		if(canPlay) {
			float planeThrottle = airplane.throttle;
			pitchHasToBe = 0.8f + (planeThrottle/2);
			// Pitch moves 0.01 per frame toward the target and snaps to it once within 0.03, so
			// the glide speed follows the frame rate; throttle 0.6 gives a target of 1.1.
			soundIdle.pitch = (soundIdle.pitch > pitchHasToBe) ? soundIdle.pitch-0.01f : soundIdle.pitch+0.01f;
			soundIdle.pitch = (Mathf.Abs(pitchHasToBe - soundIdle.pitch) <= 0.03f) ? pitchHasToBe : soundIdle.pitch;
			soundIdle.volume = 1-planeThrottle;
			soundMotor.pitch = (soundMotor.pitch > pitchHasToBe) ? soundMotor.pitch-0.01f : soundMotor.pitch+0.01f;
			soundMotor.pitch = (Mathf.Abs(pitchHasToBe - soundMotor.pitch) <= 0.03f) ? pitchHasToBe : soundMotor.pitch;
			soundMotor.volume = planeThrottle;
		} else {
			soundIdle.volume = 0;
			soundMotor.volume = 0;
		}
		
	}
}
