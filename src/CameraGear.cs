/*
 * On the first enable, stores the current world position, with Vector3.zero meaning not stored
 * yet. Every enable moves back to it, 0.01 units higher.
 */
using UnityEngine;

public class CameraGear : AircraftCamera {

	private Vector3 firstPosition = Vector3.zero;

	public override void init()
	{
		if(alreadyInited())
		{
			return;
		}
	}


	void Update() {
	}
	
	public override void enable()
	{
		if(firstPosition == Vector3.zero)
		{
			firstPosition = base.transform.position;
		}
		
		this.transform.position = firstPosition;
		this.transform.position += Vector3.up * 0.01f;
	}
	
	public override void disable()
	{
	}

}
