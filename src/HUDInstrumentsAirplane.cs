/*
 * Builds the three-instrument panel for the player's aircraft once it appears. Start polls
 * findAircraft every 0.2 s. When a TGPlaneControl is found, the cockpit type in its AircraftInfo
 * picks three instrument prefabs from Resources, and they are parented here, scaled and laid out
 * in a row before the poll is cancelled. move then shows or hides the row, deferring once through
 * RemoveOnDelay if the instruments do not exist yet.
 */
using UnityEngine;
using TMPro;

using UnityEngine.UI;

public class HUDInstrumentsAirplane : MonoBehaviour
{
    RectTransform instrument0,  instrument1, instrument2, myRect;
    TGPlaneControl planeControl;
    Vector3 desloc0,desloc1,desloc2;
    bool instrumentsUp;
    public float deslocX;
    
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("findAircraft", 0.2f, 0.2f);
    }
    void findAircraft()
    {
        

        planeControl = FindObjectOfType<TGPlaneControl>();
        if (planeControl != null)
        {
            
            myRect = GetComponent<RectTransform>();

            AircraftInfo info = planeControl.GetComponent<AircraftInfo>();
            
            GameObject instrument0_ = null;
            GameObject instrument1_ = null;
            GameObject instrument2_ = null;

            // JOYSTICK_AIRBUS and JOYSTICK_BOEING each get their own prefab trio; every other
            // cockpit type falls back to the three CSA_ prefabs.
            if (info.cockpitType == JoystickCockpit.JOYSTICK_AIRBUS)
            {
                instrument0_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/LEARJET_ALT_SPEED"));
                instrument1_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/LEARJET_GPS_ENGINE"));
                instrument2_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/BOEING_COMPASS"));
            }
            else if (info.cockpitType == JoystickCockpit.JOYSTICK_BOEING)
            {
                instrument0_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/BOEING_ALT_SPEED"));
                instrument1_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/BOEING_COMPASS"));
                instrument2_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/BOEING_ENGINE"));
            }
            else
            {
                instrument0_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/CSA_SPEED"));
                instrument1_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/CSA_ALTIMETER"));
                instrument2_ = (GameObject)Instantiate(Resources.Load("AircraftCreator/CommonItens/CSA_INC"));
            }

            instrument0 = instrument0_.GetComponent<RectTransform>();
            instrument1 = instrument1_.GetComponent<RectTransform>();
            instrument2 = instrument2_.GetComponent<RectTransform>();

            float canvasWidth = myRect.rect.width;

            float centro = canvasWidth / 2;

            float w0 = instrument0.rect.width;
            
            float w1 = instrument1.rect.width;
            float w2 = instrument2.rect.width;
            // Spacing is 1.6 times the widest instrument: widths 100, 120 and 80 give 192, so the
            // row sits at centro - 192, centro and centro + 192.
            float widthMax = w0 > w1 ? w0 : w1;
            widthMax = widthMax > w2 ? widthMax : w2;
            widthMax *= 1.6f;
            
            
             ///Instruments
              instrument0.transform.SetParent(gameObject.transform);
              instrument1.transform.SetParent(gameObject.transform);
              instrument2.transform.SetParent(gameObject.transform);

            // Scale and position are set after parenting, so both are taken relative to this
            // panel's transform.
            float sc = 1.5f;
            instrument0.transform.localScale = new Vector3(sc, sc, sc);
            instrument1.transform.localScale = new Vector3(sc, sc, sc);
            instrument2.transform.localScale = new Vector3(sc, sc, sc);

            float deslY = 0;
            // A pivot y of 0 anchors each instrument by its bottom edge, so the shared deslY of 0
            // bottom-aligns the row whatever the instrument heights.
            instrument0.pivot = new Vector2(instrument0.pivot.x, 0);
            instrument1.pivot = new Vector2(instrument1.pivot.x, 0);
            instrument2.pivot = new Vector2(instrument2.pivot.x, 0);
              
              instrument0.transform.localPosition = new Vector3(centro - widthMax, deslY, 0);
              instrument1.transform.localPosition = new Vector3(centro, deslY, 0);
              // The third instrument keeps its own z, while the other two are placed at z 0.
              instrument2.transform.localPosition = new Vector3(centro + widthMax,deslY, instrument2.transform.localPosition.z);

            deslocX = canvasWidth;

            CancelInvoke("findAircraft");

        }
    }
    public void RemoveOnDelay()
    {
        // The deferred apply runs only once; if the instruments are still missing after 0.2 s,
        // nothing is applied until move is called again.
        if (instrument0 == null)
        {
            return;
        }
        instrument0.gameObject.SetActive(!instrumentsUp);
        instrument1.gameObject.SetActive(!instrumentsUp);
        instrument2.gameObject.SetActive(!instrumentsUp);
    }
    public void move(bool up)
    {
        // Passenger and cockpit camera views leave both the instruments and the stored flag
        // untouched.
        if (GameCamera.isCameraPassanger)
            return;
        if (GameCamera.isCameraCockpit)
            return;

        instrumentsUp = up;

        if (instrument0 == null)
        {
            Invoke("RemoveOnDelay", 0.2f);
            return;
        }


        // up = true hides the row and up = false shows it.
        instrument0.gameObject.SetActive(!instrumentsUp);
        instrument1.gameObject.SetActive(!instrumentsUp);
        instrument2.gameObject.SetActive(!instrumentsUp);

    }
}
