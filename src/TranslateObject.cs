/*
 * Moves this object along its local left axis at 1/6 unit per second.
 */
using UnityEngine;

public class TranslateObject : MonoBehaviour 
{
	
	private void Start () 
	{
		
	}
	
	private void Update () 
	{
		transform.Translate(Vector3.left*Time.deltaTime/6);
	}
}
