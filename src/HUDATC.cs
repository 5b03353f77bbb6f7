/*
 * Slides a stack of radio-exchange panels onto and off the screen and fills them with text for the
 * current dialog stage. Start parks every panel off to the left and polls every 0.2 s until an
 * aircraft exists. setDialog stores a stage and starts startDialog 3 s later; startDialog writes
 * both texts and sets the slide-in state, which LateUpdate then animates frame by frame. decision,
 * triggered by a panel answer, slides the panels out and queues the follow-up stage. While the
 * radio is toggled on, checkATCStatus picks stages from flight conditions every 120 s, using
 * one-shot can* flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDATC : MonoBehaviour
{
    public RectTransform[] atcButton;
    private Text[] txtButton;

    private AircraftInfo info;
    private TGPlaneControl planeControl;

    public CanvasScaler canvasScaler;

    /// <summary>
    /// Slide state machine read by LateUpdate; IN and OUT move the panels, and the *_ENDED states
    /// settle them and return to IDLE on the next frame.
    /// </summary>
    int ATC_STATE = 0;

    const int ATC_STATE_IDLE = 0;
    const int ATC_STATE_IN = 1;
    const int ATC_STATE_IN_ENDED = 2;
    const int ATC_STATE_OUT = 3;
    const int ATC_STATE_OUT_ENDED = 4;
    const int ATC_STATE_WAITING_ANSWER = 5;
    const int ATC_STATE_ONLY_INFO = 6;

    /// <summary>
    /// ATC_DIALOG is the stage currently on screen and the one decision reacts to; ATC_DIALOG_NEXT
    /// is the stage startDialog will show next.
    /// </summary>
    int ATC_DIALOG = 0;
    int ATC_DIALOG_NEXT = 0;

    const int ATC_DIALOG_1 = 100;
    const int ATC_DIALOG_1_1 = 101;
    const int ATC_DIALOG_2 = 200;
    const int ATC_DIALOG_2_1 = 201;
    const int ATC_DIALOG_2_2 = 202;
    const int ATC_DIALOG_3 = 300;
    const int ATC_DIALOG_4 = 400;
    const int ATC_DIALOG_5 = 500;

    /// <summary>
    /// Public so it can be passed to setDialogMissionComplete.
    /// </summary>
    public const int ATC_DIALOG_MISSION_COMPLETED = 1000;

    void Start()
    {
        if (atcButton == null)
        {
           
            return;
        }
        // Park distance is half a panel plus half the reference width plus the stagger of all
        // panels. For example, width 1920, panel 600 and two panels give 300 + 960 + 104 = 1364,
        // so panels wait at x = -1364. This reads atcButton[0], so the array must not be empty.
        float w = canvasScaler.referenceResolution.x;
        float bt_w = atcButton[0].sizeDelta.x;
        
        deslocMax = (bt_w / 2) + (w / 2) + (difImagemAngular * atcButton.Length);
        txtButton = new Text[atcButton.Length];
        for (int i = 0; i<atcButton.Length;i++)
        {
            desloc = atcButton[i].localPosition;
            desloc.x = -deslocMax;
            atcButton[i].localPosition = desloc;
            txtButton[i] = atcButton[i].GetComponentInChildren<Text>();
        }

        // Started by name with a 1 s delay; findAircraft cancels this repeat itself once an
        // aircraft is found.
        InvokeRepeating("findAircraft",1f,0.2f);
    }

    void findAircraft()
    {
        info = FindObjectOfType<AircraftInfo>();
        
        if (info != null)
        {
            planeControl = info.GetComponent<TGPlaneControl>();
            // Queues the take-off request stage without showing it; it appears only when setDialog
            // or checkATCStatus runs startDialog.
            ATC_DIALOG_NEXT = ATC_DIALOG_1;
            gameManager = FindObjectOfType<TGGameManager>();
            terrainScript = FindObjectOfType<TerrainScript>();
            finalPosition = finalPosition + terrainScript.transform.position;
            CancelInvoke("findAircraft");
        }
    }

    public void startDialog()
    {
        if (planeControl == null) planeControl = FindObjectOfType<TGPlaneControl>();
        ATC_STATE = ATC_STATE_IN;
        ATC_DIALOG = ATC_DIALOG_NEXT;
        
        //SET POINTS
        for (int i = 0; i < atcButton.Length; i++)
        {
            // Offsets panel i by i*52 from its parked x, so each panel sits further right than the
            // one before when the slide starts.
            desloc = atcButton[i].localPosition;
            desloc.x = desloc.x + (i*difImagemAngular);
            atcButton[i].localPosition = desloc;
        }


        // A temporary object is placed at the plane's origin and turned toward finalPosition. It
        // is unparented before reading, so localEulerAngles.y is the world yaw; a target due east
        // (+x) reads 90.
        GameObject point = new GameObject("toLookAtSomething");
        point.transform.parent = planeControl.transform;
        point.transform.localPosition = Vector3.zero;
        point.transform.LookAt(finalPosition);
        point.transform.parent = null;

        string heading = "" + (int)point.transform.localEulerAngles.y;
        Destroy(point);

        // Each stage uses txtButton[0] and [1], so at least two panels are needed.
        switch (ATC_DIALOG_NEXT)
        {
            case ATC_DIALOG_1:
                txtButton[0].text = "Ask for take off clearance";
                txtButton[1].text = info.aircraftName + " ready to takeoff";
                break;
            case ATC_DIALOG_1_1:
                txtButton[0].text = info.aircraftName + " cleared to takeoff runway "+ runwayOrigin+" climb and maintain desired altitude.";
                txtButton[1].text = "Acknowledge last transmission";
                break;
            case ATC_DIALOG_2:
                txtButton[0].text = info.aircraftName+ " contact "+cityOrigin+" departure at 127.6";
                txtButton[1].text = "Acknowledge handoff";
                break;
            case ATC_DIALOG_2_1:
                txtButton[0].text = cityOrigin+" departure, "+info.aircraftName+ " annouce takeoff";
                txtButton[1].text = cityOrigin + " departure, " + info.aircraftName+ " is climbing throught " + planeControl.altimeterAltitude+" for waypoint altitude.";
                break;
            case ATC_DIALOG_2_2:
                txtButton[0].text = info.aircraftName + " runway is heading "+ heading + ". Proceed on course, climb and maintain desired altitude.";
                txtButton[1].text = "Acknowledge Instruction";
                break;
            case ATC_DIALOG_3:
                txtButton[0].text = info.aircraftName +" runway is heading " + heading + ". Proceed on course, climb and maintain desired altitude.";
                txtButton[1].text = "Acknowledge Instruction";
               break;
            case ATC_DIALOG_4:
                txtButton[0].text = info.aircraftName + " cleared to land at runway";
                txtButton[1].text = cityDest+" tower, "+info.aircraftName+ " flying straight in, runway "+runwayDest+". Altimeter 2992.";
                break;
            case ATC_DIALOG_5:
                txtButton[0].text = cityDest + " tower, " + info.aircraftName + " landed, requesting taxi to gate.";
                txtButton[1].text = info.aircraftName + " taxi to gates now, leave the runway when able.";
                break;
            case ATC_DIALOG_MISSION_COMPLETED:
                txtButton[0].text = textoTitulo;
                txtButton[1].text = textoSubtitulo;
                // The mission-complete message leaves by itself after 8 s unless decision cancels
                // this first.
                Invoke("exitFromWindow", 8);
                break;
        }
    }



    void exitFromWindow()
    {
        CancelInvoke("exitFromWindow");
        ATC_STATE = ATC_STATE_OUT;
        // Closing the mission message chains the taxi stage only while the radio is on.
        if (atcOn)
        {
            setDialog(ATC_DIALOG_5);
        }
    }

    void LateUpdate()
    {
        // Slide speed is 4000 units per second; at 60 fps a panel moves about 66.7 per frame.
        float velocidade = 4000 * Time.deltaTime;
        switch (ATC_STATE)
        {
            case ATC_STATE_IN:
                for (int i = 0; i < atcButton.Length; i++)
                {
                    desloc = atcButton[i].localPosition;
                    if (i >= 1)
                    {
                        // Panel i is held while the previous panel is still left of -15% of the
                        // park distance (-204.6 for 1364). Once velocidade is zeroed it stays zero
                        // for the rest of the loop, so all later panels in the frame wait too.
                        velocidade = atcButton[i - 1].localPosition.x < -deslocMax*0.15f? 0 : velocidade;
                    }

                    float ynovo = i * difImagemAngular;
                    // Snaps to the target when one more double step would reach it, so the panel
                    // never overshoots; the last panel arriving ends the slide-in.
                    if (desloc.x + (velocidade * 2) >= ynovo)
                    {
                        desloc.x = ynovo;
                        if (i == atcButton.Length-1)
                        {
                            ATC_STATE = ATC_STATE_IN_ENDED;
                        }
                    }
                    else
                    {
                        desloc.x += velocidade;
                      
                    }
                    atcButton[i].localPosition = desloc;
                }
                break;
            case ATC_STATE_IN_ENDED:
                ATC_STATE = ATC_STATE_IDLE;
                break;


            case ATC_STATE_OUT:
                for (int i = 0; i < atcButton.Length; i++)
                {
                    desloc = atcButton[i].localPosition;
                    if (i >= 1)
                    {
                        // On the way out, a panel waits until the previous one passes 75% of the
                        // park distance, then all end at +deslocMax.
                        velocidade = atcButton[i - 1].localPosition.x < deslocMax * 0.75f? 0:velocidade;
                    }
                    if (desloc.x + (velocidade * 2) >= deslocMax)
                    {
                        desloc.x = deslocMax;
                        if (i == atcButton.Length - 1)
                        {
                            ATC_STATE = ATC_STATE_OUT_ENDED;
                        }
                    }
                    else
                    {
                        desloc.x += velocidade;
                    }
                    atcButton[i].localPosition = desloc;
                }
                break;
            case ATC_STATE_OUT_ENDED:
                // Moves every panel back to the left park spot so the next slide-in starts from
                // there.
                for (int i = 0; i < atcButton.Length; i++)
                {
                    desloc = atcButton[i].localPosition;
                    desloc.x = -deslocMax;
                    atcButton[i].localPosition = desloc;
                }
                ATC_STATE = ATC_STATE_IDLE;
                break;
        }
    }

    private bool atcOn = false;
    float deslocMax = 0;
    Vector3 desloc;
    TGGameManager gameManager;
    TerrainScript terrainScript;

    /// <summary>
    /// Horizontal stagger between neighbouring panels, used for parking, start offsets and slide-in
    /// targets.
    /// </summary>
    float difImagemAngular = 52;

    string cityOrigin = string.Empty;
    string cityDest = string.Empty;

    string runwayOrigin = "XXX";
    string runwayDest = "XXX";

    Vector3 finalPosition;

    /// <summary>
    /// One-shot gates for checkATCStatus. Each is cleared after its stage fires; canChangeRoute is
    /// raised by changeRoute or by answering stage 2_1 or 2_2.
    /// </summary>
    bool canAskTakeOff = true;
    bool canTakeOffAnnouce = true;
    bool canChangeRoute = false;
    bool canAskForLanding = true;


    public void atcOnOff()
    {
        atcOn = !atcOn;
        if (atcOn)
        {
            // Checks the first time after 0.1 s and then every 120 s until the radio is switched
            // off.
            InvokeRepeating("checkATCStatus",0.1f, 120);
        }
        else
        {
            CancelInvoke("checkATCStatus");
        }
    }

    public void checkATCStatus()
    {
        if (planeControl == null) planeControl = FindObjectOfType<TGPlaneControl>();
        if (planeControl == null) return;
        // Every gate that matches in one pass calls setDialog. The deferred start shows the stage
        // stored last.
        float distanciaDestino = Vector3.Distance(planeControl.transform.position, finalPosition);
        if (canAskTakeOff && planeControl.grounded)
        {
            setDialog(ATC_DIALOG_1);
            canAskTakeOff = false;
        }
        // Fires once the altimeter reading exceeds 100.
        if(canTakeOffAnnouce && planeControl.altimeterAltitude > 100)
        {
            setDialog(ATC_DIALOG_2);
            canAskTakeOff = false;
            canTakeOffAnnouce = false;
        }
        // This gate is not cleared here, so stage 3 is queued again on every pass until the
        // landing request clears canChangeRoute.
        if(canChangeRoute && canTakeOffAnnouce == false)
        {
            canAskTakeOff = false;
            canTakeOffAnnouce = false;
            setDialog(ATC_DIALOG_3);
        }
        // Within 5000 units of finalPosition, the landing stage fires once and closes every other
        // gate.
        if(distanciaDestino <= 5000 && canAskForLanding)
        {
            canAskTakeOff = false;
            canTakeOffAnnouce = false;
            canChangeRoute = false;
            canAskForLanding = false;
            setDialog(ATC_DIALOG_4);
        }
    }

    public void changeRoute()
    {
        canChangeRoute = true;
    }

    public void setDialogMissionComplete(int nextDialog, string titulo, string subtitulo)
    {
        // Stored for the ATC_DIALOG_MISSION_COMPLETED case of startDialog, which shows these
        // instead of fixed text.
        textoTitulo = titulo;
        textoSubtitulo = subtitulo;
        setDialog(nextDialog);
    }

    public void setDialog(int nextDialog)
    {
        // Only the stage is stored now; the 3 s delay lets an outgoing slide finish before
        // startDialog resets the state to IN.
        ATC_DIALOG_NEXT = nextDialog;
        Invoke("startDialog", 3);
    }

    string textoTitulo;
    string textoSubtitulo;

    public void decision(int decision)
    {
        // Any answer starts the slide-out at once. The stage on screen decides the follow-up: 1
        // leads to 1_1, and 2 leads to 2_1 and then 2_2.
        ATC_STATE = ATC_STATE_OUT;
        switch (ATC_DIALOG)
        {
            case ATC_DIALOG_1:
                setDialog(ATC_DIALOG_1_1);
                break;
            case ATC_DIALOG_1_1:
                break;
            case ATC_DIALOG_2:
                setDialog(ATC_DIALOG_2_1);
                break;
            case ATC_DIALOG_2_1:
                setDialog(ATC_DIALOG_2_2);
                canChangeRoute = true;
                break;
            case ATC_DIALOG_2_2:
                canChangeRoute = true;
                break;
            case ATC_DIALOG_3:
                break;
            case ATC_DIALOG_4:
                break;
            case ATC_DIALOG_MISSION_COMPLETED:
                CancelInvoke("exitFromWindow");
                if (atcOn)
                {
                    setDialog(ATC_DIALOG_5);
                }
                break;
        }
        
    }



}
