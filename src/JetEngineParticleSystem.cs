/*
 * Drives a jet engine's flame and smoke particle emission from a throttle value. Start finds the
 * scene's AircraftInfo and keeps only the effects that fit the aircraft type: fighters lose the
 * smoke, and other types lose both fire systems. updateJetEngine then scales each remaining
 * system's emission by its own maximum.
 */
using UnityEngine;

public class JetEngineParticleSystem : MonoBehaviour
{
	public ParticleSystem FireBurst;
	public ParticleSystem FireCircle;
	public ParticleSystem Smoke;
	public float MaxBurstEmission = 50;
	public float MaxCircleEmission = 10;
	public float MaxSmokeEmission = 15;
	private AircraftInfo aircraftInfo;

	// Use this for initialization
	void Start ()
	{
		aircraftInfo = GameObject.FindObjectOfType<AircraftInfo> ();

		// Without an AircraftInfo no effect is removed, so updateJetEngine drives all three
		// systems.
		if (aircraftInfo == null) {
			return;
		}
		
		if (aircraftInfo.aircraftType == AircraftBuilder.AircraftPadrao.Fighter) {
			//fogo do tipo fighter
			if (this.Smoke != null) {
				Destroy (this.Smoke.gameObject);
			}
			
		} else {

			//fogo do tipo turbo
			if (this.FireBurst != null) {
				Destroy (FireBurst.gameObject);	
			}
			if (this.FireCircle != null) {
				Destroy (FireCircle.gameObject);
			}
		}


	}

	public void updateJetEngine (float power, bool isOn)
	{
		// For example, a power of 0.5 gives rates of 25 burst, 5 circle and 7.5 smoke with the
		// default maximums.
		float burstValue = (power * MaxBurstEmission);
		float circleValue = (power * MaxCircleEmission);
		float smokeValue = (power * MaxSmokeEmission);

		burstValue = isOn ? burstValue : 0f;
		circleValue = isOn ? circleValue : 0f;
		smokeValue = isOn ? smokeValue : 0f;

		if (this.FireBurst != null) {
			FireBurst.SetEmissionRate (burstValue);
		}
		
		if (this.FireCircle != null) {
			FireCircle.SetEmissionRate (circleValue);
		}
		
		if (this.Smoke != null) {
			// Smoke rates below 1.5 become zero; for example, a power of 0.09 gives 1.35, so no
			// smoke is emitted.
			Smoke.SetEmissionRate (smokeValue < 1.5f ? 0 : smokeValue);
		}
	}
}
