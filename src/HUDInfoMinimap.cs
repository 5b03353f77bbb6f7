/*
 * Shows the flying aircraft's speed, altitude and heading as text, handles pause and a 1x/2x/4x
 * time-scale cycle, and counts airborne real time. Start polls every 0.2 s until a TGPlaneControl
 * exists, then findAircraft swaps that poll for a 0.05 s label refresh, and Update adds to
 * flownTime only while the wheels are off the ground.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HUDInfoMinimap : MonoBehaviour
{
    public TextMeshProUGUI lblSpeed, lblAltitude, lblHeading;
    public RectTransform compass;
    TGPlaneControl planeControl;
    public Sprite spt1x, spt2x, spt4x;
    public Image imageTime;
    public GameObject PauseMenu,minimap, mapIndication, mapAircraft, manche;
    public ClickSound clickSound;
    public float flownTime;
    private float minimapSize= 12500f;
    // Use this for initialization
    public void Start()
    {
        flownTime = 0;
        InvokeRepeating("findAircraft", 0.2f, 0.2f);
        FinishMissionCollider finishMissionCollider = FindObjectOfType<FinishMissionCollider>();
        // Without a FinishMissionCollider in the scene, the minimap sizing and control setup below
        // are skipped, but the aircraft poll already started keeps running.
        if (finishMissionCollider == null)
        {
            return;
        }

        minimap.GetComponent<RectTransform>().sizeDelta = new Vector2(minimapSize, minimapSize);
        // A stored Control of 0 means accelerometer steering, so the on-screen stick is hidden;
        // any other value shows it.
        if(PlayerPrefs.GetInt("Control") == 0)
        {
            JoystickManche.usingAccelerometer = true;
            manche.SetActive(false);
        }else
        {
            JoystickManche.usingAccelerometer = false;
            manche.SetActive(true);
        }

    }
    public void AbrirPause()
    {
        clickSound.PlayClickSound();
        TGTools.Ads.HideBanner();
        PauseMenu.SetActive(true);

    }
    void findAircraft()
    {
        planeControl = FindObjectOfType<TGPlaneControl>();
        if (planeControl != null)
        {
            CancelInvoke("findAircraft");
            
            InvokeRepeating("updateInfo",0.05f, 0.05f);
        }

    }
    void updateInfo()
    {
        if (planeControl == null)
        {
            return;
        }

        // Values are truncated, not rounded: an IAS of 350 shows 100, and an altimeterAltitude of
        // 12345 shows 1234.
        int speed = (int)(planeControl.IAS / 3.5f);
        int altitude = planeControl.altimeterAltitude / 10;
        int heading =(int) planeControl.transform.eulerAngles.y ;
        
        lblSpeed.text = speed.ToString();
        lblAltitude.text = altitude.ToString();
        lblHeading.text = heading.ToString();


    }
    public void addTime()
    {
        float t = Time.timeScale;
        // Cycles 1x to 2x to 4x and back to 1x; a scale of 0 also goes to 2x, and a scale above 4
        // is left unchanged.
        if(t <= 1)
        {
            imageTime.sprite = spt2x;
            Time.timeScale = 2;
        }else if(t <= 2)
        {
            imageTime.sprite = spt4x;
            Time.timeScale = 4;
        }else if(t <= 4)
        {
            imageTime.sprite = spt1x;
            Time.timeScale = 1;
        }
    }
    void OnApplicationFocus(bool focus) {
        if (!focus) AbrirPause();
     }
    private void Update()
    {
        
        if (planeControl != null && !planeControl.wheelsManager.grounded)
        {
            if (Time.deltaTime != 0 && Time.timeScale != 0)
            {
                // Dividing by timeScale turns scaled frame time back into real time: at 4x, a
                // deltaTime of 0.064 adds 0.016.
                flownTime += Time.deltaTime / Time.timeScale;
            }

        }
            
    }
}
