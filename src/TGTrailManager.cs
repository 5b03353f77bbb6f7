/*
 * Adds a shadowless trail renderer and polls every 0.5 s until a TerrainScript exists. It then
 * detaches this object and, each LateUpdate, places it at the aircraft's world position. It
 * destroys itself once planeControl is gone.
 */
using UnityEngine;

public class TGTrailManager : MonoBehaviour 
{
	
	public Material matTrail;
	
	private TerrainScript terrainScript;
	
	public TGPlaneControl planeControl;
	
	private Vector3 aircraftDesloc;
	
	private void Start()
	{
		
		TrailRenderer thisTrail=gameObject.AddComponent<TrailRenderer>();
		thisTrail.material=matTrail;
		thisTrail.shadowCastingMode=UnityEngine.Rendering.ShadowCastingMode.Off;
		thisTrail.receiveShadows=false;
		
		InvokeRepeating("findTerrain",0.5f,0.5f);
		
		
	}
	
	private void findTerrain()
	{
		terrainScript=FindObjectOfType<TerrainScript>();
		if(terrainScript!=null)
		{
			aircraftDesloc=planeControl.transform.localPosition;
			// Without a parent, localPosition is the world position, so LateUpdate can copy the
			// aircraft's coordinates directly.
			transform.parent=null;
			gameObject.transform.localEulerAngles=Vector3.zero;
			
			CancelInvoke("findTerrain");
		}
		
	}
	private void LateUpdate()
	{
		if(terrainScript==null)
		{
			return;
		}
		if(planeControl==null)
		{
			Destroy(gameObject);
			return;
		}
		
		aircraftDesloc.x=planeControl.transform.position.x;
		aircraftDesloc.y=planeControl.transform.position.y;
		aircraftDesloc.z=planeControl.transform.position.z;
		gameObject.transform.localPosition=aircraftDesloc;
	}
}
