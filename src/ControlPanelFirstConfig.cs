/*
 * A control layout picker shown with gameplay frozen. The player steps through modes 0 to 3, and
 * each mode ties MissionController.controlMode to an arrangement of the aileron, elevator,
 * throttle and rudder images over four fixed slots. Every arrow press saves the mode under Control
 * at once and plays a short slide of the background. done closes the panel, reapplies the saved
 * mode, shows the joysticks, resumes time and resets both sticks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ControlPanelFirstConfig : MonoBehaviour {

    public GameObject[] joysticks;
    public RectTransform Aileron;
    public RectTransform Elevator;
    public RectTransform Trote;
    public RectTransform Rudder;
    /// <summary>
    /// These four slot positions are copied in Start from the images' initial places. Each mode
    /// reassigns the images among them, so Start must run before anything moves the images.
    /// </summary>
    Vector3 RightSide;
    Vector3 RightTop;
    Vector3 LeftTop;
    Vector3 LeftSide;
    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject ControlBG;
    public Text numberMode;
    Button leftbutton;
    Button rightbutton;
    public Joystick3DRight rightControl;
    public Joystick3DLeft leftControl;
    public int Modes;
    public GameObject painelConfig;

    // Use this for initialization
    void Start()
    {
        RightSide = Aileron.position;
        RightTop = Elevator.position;
        LeftTop = Trote.position;
        LeftSide = Rudder.position;
        leftbutton = leftArrow.GetComponent<Button>();
        rightbutton = rightArrow.GetComponent<Button>();
        // PlayerPrefs returns 0 when Control was never saved, so a first run starts in mode 0,
        // shown as 1. A value outside 0..3 matches no branch in ChangeImagePosByModes and leaves
        // the layout and controlMode as they were.
        Modes = PlayerPrefs.GetInt("Control");
        numberMode.text = (Modes + 1).ToString();
        ChangeImagePosByModes();
        if (Modes == 0)
        {
            leftArrow.SetActive(false);
        }
        if (Modes == 3)
        {
            rightArrow.SetActive(false);
        }
        // Joysticks stay hidden until done, so they can't be used during setup.
        for (int i = 0; i < joysticks.Length; i++)
        {
            joysticks[i].SetActive(false);
        }
        // Gameplay stays frozen while the panel is open; done sets the time scale back to 1.
        Time.timeScale = 0;
        
    }
    public void RightArrow()
    {
        // This guard keeps the mode at most 3, and the right arrow is hidden once 3 is reached.
        // The save below runs even when nothing changed.
        if (Modes < 3)
        {
            Modes++;
            leftArrow.SetActive(true);
            StartCoroutine(RightAnim());
        }
        if (Modes == 3)
        {
            rightArrow.SetActive(false);
        }
        PlayerPrefs.SetInt("Control", Modes);
        PlayerPrefs.Save();
    }
    public void LeftArrow()
    {
        if (Modes > 0)
        {
            Modes--;
            rightArrow.SetActive(true);
            StartCoroutine(LeftAnim());
        }
        if (Modes == 0)
        {
            leftArrow.SetActive(false);
        }
        PlayerPrefs.SetInt("Control", Modes);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The layout switches immediately, and the number label changes at the 0.3 s midpoint of a
    /// slide to x = -20 and back. Time is unfrozen for the slide because WaitForSeconds counts
    /// scaled time and would never finish at timeScale 0. Both buttons are disabled so that a
    /// second press can't start another coroutine that refreezes time mid-slide.
    /// </summary>
    IEnumerator LeftAnim()
    {
        ChangeImagePosByModes();
        leftbutton.enabled = false;
        rightbutton.enabled = false;
        Time.timeScale = 1;
        iTween.MoveTo(ControlBG, iTween.Hash("x", -20f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        numberMode.text = (Modes + 1).ToString();
        iTween.MoveTo(ControlBG, iTween.Hash("x", 0f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        leftbutton.enabled = true;
        rightbutton.enabled = true;
        Time.timeScale = 0;
    }
    /// <summary>
    /// Mirrors LeftAnim, but the slide goes to x = +20.
    /// </summary>
    IEnumerator RightAnim()
    {
        ChangeImagePosByModes();
        leftbutton.enabled = false;
        rightbutton.enabled = false;
        Time.timeScale = 1;
        iTween.MoveTo(ControlBG, iTween.Hash("x", 20f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        numberMode.text = (Modes + 1).ToString();
        iTween.MoveTo(ControlBG, iTween.Hash("x", 0f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        leftbutton.enabled = true;
        rightbutton.enabled = true;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Mode 1 (DefaultMode) puts every image back in its starting slot. Mode 0 swaps only elevator
    /// and throttle, mode 3 swaps only aileron and rudder, and mode 2 swaps both pairs.
    /// </summary>
    public void ChangeImagePosByModes()
    {
        if (Modes == 0)
        {
            MissionController.controlMode = MissionController.ControlMode.MirrorDefaultVariation;
            Aileron.position = RightSide;
            Elevator.position = LeftTop;
            Trote.position = RightTop;
            Rudder.position = LeftSide;
        }
        else if (Modes == 1)    
        {
            MissionController.controlMode = MissionController.ControlMode.DefaultMode;
            Rudder.position = LeftSide;
            Elevator.position = RightTop;
            Trote.position = LeftTop;
            Aileron.position = RightSide;
        }
        else if (Modes == 2)
        {
            MissionController.controlMode = MissionController.ControlMode.MirrorDefault;
            Rudder.position = RightSide;
            Trote.position = RightTop;
            Elevator.position = LeftTop;
            Aileron.position = LeftSide;
        }
        else if (Modes == 3)
        {
            MissionController.controlMode = MissionController.ControlMode.DefaultVariation;
            Aileron.position = LeftSide;
            Trote.position = LeftTop;
            Elevator.position = RightTop;
            Rudder.position = RightSide;
        }
    }

    public void done()
    {
        painelConfig.SetActive(false);
        for (int i = 0; i < joysticks.Length; i++)
        {
            joysticks[i].SetActive(true);
        }
        // The mode is read back from the preference, which every arrow press has already saved. It
        // maps to the same control modes as ChangeImagePosByModes, and a value outside 0..3 leaves
        // controlMode unchanged.
        int mode = PlayerPrefs.GetInt("Control");
        if (mode == 0)
        {
            MissionController.controlMode = MissionController.ControlMode.MirrorDefaultVariation;
        }
        else if (mode == 1)
        {
            MissionController.controlMode = MissionController.ControlMode.DefaultMode;
        }
        else if (mode == 2)
        {
            MissionController.controlMode = MissionController.ControlMode.MirrorDefault;
        }
        else if (mode == 3)
        {
            MissionController.controlMode = MissionController.ControlMode.DefaultVariation;
        }
        Time.timeScale = 1;
        leftControl.ResetJoy();
        rightControl.ResetJoy();
    }
}
