using UnityEngine;

public class WingTrailController : MonoBehaviour 
{
	
	AirplaneController airplaneController;
	TrailRenderer thisTrail;
	private float time=0, time2=0;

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
			time += Time.deltaTime;
		
		if(airplaneController.axisAileron < -0.7f)
			time += Time.deltaTime;
		
		if(airplaneController.axisElevator > 0.7f || airplaneController.axisElevator < -0.7f)
			time2 += Time.deltaTime;
		
		
		if(airplaneController.axisAileron >= -0.7f && airplaneController.axisAileron <= 0.7f) 
			time = 0;
		
		if(airplaneController.inputElevator >= -0.7f && airplaneController.inputElevator <= 0.7f)
			time2 = 0;
		
		if(time > 1f) 
		{
			thisTrail.time = 0.5f;
		}
		else if(thisTrail.time > 0)
		{
			thisTrail.time -= Time.deltaTime/2;
		}
		
		if(time2 > 1f) 
		{
			thisTrail.time = 0.5f;
		}
		else if(thisTrail.time > 0)
		{
			thisTrail.time -= Time.deltaTime/2;
		}
	}
}
