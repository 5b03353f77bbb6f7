/*
 * Cinematic fly-by camera. While enabled it orbits the aircraft at a per-viewpoint speed and
 * drifts its rotation slightly every frame. Every 15 s it jumps to a different one of five preset
 * viewpoints. Every 3 to 5 s it steps to the next drift vector. Enabling narrows the game camera's
 * standard field of view to 20, and disabling restores it.
 */
using UnityEngine;
using System.Collections;

public class CameraFlyBy : AircraftCamera {

	public float aircraftSize = 0;
	private Vector3[] lstPositions = new Vector3[5];
	private Vector3[] lstRotations = new Vector3[5];
	private int[] lstSpeeds = new int[5];
	public float speed = 1;

	public Transform oldParent;
	
	private int indice = 0;
	
	private float oldFieldOfView;
	
	private bool isEnable = false;

	public GameObject aircraft;
	
	private ArrayList lstMovimentos;
	private int indiceMovimento = 0;

	public Vector3 firstPosition, firstRotation;

	private Camera cam;
	private GameCamera gameCam;

	private float sp = 0.01f;
	
	private bool subindoIndice = true;
	
	public Vector3 newPosition = Vector3.zero;
	
	public override void init()
	{
		if(alreadyInited())
		{
			return;
		}
		
		this.oldParent = transform.parent;
		
		// Viewpoints are pushed four times farther out for aircraft larger than 20.
		float mult = aircraftSize > 20 ? 4 : 1;
		
		this.lstPositions[0] = new Vector3(1 * mult, 2 * mult, 20 * mult);
		this.lstPositions[1] = new Vector3(-21 * mult, 13 * mult, -16 * mult);
		this.lstPositions[2] = new Vector3(-25 * mult, 11 * mult, -7 * mult);
		this.lstPositions[3] = new Vector3(-30 * mult, 6 * mult, 2 * mult);
		this.lstPositions[4] = new Vector3(-10 * mult, 4 * mult, 22 * mult);
		
		this.lstRotations[0] = new Vector3(5, 194, 0);
		this.lstRotations[1] = new Vector3(23, 49, 0);
		this.lstRotations[2] = new Vector3(20, 68, 1);
		this.lstRotations[3] = new Vector3(10, 88, 0);
		this.lstRotations[4] = new Vector3(7, 150, 0);

		// Orbit speeds in degrees per second per viewpoint; negative values orbit the other way.
		this.lstSpeeds[0] = 0;
		this.lstSpeeds[1] = 1;
		this.lstSpeeds[2] = -5;
		this.lstSpeeds[3] = 1;
		this.lstSpeeds[4] = -2;
		
		indice = 0;

		firstPosition = this.gameObject.transform.localPosition;
		firstRotation = this.gameObject.transform.localEulerAngles;

		lstMovimentos = new ArrayList();
		// Integer Random.Range excludes its maximum, so each component lies between -0.15 and
		// 0.145.
		for(int i = 0; i < 15; i++) {
			Vector3 v = Vector3.zero;
			v.x = Random.Range(-30, 30) / 200f;
			v.y = Random.Range(-30, 30) / 200f;
			v.z = Random.Range(-30, 30) / 200f;
			lstMovimentos.Add(v);
		}
		// The second 15 entries negate the first 15, giving 30 drift vectors.
		for(int i = 0; i < 15; i++) {
			Vector3 v = (Vector3)lstMovimentos[i];
			v.x = v.x * -1;
			v.y = v.y * -1;
			v.z = v.z * -1;
			lstMovimentos.Add(v);
		}
		
		this.findCamera();
		
	}
	
	private void findCamera()
	{
		this.gameCam = FindObjectOfType<GameCamera>();
		if(gameCam != null)
		{
			this.cam = gameCam.GetComponent<Camera>();
		}
	}
	
	void Update()
	{
		if(isEnable)
		{
			// indice is -1 after disable; that case falls back to viewpoint 0.
			speed = lstSpeeds[indice <= 0 ? 0 : indice];
			transform.RotateAround(aircraft.transform.localPosition, Vector3.up, -speed * Time.deltaTime);
			
			Vector3 v = (Vector3)lstMovimentos[indiceMovimento];
			// With sp 0.01, a drift component of 0.1 adds 0.001 degrees per frame.
			this.gameObject.transform.localEulerAngles = new Vector3(this.gameObject.transform.localEulerAngles.x + (sp * v.x), this.gameObject.transform.localEulerAngles.y + (sp * v.y), this.gameObject.transform.localEulerAngles.z + (sp * v.z));
		}
	}
	
	/// <summary>
	/// Walks indiceMovimento up to 29, then back down to 0, ping-ponging across the drift list.
	/// </summary>
	private void reRandom()
	{
		if(subindoIndice) {
			subindoIndice = (indiceMovimento + 1) >= lstMovimentos.Count ? false : subindoIndice;
			indiceMovimento = (indiceMovimento + 1) >= lstMovimentos.Count ? indiceMovimento : indiceMovimento + 1;
		}
		else {
			subindoIndice = (indiceMovimento - 1) < 0 ? true : subindoIndice;
			indiceMovimento = (indiceMovimento - 1) < 0 ? 0 : indiceMovimento - 1;
		}
		// Integer overload, so the delay is 3, 4 or 5 seconds.
		float time = Random.Range(3, 6);
		
		this.Invoke("reRandom", time);
	}
	
	private void updatePosition()
	{
		int oldIndice = indice;
		// Up to 10 draws try to land on a different viewpoint; after disable indice is -1, so the
		// first draw always differs.
		for(int n = 0; n < 10; n++)
		{
			if(oldIndice == indice)
			{
				indice = Random.Range(0, lstPositions.Length);
				
				if(indice != oldIndice)
				{
					break;
				}
			}
		}
		
		this.gameObject.transform.localPosition = lstPositions[indice];
		this.gameObject.transform.localEulerAngles = lstRotations[indice];
	}
	
	public override void enable()
	{
		
		if(cam == null)
		{
			this.findCamera();
		}
		
		// Needs a GameCamera in the scene; the saved value is restored in disable.
		this.oldFieldOfView = gameCam.standartFieldOfView;
		gameCam.standartFieldOfView = 20;
		
		isEnable = true;
		
		float time = Random.Range(3, 6);
		this.Invoke("reRandom", time);
		
		// First jump after 0.1 s, then every 15 s.
		this.InvokeRepeating("updatePosition", 0.1f, 15);
	}
	
	public override void disable()
	{
		
		// oldFieldOfView is 0 until an enable saves it, so an early disable leaves the field of
		// view untouched.
		if(oldFieldOfView > 10)
		{
			
			if(cam == null)
			{
				this.findCamera();
			}
			
			gameCam.standartFieldOfView = this.oldFieldOfView;
			
		}
		
		indice = -1;
		
		isEnable = false;
		
		this.CancelInvoke("reRandom");
		this.CancelInvoke("updatePosition");
	}

}
