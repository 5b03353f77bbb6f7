/*
 * Flies the aircraft toward the target speed, altitude and heading stored by updateAircraftPilot.
 * While the autopilot is on, updateInputs runs every 0.1 s. Each run nudges the HUD throttle,
 * accumulates an elevator command in autoInput.y and sets an aileron command in autoInput.x.
 * updateAcc runs every 0.5 s from Start and supplies the IAS change that the throttle logic
 * limits.
 */
using UnityEngine;
public class TGAutoPilot:MonoBehaviour
{
	private TGPlaneControl planeControl;
	
	private HUDThrottle throttle;
	
	public HUDControl hudControls;

	private bool autoPilotOn = false;//controla se o autopilot está ligado..

	//controlam o valor solicitado pelo autopilot, passado pelos parametros dos hud horizontal e vertical...
	private int autoSpeed = 0;
	private int autoHeading = 0;
	private int autoVerticalSpeed = 0;
	private int autoAltitude = 0;
	private float mass;
	/// <summary>
	/// IAS change over the last 0.5 s interval, written by updateAcc.
	/// </summary>
	private float acc = 0;
	private float lastVelocidade = 0;
	public Vector3 autoInput = Vector3.zero;//controla os inputs do joystick gerados pelo autopilot automaticamente...
	
	/// <summary>
	/// Counts consecutive 0.1 s ticks within 10 of the target altitude, and returns to 0 when
	/// outside that range.
	/// </summary>
	private int ctdAltitude;

	private void Start()
	{
		planeControl=GetComponent<TGPlaneControl>();
		mass=planeControl.GetComponent<Rigidbody>().mass;
		throttle=FindObjectOfType<HUDThrottle>();
		InvokeRepeating("updateAcc",0.1f,0.5f);		
	}
	
	private void updateAcc()
	{
		acc=planeControl.IAS-lastVelocidade;
		lastVelocidade=planeControl.IAS;                
    }	
	
	private void updateInputs()
	{
        int velocidade=planeControl.IAS;
        int altitude=planeControl.altimeterAltitude;
        int head=(int)transform.eulerAngles.y;
        
        float newThrottle=throttle.throttlePosition;
        bool maisVelocidade= velocidade < autoSpeed ? true: false;
        int distVel=velocidade-autoSpeed;
        distVel=Mathf.Abs(distVel);
        float cAcc=Mathf.Abs(acc);
        float maxAcc=5;
        int ctdAut=50;
        // The allowed acceleration shrinks near the target speed. With integer division the bands
        // are under 8, 16 and 50, so a 10 knot error allows 1.
        float accADV=distVel < ctdAut/6 ? maxAcc/10f : distVel < ctdAut/3 ? maxAcc/5f : distVel < ctdAut ? maxAcc/2f : maxAcc;

        // When the IAS change exceeds that band, the throttle drops by 0.01 whichever side of the
        // target it is on. Inside the band it moves 0.01 toward the target, divided by 6, 4 or 2
        // near it. Example: IAS 100 against a target of 110 with acc 0.4 adds 0.0025.
        float regAcc=cAcc>accADV ? maisVelocidade ? -0.01f : 0.01f : 0.01f;

        regAcc=cAcc <= accADV ? distVel < ctdAut/6 ? regAcc/6f : distVel < ctdAut/3 ? regAcc/4f : distVel < ctdAut ? regAcc/2f : regAcc : regAcc;        

        newThrottle+=maisVelocidade ? regAcc : -regAcc;        
		throttle.throttlePosition=newThrottle;
		throttle.throttlePosition= throttle.throttlePosition<0 ? 0 : throttle.throttlePosition;		
		//... verificando altitude...... 
		bool maisAltitude= altitude < autoAltitude ? true: false;
        int distAltitude=altitude-autoAltitude;
        distAltitude=Mathf.Abs(distAltitude);
        
        //... velocidade vertical...
		newThrottle=planeControl.VerticalSpeed;
        float cVV=Mathf.Abs(newThrottle);
        float maxVV=Mathf.Abs(autoVerticalSpeed/100f);
        
        int ctdVV=100;
        // The allowed vertical speed is the target divided by 100, cut to a tenth, a fifth or a
        // half within 16, 33 or 100 of the target altitude. A target of 1000 at 50 off gives 5.
        float regVV=distAltitude < ctdVV/6 ? maxVV/10f : distAltitude < ctdVV/3 ? maxVV/5f : distAltitude < ctdVV ? maxVV/2f : maxVV;
        float ctrlElevator=0.3f;
        float newElevator=cVV>regVV ? newThrottle>regVV ? -ctrlElevator : newThrottle < -regVV ? ctrlElevator :0 : maisAltitude ? 0.15f : -ctrlElevator; 
                
        // Above the target altitude the step is forced negative. It adds to autoInput.y, so pitch
        // builds up over ticks.
        float valorElevator=maisAltitude ? newElevator :-Mathf.Abs(newElevator);

        autoInput.y+=valorElevator;

		this.ctdAltitude=distAltitude<10 ? this.ctdAltitude+1 : 0;
        float limit= mass<2000f ? -0.3f: -0.05f;        
		// After more than 10 ticks near the target, the range narrows to ±0.1. Otherwise the lower
		// bound is -0.3 below a mass of 2000 and -0.05 from 2000 up.
		autoInput.y = Mathf.Clamp(autoInput.y,  this.ctdAltitude>10 ? -0.1f:limit, this.ctdAltitude>10 ? 0.1f:0.4f);

		//...verificando a rota a ser seguida — Tratamento de 360° ...
		//...determinar a posição do aviao em relação a rota solicitada, se vai pra direita ou esquerda...
		bool indoDireita = autoHeading-180 < 0 ? head > 180 ? (head > 180+autoHeading ? true : false) : (head < autoHeading ? true : false) : (head > autoHeading-180 && head< autoHeading);
		int distHeading = autoHeading-180 < 0 ? (head > 180+autoHeading ? 360-head+autoHeading : head-autoHeading) : (head > autoHeading-180 ?  autoHeading-head : 360-autoHeading+head);
		distHeading=Mathf.Abs(distHeading);
		float newZ=transform.eulerAngles.z;//atitude no z			
		newZ=newZ>180 ? newZ-360 : newZ;
		float ctdRoll = distHeading < 5 ? 4 : distHeading < 10 ? 8 : distHeading < 20 ? 8 : 20;
		float choqueAile=0.04f;
		// Beyond the bank limit the final output is 0.04 with the sign of the roll, whichever way
		// the turn goes. Within the limit it is 0.04 toward the turn, divided by 4, 3 or 2 as the
		// heading error falls below 5, 10 or 20.
		float ctrlAile=newZ>ctdRoll ? indoDireita ? choqueAile : -choqueAile : newZ < -ctdRoll ? indoDireita ? -choqueAile : choqueAile : choqueAile;
		ctrlAile=Mathf.Abs(newZ)<=ctdRoll ? distHeading < 5 ? ctrlAile/4 : distHeading < 10 ? ctrlAile/3 : distHeading < 20 ? ctrlAile/2 : ctrlAile : ctrlAile;
		
        float valorAile=indoDireita ? ctrlAile : -ctrlAile;
		autoInput.x=valorAile;
	}
	
	public void autoPilotOnOff(bool status)
	{
		
		autoPilotOn=status;
		throttle.isAutoPilot=autoPilotOn;
		if(autoPilotOn)
		{
			InvokeRepeating("updateInputs",0.1f,0.1f);
		}
		else
		{
			CancelInvoke("updateInputs");
		}
	}
	//Chamar de outro Script para atualizar os valores setados no HUD Horizontal e Vertical
	public void updateAircraftPilot(int speed,int heading,int verticalSpeed, int altitude)
	{
		autoSpeed=speed;
		autoHeading=heading;
		autoVerticalSpeed =verticalSpeed;
		autoAltitude=altitude;
	}
	
}
