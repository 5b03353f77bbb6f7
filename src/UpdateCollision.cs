/*
 * Each physics step, calls DestroyAirplane once this object drops below world y 0, unless the
 * aircraft is already destroyed.
 */
using UnityEngine;

public class UpdateCollision : MonoBehaviour 
{
	
	private TGDestroyAircraft tgDestroyAircraft;

	private void Start () 
	{
		tgDestroyAircraft =FindObjectOfType<TGDestroyAircraft>();
	}
	
	private void FixedUpdate()
	{
		if(transform.position.y<0 && !tgDestroyAircraft.isDestroyed)
		{
			tgDestroyAircraft.DestroyAirplane();
		}
	}
}
