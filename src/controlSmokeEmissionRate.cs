/*
 * Smoke emits only while Speed is at least 10 and isActive is true. Two seconds after Start, the
 * emission rate is lowered if the frame rate is low.
 */
using UnityEngine;

public class controlSmokeEmissionRate : MonoBehaviour 
{
	private TGPlaneControl tgPlaneControl;
	
	private ParticleSystem thisParticle;
	
	private float velocidade;
	
	//true quando aeronave esta se movimentando
	//false ao destruir aeronave
	public bool isActive;
	
	public void Start () 
	{
		tgPlaneControl=FindObjectOfType<TGPlaneControl>();
		thisParticle=GetComponent<ParticleSystem>();
		isActive=true;	
		Invoke("changeSmokeQuantityByFps",2);
	}
	private void changeSmokeQuantityByFps()
	{
		// 1/unscaledDeltaTime is the frame rate. A 0.04 s frame is 25 fps, giving a rate of 75,
		// and at 30 fps or more the rate is left unchanged.
		if(1f / Time.unscaledDeltaTime<20)
		{
			thisParticle.SetEmissionRate(50);
		}
		else if(1f / Time.unscaledDeltaTime<30)
		{
			thisParticle.SetEmissionRate(75);
		}
	}
	private void Update()
	{
		if(tgPlaneControl.Speed<10)
		{
			thisParticle.SetEmissionEnabled(false);
			return;
		}
		if(isActive)
		{
			thisParticle.SetEmissionEnabled(true);	
		}
		else if(!isActive)
		{
			thisParticle.SetEmissionEnabled(false);
		}
	}
}
