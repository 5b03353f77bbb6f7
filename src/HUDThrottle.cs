/*
 * Drives the throttle HUD and feeds the joystick throttle into the aircraft. Start polls
 * findAircraft every 0.2 s and, on the first five runs counted in PlayerPrefs, starts a tutorial
 * hint. Once a TGPlaneControl is found, the lever art is chosen for one, two or four turbines, and
 * updateThrottle takes over on a 0.1 s repeat. updateThrottle animates the levers, scales the
 * throttle by the share of running engines and sets reverse. On the first push above 0.1, it also
 * hands the tutorial from the throttle hint to the gyro hint.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class HUDThrottle : MonoBehaviour
{


    public AirplaneController airplaneController;
    public Sprite throttle1, throttle2, throttle4, lever1, lever2, lever4;
    public Image[] barLever1, barLever2, barLever4;
    public Image lever, throttleBkg;

    public Slider slider;
    TGPlaneControl aircraft;
    TurbineManager[] turbines;
    Vector3[] leversFirstPosition;
    Vector3 desloc;
    float[] valores;
    public HUDEngine engineHud;
    ReverseManager reverseManager;
    AircraftInfo info;

    /// <summary>
    /// When true, updateThrottle stops copying the joystick into throttlePosition and pins the
    /// joystick at 0.5. throttlePosition then keeps its last value or whatever value is set from
    /// outside.
    /// </summary>
    [HideInInspector]
    public bool isAutoPilot = false;

    [HideInInspector]
    public float throttlePosition;
    //Tutorial 
    public GameObject phantomTuto, gyroTuto;
    RectTransform gyroTutoRectTransform;
    public Sprite GyroImagePC;

    [HideInInspector]
    public GameObject newPhantom;

    /// <summary>
    /// Becomes true once the throttle tutorial is finished or skipped, so the gyro hint starts at
    /// most once.
    /// </summary>
    bool onetime = false;
    bool execute;
    bool stateanim = false;
    RectTransform newPhantomRect;

    // Use this for initialization
    public void Start()
    {
        InvokeRepeating("findAircraft", 0.2f, 0.2f);


        // Tutorial raises the stored counter each time, so the hints appear on at most five
        // starts.
        if (PlayerPrefs.GetInt("Tutorial") < 5)
        {
            Tutorial();
            if (!TGTools.isMobilePlatform())
            {
                gyroTuto.GetComponent<Image>().sprite = GyroImagePC;
                gyroTuto.GetComponent<Image>().SetNativeSize();
            }

            InvokeRepeating("Tutorial1", 0.5f, 2.5f);
            InvokeRepeating("Tutorial1Position", 0.5f, 0.05f);
        }else
        {
            onetime = true;
        }




    }
    void Tutorial()
    {

        int tut = PlayerPrefs.GetInt("Tutorial");

        tut += 1;

        PlayerPrefs.SetInt("Tutorial", tut);

        newPhantom = Instantiate(phantomTuto, phantomTuto.transform.position, Quaternion.identity);
        newPhantom.transform.SetParent(phantomTuto.transform, true);


        newPhantom.transform.localScale = new Vector3(1, 1, 1);

        newPhantom.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);

        newPhantomRect = newPhantom.GetComponent<RectTransform>();
        newPhantomRect.localPosition = Vector3.zero;

    }
    void Tutorial1Position()
    {
        // The phantom climbs 1% of the background height every 0.05 s and jumps back to zero once
        // above 85%, about 4.3 s per sweep.
        float wh = throttleBkg.rectTransform.sizeDelta.y / 100f;
        newPhantomRect.localPosition = new Vector3(newPhantomRect.localPosition.x, newPhantomRect.localPosition.y + wh, newPhantomRect.localPosition.z);
        if (newPhantomRect.localPosition.y > throttleBkg.rectTransform.sizeDelta.y * 0.85f)
        {
            newPhantomRect.localPosition = Vector3.zero;
        }
    }
    void Tutorial1()
    {
        execute = true;

    }
    void Tuto2()
    {

        // Moving any stick axis past 0.2 in either direction ends the gyro hint.
        if (airplaneController.inputAileron > 0.2 || airplaneController.inputElevator > 0.2 || airplaneController.inputRudder > 0.2 ||
          airplaneController.inputAileron < -0.2 || airplaneController.inputElevator < -0.2 || airplaneController.inputRudder < -0.2)
        {

            gyroTuto.SetActive(false);
            CancelInvoke("Tuto2");
            CancelInvoke("Tuto2Rotation");
        }

    }
    void Tuto2Rotation()
    {
        // Euler z comes back in the range 0 to 360, so angles above 180 are shifted down: 350
        // becomes -10.
        float angle = gyroTutoRectTransform.localEulerAngles.z > 180 ? gyroTutoRectTransform.localEulerAngles.z - 360 : gyroTutoRectTransform.localEulerAngles.z;

        // Direction flips once the angle passes 20 or -20, and at one degree per 0.05 s tick the
        // hint rocks between about -21 and 21 degrees.
        stateanim = stateanim == true && angle > 20 ? false : stateanim == false && angle < -20 ? true : stateanim;

        if (stateanim == true)
        {
            gyroTutoRectTransform.Rotate(0, 0, 1);
        }
        else
        {
            gyroTutoRectTransform.Rotate(0, 0, -1);
        }

    }

    void findAircraft()
    {
        aircraft = FindObjectOfType<TGPlaneControl>();
        if (aircraft != null)
        {

            turbines = aircraft.GetComponentsInChildren<TurbineManager>();
            airplaneController = aircraft.GetComponent<AirplaneController>();
            reverseManager = aircraft.GetComponent<ReverseManager>();
            info = aircraft.GetComponent<AircraftInfo>();
            // CARGUEIRO and WW2 types get no reverse range on the slider; other types can go down
            // to -0.2.
            if (info.aircraftType == AircraftBuilder.AircraftPadrao.CARGUEIRO || info.aircraftType == AircraftBuilder.AircraftPadrao.WW2)
            {
                slider.minValue = 0;
            }
            else
            {
                slider.minValue = -0.2f;
            }
            int turbineCount = turbines.Length;
            // Only counts of 4, 2 and 1 are laid out. Each branch disables the other sets' bar
            // images and records the starting positions of its own bars.
            if (turbineCount == 4)
            {
                barLever1[0].enabled = false;
                barLever2[0].enabled = false;
                barLever2[1].enabled = false;


                leversFirstPosition = new Vector3[4];

                for (int i = 0; i < leversFirstPosition.Length; i++)
                {
                    leversFirstPosition[i] = barLever4[i].rectTransform.localPosition;
                }

                throttleBkg.sprite = throttle4;
                lever.sprite = lever4;
            }
            if (turbineCount == 2)
            {
                barLever1[0].enabled = false;
                barLever4[0].enabled = false;
                barLever4[1].enabled = false;
                barLever4[2].enabled = false;
                barLever4[3].enabled = false;

                leversFirstPosition = new Vector3[2];


                for (int i = 0; i < leversFirstPosition.Length; i++)
                {
                    leversFirstPosition[i] = barLever2[i].rectTransform.localPosition;
                }
                throttleBkg.sprite = throttle2;
                lever.sprite = lever2;
            }
            if (turbineCount == 1)
            {

                barLever2[0].enabled = false;
                barLever2[1].enabled = false;
                barLever4[0].enabled = false;
                barLever4[1].enabled = false;
                barLever4[2].enabled = false;
                barLever4[3].enabled = false;

                leversFirstPosition = new Vector3[1];


                for (int i = 0; i < leversFirstPosition.Length; i++)
                {
                    leversFirstPosition[i] = barLever1[i].rectTransform.localPosition;
                }
                throttleBkg.sprite = throttle1;
                lever.sprite = lever1;
            }


            throttleBkg.SetNativeSize();

            lever.SetNativeSize();

            // At zero throttle, the levers sit these many units from their start, and the offset
            // shrinks linearly to zero at full throttle. With two levers at throttle 0.5, the
            // offsets are -10 and 5.
            if (leversFirstPosition.Length == 4)
            {
                valores = new float[] { -20, -10, 10, 20 };
            }
            else if (leversFirstPosition.Length == 2)
            {
                valores = new float[] { -20, 10 };
            }
            else if (leversFirstPosition.Length == 1)
            {
                valores = new float[] { 0 };
            }




            InvokeRepeating("updateThrottle", 0.1f, 0.1f);
            CancelInvoke("findAircraft");
        }
    }
    void updateThrottle()
    {
        if (leversFirstPosition == null)
        {
            return;
        }
        // The lever shrinks as throttle rises, from scale 1 at zero throttle to 0.7 at full
        // throttle.
        desloc = lever.rectTransform.localScale;
        desloc.x = 1.0f - Joystick3DLeft.JoyThrottle * 0.3f;
        desloc.y = 1.0f - Joystick3DLeft.JoyThrottle * 0.3f;
        lever.rectTransform.localScale = desloc;

        for (int i = 0; i < leversFirstPosition.Length; i++)
        {
            // Positions are always written to barLever4 and copied to barLever2 or barLever1 for
            // those counts, so barLever4 needs at least as many entries as there are levers.
            desloc = barLever4[i].rectTransform.anchoredPosition;
            desloc.x = leversFirstPosition[i].x + valores[i] * (1.0f - Joystick3DLeft.JoyThrottle);
            barLever4[i].rectTransform.anchoredPosition = desloc;

            if (leversFirstPosition.Length == 2)
            {
                barLever2[i].rectTransform.anchoredPosition = desloc;
            }
            if (leversFirstPosition.Length == 1)
            {
                barLever1[i].rectTransform.anchoredPosition = desloc;
            }
            desloc = barLever4[i].rectTransform.localScale;
            desloc.x = 1.0f - Joystick3DLeft.JoyThrottle * 0.3f;
            // Bar height follows the throttle directly, so a negative reverse throttle gives a
            // negative vertical scale.
            desloc.y = Joystick3DLeft.JoyThrottle;
            barLever4[i].rectTransform.localScale = desloc;

            if (leversFirstPosition.Length == 2)
            {
                barLever2[i].rectTransform.localScale = desloc;
            }
            if (leversFirstPosition.Length == 1)
            {
                barLever1[i].rectTransform.localScale = desloc;
            }
        }


        int enginesRunning = 0;
        for (int i = 0; i < engineHud.turbines.Length; i++)
        {
            enginesRunning = engineHud.engineOn[i] == true ? enginesRunning + 1 : enginesRunning;
        }

        float unit = 1.0f / engineHud.turbines.Length;
        // result is the share of running engines: 3 of 4 gives 0.75. With none running, including
        // a zero-length turbines array, it is 0.
        float result = enginesRunning == 0 ? 0 : unit * enginesRunning;

        // Reverse engages at -0.1 or below and releases only above 0, so between -0.1 and 0 the
        // last state stays.
        if (Joystick3DLeft.JoyThrottle <= -0.1f)
        {
            reverseManager.setReverseStatus(true);
        }else if (Joystick3DLeft.JoyThrottle > 0)
        {
            reverseManager.setReverseStatus(false);
        }

        if (isAutoPilot == false)
        {
            throttlePosition = Joystick3DLeft.JoyThrottle;
        }
        else
        {
            Joystick3DLeft.JoyThrottle = 0.5f;
        }

        // The final throttle is position times engine share: 0.8 with half the engines on gives
        // 0.4.
        airplaneController.throttle = (throttlePosition) * result;

        if (Joystick3DLeft.JoyThrottle > 0.1)
        {
            // The first push above 0.1 ends the phantom hint and starts the gyro hint, once per
            // run.
            if (onetime == false)//tuto
            {
                CancelInvoke("Tutorial1");
                CancelInvoke("Tutorial1Position");
                onetime = true;
                Destroy(newPhantom);
                gyroTutoRectTransform = gyroTuto.GetComponent<RectTransform>();
                InvokeRepeating("Tuto2", 0.5f, 2f);
                InvokeRepeating("Tuto2Rotation", 0.5f, 0.05f);
            }
        }



    }
    public void changing(int status)
    {
        // A negative status with a negative throttle clamps the throttle to 0 and releases
        // reverse; any status of 0 or above changes nothing.
        bool frontThrottle = status >= 0 ? true : false;
        if (frontThrottle == false)
        {
            if (Joystick3DLeft.JoyThrottle < 0)
            {
                Joystick3DLeft.JoyThrottle = 0;
                reverseManager.setReverseStatus(false);
            }
        }
    }
}
