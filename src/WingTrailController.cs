/*
 * Shows the wing trail when aileron or elevator input stays beyond ±0.7 for over a second, by
 * setting the trail time to 0.5 s. Otherwise the trail time decays.
 */
using UnityEngine;

public class WingTrailController : MonoBehaviour 
{
	
	AirplaneController airplaneController;
	TrailRenderer thisTrail;
	private float aileronTime=0, elevatorTime=0;

	void Start () 
	{
		airplaneController = FindObjectOfType<AirplaneController>();
		thisTrail=GetComponent<TrailRenderer>();
	}

	void Update () 
	{
		if(airplaneController == null)
			return;
		
		if(airplaneController.axisAileron > 0.7f)
			aileronTime += Time.deltaTime;
		
		if(airplaneController.axisAileron < -0.7f)
			aileronTime += Time.deltaTime;
		
		if(airplaneController.axisElevator > 0.7f || airplaneController.axisElevator < -0.7f)
			elevatorTime += Time.deltaTime;
		
		
		if(airplaneController.axisAileron >= -0.7f && airplaneController.axisAileron <= 0.7f) 
			aileronTime = 0;
		
		if(airplaneController.inputElevator >= -0.7f && airplaneController.inputElevator <= 0.7f)
			elevatorTime = 0;
		
		if(aileronTime > 1f) 
		{
			thisTrail.time = 0.5f;
		}
		else if(thisTrail.time > 0)
		{
			// When neither timer passes 1 s, both decay branches run and remove a full deltaTime
			// per frame, so 0.5 s fades to 0 in about half a second.
			thisTrail.time -= Time.deltaTime/2;
		}
		
		if(elevatorTime > 1f) 
		{
			thisTrail.time = 0.5f;
		}
		else if(thisTrail.time > 0)
		{
			thisTrail.time -= Time.deltaTime/2;
		}
	}
}
