using UnityEngine;

public class cubemapFollowPlane : MonoBehaviour 
{
	private Transform planeobject;
    private LoadAircraftOfMenu loadAir;

	//idCamera:	Id equivalente a Camera HUD_01...
	public int idCamera;
    private float offsetY;
    
	public void Start () 
	{
        loadAir=FindObjectOfType<LoadAircraftOfMenu>();

		planeobject=FindObjectOfType<TGPlaneControl>().transform;
        if(loadAir!=null)
        {
            offsetY =-500f + loadAir.cubemapOffset;
        }
	
	}
	
	private void Update () 
	{
		//HUDCamera.idCamera: Id que é trocada de acordo com a camera escolhdida...
		if(HUDCamera.idCamera!=0)
		{
			//Return caso algum objeto esteja nulo...
			if (planeobject == null)
				return;
			//Caso contrario ele faz a transição da camera nodo céu de acordo com o transform do avião...
			gameObject.transform.position = new Vector3(planeobject.position.x, planeobject.position.y + offsetY, planeobject.position.z);
		}
	}
	
}
