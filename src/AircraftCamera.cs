/*
 * Base for switchable aircraft cameras: Start calls init, and alreadyInited lets each init run its
 * body only once.
 */
using UnityEngine;

public abstract class AircraftCamera : MonoBehaviour {


	public int index;

	[HideInInspector]
	private bool inited = false;
	
	void Start()
	{
		init();
	}
	
	public abstract void init();
	public abstract void enable();
	public abstract void disable();

	public bool alreadyInited()
	{
		bool wasInited = inited;
		inited = true;
		
		return wasInited;
	}
	
}
