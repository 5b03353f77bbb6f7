/*
 * Camera slot with empty enable and disable, used only as the parent of the main camera.
 */
using UnityEngine;

public class CameraRudder : AircraftCamera {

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
	}

	public override void disable()
	{
	}

}
