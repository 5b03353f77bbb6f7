/*
 * When selected, recentres the TGMouseOrbit on the same object; init and disable only keep the
 * once-only flag.
 */
using UnityEngine;

public class CameraOrbit : AircraftCamera {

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
		this.GetComponent<TGMouseOrbit>().centerView();
	}

	public override void disable()
	{
	}

}
