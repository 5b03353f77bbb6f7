/*
 * Polls every second until a HUDBotoes exists, then keeps that reference and stops polling.
 */
using UnityEngine;

public class TGLightManager : MonoBehaviour 
{
	
	public Material materialAviao;
	
	private HUDBotoes hudBotoes;
	
	private void Start () 
	{
		InvokeRepeating("findHudBotoes",0.1f,1.0f);
	}
	
	private void findHudBotoes()
	{
		hudBotoes=FindObjectOfType<HUDBotoes>();
		if(hudBotoes!=null)
		{
			CancelInvoke("findHudBotoes");
		}
	}
}
