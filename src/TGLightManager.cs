using UnityEngine;

public class TGLightManager : MonoBehaviour 
{
	
	public Material materialAviao;
	
	private HUDBotoes hudBotoes;
	
	private void Start () 
	{
		InvokeRepeating("findSkydome",0.1f,1.0f);
	}
	
	private void findSkydome()
	{
		hudBotoes=FindObjectOfType<HUDBotoes>();
		if(hudBotoes!=null)
		{
			CancelInvoke("findSkydome");
		}
	}
}
