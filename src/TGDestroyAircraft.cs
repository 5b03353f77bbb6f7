/*
 * Turns the aircraft into falling debris. DestroyAirplane detaches this object, gives each child a
 * non-kinematic Rigidbody and a convex MeshCollider, hides the _model child, and stops the engine,
 * smoke, engine sounds, wheels and shadow. Setting isDestroyed then lets Update damp the debris
 * over the following frames. Update also schedules ResetTime once, which calls
 * ResetAirplane.Reset(true) after 3 s.
 */
using UnityEngine;
public class TGDestroyAircraft:MonoBehaviour
{
	
	[HideInInspector]
	public bool isDestroyed = false;

	public Material aircraftMaterial; 

	private TGPlaneControl planeControl;// variavel que armazena o script onde se encontram as variaveis de velocidades...

	private Transform target;

	public void Start()
	{
		
		planeControl = FindObjectOfType<TGPlaneControl>();// buscando o script TGPlaneControl dentro do aereo...
		target = planeControl.gameObject.transform;
		soundDestroy=gameObject.AddComponent<AudioSource>();
        soundDestroy.spatialBlend=0.7f;
        soundDestroy.playOnAwake=false;
        soundDestroy.loop=false;
        soundDestroy.clip=(AudioClip)Resources.Load("AircraftCreator/Sounds/TG_Explosion");
        onlyOneTime=false;
	}
	private ResetAirplane resetAirplane;
	private Transform[] lstPartes;
	private Rigidbody[] lstFisica;
	private TGWheel[] wheels;
	/// <summary>
	/// World height of this object at destruction. Debris is lifted relative to it and hidden once
	/// it falls 10 below it.
	/// </summary>
	private float minY;

	private bool onlyOneTime=false;
	
	private AudioSource soundDestroy;
	/// <summary>
	/// Frames counted by Update since isDestroyed became true.
	/// </summary>
	private int ctdDestroyed=0;
	private void ResetTime()
	{
	    // Skips the reset if isDestroyed was cleared during the 3 s wait.
	    if(isDestroyed)
	    {
            resetAirplane=FindObjectOfType<ResetAirplane>();
            resetAirplane.Reset(true);
	    }
	}
	public void DestroyAirplane()
	{	
        soundDestroy.Play();

		Rigidbody fisicaMain=planeControl.GetComponent<Rigidbody>(); 
		// The main body keeps a tenth of its velocity.
		fisicaMain.velocity=fisicaMain.velocity/10;
		// Snapped onto its parent's origin before unparenting, so minY is the parent's height.
		gameObject.transform.localPosition=Vector3.zero;
		minY=transform.position.y;
		gameObject.transform.parent=null;
		lstPartes=new Transform[transform.childCount];
		lstFisica=new Rigidbody[transform.childCount];
		for(int i=0;i<transform.childCount;i++)
		{
			
			Transform objeto=transform.GetChild(i);
			if(objeto==null)
			{
				return;
			}
			objeto.localScale=objeto.localScale*1.5f;
			
			MeshRenderer meshAviao = objeto.GetComponent<MeshRenderer>();

			// A child without a MeshRenderer ends the method, so everything after the loop,
			// including setting isDestroyed, does not run.
			if(meshAviao==null)
			{
				return;
			}

			meshAviao.shadowCastingMode=UnityEngine.Rendering.ShadowCastingMode.Off;
			
			meshAviao.material = aircraftMaterial;	
						
			Rigidbody corpoGO;
			if (objeto.gameObject.GetComponent<Rigidbody> () == null)
				corpoGO = objeto.gameObject.AddComponent<Rigidbody> ();
			else
				corpoGO = objeto.gameObject.GetComponent<Rigidbody> ();
				
			if(corpoGO==null)
			{
				return;
			}
				
			// Slots are indexed by child, so Update walks lstPartes and lstFisica in parallel.
			lstPartes[i]=objeto;
			lstFisica[i]=corpoGO;
			
				corpoGO.useGravity = true;
				corpoGO.isKinematic = false;
			
			MeshCollider meshColider = objeto.gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
			
			if(meshColider==null)
			{
				return;
			}
			
			meshColider.convex = true;
			corpoGO.velocity = Vector3.zero;
		}
		
		FindObjectOfType<controlSmokeEmissionRate>().GetComponent<ParticleSystem>().SetEmissionEnabled(false); // buscando o script controlere de fumaça
		isDestroyed = true; // liberando o controlere
		Transform model = target.Find ("_model"); // accessando o objeto filho mesh corpoMesh do aereoTG

		model.gameObject.SetActive(false);

		target.gameObject.GetComponent<TGEnginesManager>().turnEngineOff();  // desligando a engine do aereo
		
		CameraManager cm = FindObjectOfType<CameraManager>();
		// Switches the main camera to index 8 unless it is already selected.
		if(CameraManager.cameraIndex!=8)
		{
			cm.setMainCameraToCameraIndex(8);
		}
		
		if(FindObjectOfType<TGShadow>()!=null)
		{
			Destroy(FindObjectOfType<TGShadow>().gameObject);
		}

		TGEnginesManager engineManagerTG = target.gameObject.GetComponent<TGEnginesManager>();// encontrando o script do TGEnginesManager
		 engineManagerTG.isAicraftDestroyed=true;
		 
		 TGSoundEngineRCManager tgSoundEngineRCManager=FindObjectOfType<TGSoundEngineRCManager>();
		 tgSoundEngineRCManager.canPlay=false;
		 planeControl.GetComponent<TGWheelsManager>().enabled=false;
        wheels=planeControl.GetComponentsInChildren<TGWheel>();
         for(int i=0;i<wheels.Length;i++)
         {
            Destroy(wheels[i].GetComponent<AudioSource>());
         }
	}
	private void Update()
	{
		if (isDestroyed)
		{
			if(!onlyOneTime)
            {
                onlyOneTime=true;
                Invoke("ResetTime",3);
            }
            ctdDestroyed++;
			// Both values are set every frame on aircraftMaterial, which every debris renderer was
			// given.
			aircraftMaterial.SetFloat("_Lights", 0f);
			aircraftMaterial.SetFloat("_LandingLight", 0f);
			for(int i=0;i<lstPartes.Length;i++)
			{
				// Frame 5 also passes the every-5th test below, so horizontal speed is cut twice:
				// (10, -8, 0) becomes (0.9, -2, 0).
				if(ctdDestroyed==5)
				{
					lstFisica[i].velocity=new Vector3(lstFisica[i].velocity.x * 0.30f, lstFisica[i].velocity.y / 4, lstFisica[i].velocity.z * 0.30f);	
				}
				// Every 5th frame keeps 30% of horizontal speed.
				if(ctdDestroyed%5==0)
				{
					lstFisica[i].velocity=new Vector3(lstFisica[i].velocity.x * 0.30f, lstFisica[i].velocity.y , lstFisica[i].velocity.z * 0.30f);	
				}
				if(ctdDestroyed==10)
				{
					// At frame 10, parts at or below minY are lifted to minY+5.
					float minTemp=lstPartes[i].position.y;
					if(minTemp<=minY)
					{
						minTemp=minY+5;
					}
					lstPartes[i].position=new Vector3(lstPartes[i].position.x,minTemp,lstPartes[i].position.z);
				}
				if(ctdDestroyed>10)
				{
					float minTemp=lstPartes[i].position.y;
					// After that, parts more than 10 below minY are deactivated.
					if(minTemp<minY-10)
					{
						lstPartes[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
