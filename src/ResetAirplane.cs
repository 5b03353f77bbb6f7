/*
 * Button handler that respawns the player's aircraft. Start caches the HUD, joystick, camera and
 * manager components and loads the aircraft prefab from Resources using the current plane's object
 * name. Reset destroys the old plane and its helper objects, spawns a new one at
 * LoadAircraftOfMenu's start pose, and re-runs Start or the find methods on the cached components
 * so they bind to it. It then reinstalls the aircraft and resets the gear and flap icons;
 * AlignCamera finishes about one second later and re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


[RequireComponent(typeof(Button))]
public class ResetAirplane : MonoBehaviour
{
    GameObject oldAirplane;
    GameObject AtualAirplane;


    RewindButton rewindButton;
    HUDInfoMinimap hudInfoMinimap;
    HUDThrottle hudThrottle;
    CameraMinimapFollowAircraft camerafollowMinimap;
    cubemapFollowPlane cubemapfollow;
    TGManouver tgManouver;
    Joystick3DLeft joyLeft;
    Joystick3DRight joyRight;
    int showVideoCount = 0;

    bool saveTrackRenderer;
    HUDCamera hudcamera;
    HUDExtra hudExtra;
    public Image Gear;
    public Image flap;
    public GameObject panelControls;
    public HUDControl hudControl;

    GameObject terrainobj;

    LoadAircraftOfMenu loadaircraftOfMenu;
    GameObject newPlane;

    Button thisButton;
    // Use this for initialization
    void Start()
    {
        hudExtra = FindObjectOfType<HUDExtra>();
        joyLeft = FindObjectOfType<Joystick3DLeft>();
        joyRight = FindObjectOfType<Joystick3DRight>();
        tgManouver = FindObjectOfType<TGManouver>();
        cubemapfollow = FindObjectOfType<cubemapFollowPlane>();
        camerafollowMinimap = FindObjectOfType<CameraMinimapFollowAircraft>();
        hudThrottle = FindObjectOfType<HUDThrottle>();
        hudInfoMinimap = FindObjectOfType<HUDInfoMinimap>();
        hudControl = FindObjectOfType<HUDControl>();
        hudcamera = FindObjectOfType<HUDCamera>();
        loadaircraftOfMenu = FindObjectOfType<LoadAircraftOfMenu>();
        rewindButton = FindObjectOfType<RewindButton>();
        oldAirplane = FindObjectOfType<TGPlaneControl>().gameObject;
       
        // The Resources path depends on the scene plane's name matching a prefab under Aircrafts.
        AtualAirplane = (GameObject)Resources.Load("Aircrafts/" + FindObjectOfType<TGPlaneControl>().gameObject.name);
        thisButton = GetComponent<Button>();
    }
    /// <summary>
    /// Records whether the terrain renderer is on, for Reset to reapply later. If this has not run,
    /// saveTrackRenderer is still false and Reset hides the terrain.
    /// </summary>
    public void loadInDestroy()
    {
        terrainobj = FindObjectOfType<TerrainScript>().gameObject;
        saveTrackRenderer = terrainobj.GetComponent<MeshRenderer>().enabled;
        rewindButton.Start();
        hudInfoMinimap.Start();
        hudThrottle.Start();
        cubemapfollow.Start();

        tgManouver.findAircraft();
        
        joyLeft.ResetJoy();
    }

    public void Reset(bool destroyed)
    {
        // Disabled until AlignCamera re-enables it, so a second click cannot start an overlapping
        // reset.
        thisButton.enabled = false;
        // An exploded aircraft forces the destroyed path, which skips removing the TGShadow.
        if (FindObjectOfType<TGDestroyAircraft>().isDestroyed)
        {
            destroyed = true;
        }
        #region auxiliar alvo
        if (!destroyed)
            if (FindObjectOfType<TGShadow>() != null)
            {
                // DestroyImmediate is used so that the later FindObjectOfType calls in this method
                // no longer see the removed objects.
                DestroyImmediate(FindObjectOfType<TGShadow>().gameObject);
            }

        if (FindObjectOfType<CameraTower>() != null)
        {
            DestroyImmediate(FindObjectOfType<CameraTower>().gameObject);
        }

        DestroyImmediate(GameObject.Find("aircraftDummie"));

        #endregion
        DestroyImmediate(FindObjectOfType<JoystickManche>().gameObject);
        DestroyImmediate(oldAirplane);


        TGDestroyAircraft tgd = FindObjectOfType<TGDestroyAircraft>();// procura o aviao explodido

        if (tgd != null)
        {
            Destroy(tgd.gameObject);
        }


        #region create
        // Instantiate would append "(Clone)" to the name; renaming the instance to the prefab name
        // keeps it named as the resource.
        newPlane = Instantiate(AtualAirplane, loadaircraftOfMenu.initpos, Quaternion.Euler(loadaircraftOfMenu.initRot));
        newPlane.name = AtualAirplane.name;
        // The new instance becomes oldAirplane, so the next reset destroys it.
        oldAirplane = newPlane;
        #endregion
        //create objs that should be find now
        panelControls.SetActive(true);

        hudControl.enabled = true;
        hudControl.findAircraft();
        FindObjectOfType<HUDBotoes>().ativarScripts();




        //editar joystick
      rewindButton.Start();
        hudInfoMinimap.Start();
        hudThrottle.Start();
        camerafollowMinimap.Start();
        cubemapfollow.Start();
        tgManouver.findAircraft();
        cubemapfollow.gameObject.transform.localPosition = new Vector3(0, -500, 0);
        // Only the joystick on the side used by the control mode is reset: the Default modes reset
        // the left one and the Mirror modes the right one.
        if (MissionController.controlMode == MissionController.ControlMode.DefaultMode
            || MissionController.controlMode == MissionController.ControlMode.DefaultVariation)
        {
            joyLeft.ResetJoy();
        }
        if (MissionController.controlMode == MissionController.ControlMode.MirrorDefault
            || MissionController.controlMode == MissionController.ControlMode.MirrorDefaultVariation)
        {
            joyRight.ResetJoy();
        }

        print("resetou");

        oldAirplane.GetComponent<TGAircraftCreator>().install();

        hudcamera.Start();
        hudExtra.Start();

        //enable de controles
        hudControl.ReassignPlane();

        AircraftInfo auxAircraftInfo = FindObjectOfType<AircraftInfo>();
        // Gear shows sprite 1 when the aircraft has gear and sprite 2 otherwise; the flap button
        // shows sprite 0 when it has a spoiler and sprite 2 otherwise.
        if (auxAircraftInfo.haveGear)
        {
            Gear.sprite = hudControl.flapBtnOnOff[1];
        }
        else
        {
            Gear.sprite = hudControl.flapBtnOnOff[2];
        }
        if (auxAircraftInfo.haveSpoiler)
        {
            flap.sprite = hudControl.flapBtnOnOff[0];
        }
        else
        {
            flap.sprite = hudControl.flapBtnOnOff[2];
        }
        hudControl.flapIsOn = false;
        hudControl.gearIsOn = false;
        // Counts resets per component instance and shows an interstitial on every fifth one, then
        // starts counting from 0 again.
        showVideoCount++;
        if (showVideoCount >= 5)
        {
            showVideoCount = 0;
            TGTools.Ads.ShowInterstitial();
        }
        // Reapplies the hidden state to the terrain and to each of its direct children, each of
        // which must have a MeshRenderer.
        if (!saveTrackRenderer)
        {
            if (terrainobj == null)
            {
                terrainobj = FindObjectOfType<TerrainScript>().gameObject;
            }
            terrainobj.GetComponent<MeshRenderer>().enabled = false;
            for (int i = 0; i < terrainobj.transform.childCount; i++)
            {
                terrainobj.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
            }
        }

        StartCoroutine(AlignCamera());
    }
    /// <summary>
    /// The short first wait lets the newly spawned objects run their Start before the camera tower
    /// is enabled. One scaled second later, the smoke emitter's isActive is set to the opposite of
    /// the HUD smoke flag, and the button is re-enabled.
    /// </summary>
    IEnumerator AlignCamera()
    {
        yield return new WaitForSeconds(0.01f);
        FindObjectOfType<CameraTower>().enable();
        yield return new WaitForSeconds(1f);
        FindObjectOfType<controlSmokeEmissionRate>().isActive = !FindObjectOfType<HUDControl>().smokeIsOn;
        thisButton.enabled = true;
    }
}
