/*
 * Cycles the main camera through three named views and switches the ground rendering to match. In
 * the first view the terrain mesh and its child meshes are hidden and a cubemap ground is shown;
 * in the other views it is the reverse. init labels the camera list entries from the camera
 * manager's order, and those names are what the view lookup matches against. clicked advances a
 * static index, maps the view name to a list position, switches the camera, and refreshes the
 * plane's audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDCamera : HUDScript {
    /// <summary>
    /// Static, so the current view index is shared, and init reads it to decide whether to hide the
    /// terrain.
    /// </summary>
    public static int idCamera = 0;
    public ToggleGroup group;

    CameraManager cameraManager;
    

    public RectTransform windowLeft;
    public RectTransform windowRight;
    public RectTransform[] lstCameras;

    AircraftInfo info;
    TerrainScript terrainSc;
    MeshRenderer groundMesh;
    CubemapGround cubemapGround;
    MeshRenderer cubemapGroundMesh;


    public Text txtIdCamera;
    string[] cameraNames = { "tower", "cockpit", "orbit" };

    // Use this for initialization
    public void Start()
    {
        terrainSc = FindObjectOfType<TerrainScript>();
        groundMesh = terrainSc.GetComponent<MeshRenderer>();

        cubemapGround = FindObjectOfType<CubemapGround>();
        cubemapGroundMesh = cubemapGround.GetComponent<MeshRenderer>();

        cameraManager = FindObjectOfType<CameraManager>();
        cameraManager = FindObjectOfType<CameraManager>();
        info = FindObjectOfType<AircraftInfo>();

        txtIdCamera.text = "1";
        // Restarts at the first view. Entries are matched by lower-cased name; when no entry
        // matches, idCam stays 0.
        idCamera = 0;
        
            int idCam = 0;
            for (int i = 0; i<lstCameras.Length; i++)
            {
                if (cameraNames[idCamera] == lstCameras[i].name.ToLower() )
                {
                    idCam = i;
                    break;
                }
            }
            if (idCamera == 0)
            {
                // Unlike init and clicked, this toggles only the terrain's own mesh, not its
                // children.
                groundMesh.enabled = false;
                cubemapGroundMesh.enabled = true;
            }
            else
            {
                groundMesh.enabled = true;
                cubemapGroundMesh.enabled = false;
            }
            cameraManager.setMainCameraToCameraIndex(idCam);
        
    }

    public override void init()
    {
        if (alreadyInited())
        {
            return;
        }
        
        cameraManager = FindObjectOfType<CameraManager>();    
        info = FindObjectOfType<AircraftInfo>();        
        if (cameraManager != null && cameraManager.order != null && lstCameras!=null)
        {            
            // Iterates over the manager's order, so lstCameras must have at least that many
            // entries. Each entry needs child objects named "Text" and "Number"; the number shown
            // is 1-based.
            for (int i = 0; i < cameraManager.order.Length;i++)
            {                
                if (cameraManager.order[i] != null && lstCameras[i] != null)
                {
                    lstCameras[i].name = cameraManager.order[i].name;
                    Text nameText = lstCameras[i].Find("Text").GetComponent<Text>();
                    nameText.text = lstCameras[i].name.ToUpper();
                    Text numberText = lstCameras[i].Find("Number").GetComponent<Text>();
                    numberText.text = "" + (i+1);
                }
            }
        }

        terrainSc = FindObjectOfType<TerrainScript>();
        groundMesh = terrainSc.GetComponent<MeshRenderer>();

        cubemapGround = FindObjectOfType<CubemapGround>();
        cubemapGroundMesh = cubemapGround.GetComponent<MeshRenderer>();

        if (idCamera == 0)
        {            
            groundMesh.enabled = false;
            for (int i = 0; i<terrainSc.transform.childCount; i++)
            {
                terrainSc.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
            }
            cubemapGroundMesh.enabled = true;
            
            FindObjectOfType<CameraTower>().enable();
            
        }
    }

    public void setAirplaneWindowView(bool status)
    {
        if (info == null)
        {
            info = FindObjectOfType<AircraftInfo>();
        }
        if (info != null)
        {
            // Side windows can show only for the jet aircraft type; other types force them off. If
            // no aircraft is found, the passed status is used as is.
            status = info.aircraftType == AircraftBuilder.AircraftPadrao.Jato ? status : false;
        }
        windowLeft.gameObject.SetActive(status);
        windowRight.gameObject.SetActive(status);
    }

    public void clicked()
    {
        
        // Advances 0, 1, 2 and then wraps to 0. On the wrap, the cubemapFollowPlane object is
        // moved to local (0, -500, 0).
        if (idCamera < (cameraNames.Length -1) )
        {
            idCamera++;
        }
        else
        {
            idCamera = 0;
            FindObjectOfType<cubemapFollowPlane>().gameObject.transform.localPosition = new Vector3(0, -500, 0);
        }
        // The label is 1-based, so index 2 displays "3".
        txtIdCamera.text = ""+(idCamera+1);
        int idCam =0;        
        for (int i = 0; i < lstCameras.Length; i++)
        {            
            if (cameraNames[idCamera] == lstCameras[i].name.ToLower() )
            {
                idCam = i;
                break;
            }
        }
        if (idCamera == 0)
        {            
            groundMesh.enabled = false;            
            for (int i = 0; i < terrainSc.transform.childCount; i++)
            {
                terrainSc.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
            }
            cubemapGroundMesh.enabled = true;
        }
        else
        {            
            groundMesh.enabled = true;
            for (int i = 0; i < terrainSc.transform.childCount; i++)
            {
                terrainSc.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
            }
            cubemapGroundMesh.enabled = false;


        }
        
        cameraManager.setMainCameraToCameraIndex(idCam);
        // Audio is refreshed after the camera switch.
        FindObjectOfType<TGPlaneSoundControl>().updateAudios();

        

        
    }

}
