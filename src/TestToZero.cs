/*
 * While P is held, each frame snaps objeto to x=0, z=0 and keeps its height.
 */
using UnityEngine;

public class TestToZero : MonoBehaviour 
{
	public GameObject objeto;

	private void Start () 
	{
		
	}
	
	private void Update () 
	{
            if(Input.GetKey(KeyCode.P))
            {
                objeto.transform.position=new Vector3(0,objeto.transform.position.y,0);
            }		
	}
}
