/*
 * Moves a flap animation one step at a time toward flapToBe, which is the elevator input times 10,
 * or 0 below IAS 100. After a 1 s delay, animarFlaps runs every 0.1 s and plays the clip forward
 * or backward from the stored normalized time. It then schedules pararFlap, which stores the
 * reached time and clears blocked so the next step can start.
 */
using UnityEngine;

public class WingManager : MonoBehaviour 
{
	private int flap;
	
	[HideInInspector]
	public int flapToBe;
	
	private int ctd;
	private int qtde;
	private int FLAP_EQUAL=0;
	private int FLAP_UP=1;
	private int FLAP_DOWN=2;

	private float time;
	
	private bool blocked=false;
	
	private float lenght;
	
	private Animation animAirplane;
	
	public string animationName;
	
	private AirplaneController aiplaneController;

	private TGPlaneControl planeControl;

	private void Start()
	{
		flapToBe=flap;
		
		animAirplane=gameObject.GetComponentInChildren<Animation>();
		qtde=10;
		Invoke("initFlap",1);	
		
	
	}
	
	private void initFlap()
	{
        // Playback length at speed 0.1, which is ten times the clip length.
        lenght=animAirplane[animationName].length/speed;
        aiplaneController=GetComponent<AirplaneController>();
        planeControl=GetComponent<TGPlaneControl>();
		InvokeRepeating("animarFlaps",0.1f,0.1f);
	}
	
	private void animarFlaps()
	{	
		ctd++;
		int tipoFlap=FLAP_EQUAL;
		
        flapToBe=planeControl.IAS < 100 ? 0 : (int)(aiplaneController.inputElevator*10);

        if(flapToBe!=flap && !blocked )
		{	
			if(flapToBe>flap)
			{
				tipoFlap=FLAP_UP;
			}
			else if(flapToBe<flap)
			{
				tipoFlap=FLAP_DOWN;
			}
			if(tipoFlap!=FLAP_EQUAL)
			{
				
				blocked=true;
				
				int flapTemp=flap;
				if(tipoFlap==FLAP_UP)
				{
					flap=flap+1>=qtde ? flap : flap+1;
				}
				else
				{
					flap=flap-1<=0 ? 0 : flap-1;
				}
				// Target position as a fraction of the clip, 1/9 per step, so step 3 is 0.333.
				float flapTime=flap*(1.0f/(qtde-1));
				CancelInvoke("pararFlap");
				
				// Runs for the time needed to go from the stored position to the new step.
				Invoke("pararFlap",Mathf.Abs(time-flapTime)*lenght);
				
				animAirplane[animationName].normalizedTime=flapTemp==0 ? 0 : flapTemp==qtde-1 ? 1 : time;
				if(tipoFlap==FLAP_UP)
				{
					animAirplane[animationName].speed=speed;
				}
				else
				{
					animAirplane[animationName].speed=-speed;
				}
				
				animAirplane.Play(animationName);
			}
		}
		
	}
	private float speed=0.1f;
	
	public void pararFlap()
	{
		time=animAirplane[animationName].normalizedTime;
		animAirplane.Stop(animationName);
		blocked=false;
	}
}
