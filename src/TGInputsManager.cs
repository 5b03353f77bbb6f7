/*
 * Reads pilot input each frame, but only while both occupied and player are true; otherwise every
 * field keeps its last value. Keys toggle autoTrim and engineOn, and slats and swept ease toward
 * their axis values.
 */
using UnityEngine;

public class TGInputsManager : MonoBehaviour
{
	public bool occupied;
	public bool player;

	public float shipRudder;
	public float slats;
	public float swept;
	public float steering;
	public float trim;
	public float trimauto;
	public float wheelBrake;
	public bool autoTrim;

	public AnimationCurve trimCurve;

	public TGPlaneControl planeControl;

	public AirplaneController airplaneController;

	public bool engineOn;

	void Start ()
	{
		planeControl = GetComponent<TGPlaneControl> ();

		airplaneController = GetComponent<AirplaneController> ();
	}

	void Update ()
	{
		if (occupied && player){
			// The else-if makes one press flip the flag only once, because the second test is
			// skipped whenever the first branch runs.
			if(Input.GetKeyDown("a") && autoTrim){
				autoTrim = false;
			}else if (Input.GetKeyDown("a") && !autoTrim){
				autoTrim = true;
			}
			
			if (autoTrim){
				trimauto = trimCurve.Evaluate(planeControl.IAS);
			}
			
			shipRudder = Input.GetAxis("shipRudder");
			// Lerping by deltaTime*3 closes about 5% of the gap per frame at 60 fps.
			slats = Mathf.Lerp(slats, Input.GetAxis("slats"), Time.deltaTime * 3);
			swept = Mathf.Lerp(swept, Input.GetAxis("swept"), Time.deltaTime * 3);
			if (slats < 0){
				slats = 0;
			}
			
			wheelBrake = Input.GetAxis("wheelBrake");
			
			if (Input.GetButtonDown("engineToggle") && !engineOn){
				engineOn = true;
			}else if (Input.GetButtonDown("engineToggle") && engineOn){
				engineOn = false;
			}
		}
	}
}
