/*
 * Tracks the current mission's goals and runs the mission HUD and completion flow. Start clears
 * the time scale and hides every display. loadMission copies the goal types and their required
 * counts from TGGameManager.currentMission into parallel arrays. MissionGenerate then shows one
 * display per goal and spawns target prefabs for the object-based goals. MissionsColliders reports
 * progress through CheckMissionIsCompleted, and a completed set runs the CompleteFeedback
 * coroutine; BtnTryToLand then swaps in a single landing goal whose completion finishes the
 * mission through TGGameManager. auxTimeScale is shared by the pause-like methods to save and
 * restore Time.timeScale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class MissionController : MonoBehaviour
{
    // Configuração de controle inicial
    public static ControlMode controlMode = ControlMode.DefaultMode;

    public enum ControlMode
    {
        DefaultMode,
        DefaultVariation,
        MirrorDefault,
        MirrorDefaultVariation
    }

    [Header("Description TextPanel")]
    public GameObject panelDescription;
    public Texture[] panelDescriptionImgs;
    public GameObject panelDescriptionBtn;

    //Text de manobra realizada
    public GameObject manouverText;

    [Header("mission Info")]
    public GameObject[] manouverDisplay;
    public Text[] manouverName;
    public Text[] manouverTime;
    public Sprite[] starCompletedImg;
    public GameObject[] starCompletedBtn;
    public GameObject[] manouverPrefs;
    public GameObject MissionCompleteFeedback;
    public GameObject MissionCompletePanel;
    public GameObject fireWorkParticle;
    public bool manouversCompleteds;
    public bool missionCompleted;
    public GameObject MissionCompleteIsLanded;
    /// <summary>
    /// Time scale saved before slowing or pausing, restored by BtnTryToLand and BtnClose.
    /// </summary>
    float auxTimeScale;

    TGGameManager tggm;

    /// <summary>
    /// idMission and xTime are parallel to currentMission.missionTypes and missionQuantity, so slot
    /// i also selects manouverDisplay[i], manouverName[i], manouverTime[i] and starCompletedBtn[i];
    /// those arrays must be at least this long.
    /// </summary>
    public void loadMission()
    {
        // Inicializa a lista de missões baseado na missão atual no gerenciador
        idMission = new int[TGGameManager.currentMission.missionTypes.Count];
        xTime = new int[idMission.Length];
        for (int i = 0; i < idMission.Length; i++)
        {
            idMission[i] = (int)TGGameManager.currentMission.missionTypes[i];
            xTime[i] = TGGameManager.currentMission.missionQuantity[i];
        }
    }

    bool isLanded;

    // Lista de missões
    private int[] idMission; // Id da manobra mapeado para o tipo de missão



    // Contadores de missões
    private int[] xTime;
    /// <summary>
    /// Progress counters, indexed like idMission but fixed at five slots; they are zeroed only in
    /// ManouversCompleted.
    /// </summary>
    private int[] xCompleted = new int[5];

    void Start()
    {
        tggm = FindObjectOfType<TGGameManager>();


        // Time.timeScale is global, so it is set back to 1 in case a pause or the 0.1 slow motion
        // of CompleteFeedback left it changed.
        Time.timeScale = 1;
        // Esconde os displays de manobras que não serão utilizados
        for (int i = 0; i < manouverDisplay.Length; i++)
        {
            manouverDisplay[i].SetActive(false);
        }

        // Must run before MissionGenerate, which reads idMission and xTime.
        loadMission();

        MissionGenerate();
        TGTools.Ads.ShowBanner();
    }

    //generates objects if mission is found
    public void MissionGenerate()
    {
        for (int i = 0; i < idMission.Length; i++)
        {
            // An id of 0 marks an unused slot; ManouversCompleted zeroes every slot except the
            // first.
            if (idMission[i] > 0)
            {
                manouverDisplay[i].SetActive(true);
                starCompletedBtn[i].GetComponent<Image>().sprite = starCompletedImg[0];
                manouverName[i].text = missionDescription(idMission[i]);
                manouverTime[i].text = xCompleted[i] + "/" + xTime[i];
                // Types from PassBehindPole onward are physical targets, one spawned per required
                // count. The prefab index is the id minus PassBehindPole, so manouverPrefs must
                // follow the enum order from there; an id two past PassBehindPole uses
                // manouverPrefs[2].
                if (idMission[i] >= (int)DefinitionMission.MissionType.PassBehindPole)
                {
                    for (int j = 0; j < xTime[i]; j++)
                    {
                        int posx = 0;
                        int posy = 0;
                        int posz = 0;
                        // The int overload of Random.Range excludes its maximum, so x falls in
                        // 1000..1499 and z in -200..499.
                        posx = UnityEngine.Random.Range(1000, 1500);
                        // Only the types other than pole and goal are lifted to a height of
                        // 150..349; poles and goals stay at y = 0.
                        if ((idMission[i] != (int)DefinitionMission.MissionType.PassBehindPole) && (idMission[i] != (int)DefinitionMission.MissionType.Square))//balao e ring somente
                        {
                            posy = UnityEngine.Random.Range(150, 350);
                        }
                        posz = UnityEngine.Random.Range(-200, 500);
                        GameObject missionobj = Instantiate(manouverPrefs[idMission[i] - (int)DefinitionMission.MissionType.PassBehindPole], new Vector3(posx, posy, posz), Quaternion.Euler(0, 0, 0));
                        // A random yaw of 0 to 180 degrees varies the direction from which each
                        // target must be passed.
                        missionobj.transform.Rotate(0, UnityEngine.Random.Range(0f, 180f), 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the floating text 500 units ahead of the plane and sets the same text on the object
    /// and on its first child. Both font sizes are multiplied by the plane's distance from the
    /// world origin, cast to int and divided by 40 in integer division. For example, a distance of
    /// 1234.7 gives 1234 / 40 = 30, and any distance under 40 gives a factor of 0.
    /// </summary>
    public void colliderComplete(string name)
    {
        TGPlaneControl planecontrol = FindObjectOfType<TGPlaneControl>();
        GameObject textObject = Instantiate(manouverText, planecontrol.transform.position, planecontrol.transform.rotation);
        textObject.transform.Translate(Vector3.forward * 500);
        textObject.GetComponent<ManouverTextManager>().setTexto(name);
        textObject.transform.GetChild(0).GetComponent<ManouverTextManager>().setTexto(name);
        textObject.GetComponent<TextMesh>().fontSize *= (int)Vector3.Distance(planecontrol.transform.position, Vector3.zero) / 40;
        textObject.transform.GetChild(0).GetComponent<TextMesh>().fontSize *= (int)Vector3.Distance(planecontrol.transform.position, Vector3.zero) / 40;
    }

    //HUD DISPLAY
    public void CheckMissionIsCompleted(int id)
    {
        int completedCount = 0;
        for (int i = 0; i < idMission.Length; i++)
        {
            if (idMission[i] == id)
            {
                if (xCompleted[i] < xTime[i])
                {
                    xCompleted[i]++;
                }
                manouverTime[i].text = xCompleted[i] + "/" + xTime[i];


                if (xCompleted[i] >= xTime[i])
                {
                    starCompletedBtn[i].GetComponent<Image>().sprite = starCompletedImg[1];
                }
            }
            if (xCompleted[i] >= xTime[i])
            {
                completedCount++;
                // This can reach idMission.Length only on the last iteration, so it fires at most
                // once per call.
                if (completedCount >= idMission.Length)
                {
                    // In the first phase, completion shows the result and flags PauseScript so
                    // that leaving through the pause menu finishes the mission. In the landing
                    // phase it marks the landing and delays the feedback by 1.5 s.
                    if (!manouversCompleteds)
                    {
                        MissionCompleted();
                        PauseScript.missionCompleted = true;

                    }
                    else
                    {
                        isLanded = true;
                        Invoke("MissionCompleted", 1.5f);
                    }

                }
            }
        }
    }
    /// <summary>
    /// Restores the time scale saved before CompleteFeedback's slow motion, then switches to the
    /// landing goal one scaled second later.
    /// </summary>
    public void BtnTryToLand()
    {
        Time.timeScale = auxTimeScale;
        MissionCompletePanel.SetActive(false);
        Invoke("ManouversCompleted",1f);
    }
    public void BtnGoToMenu()
    {
        // isLanded tells the manager whether the landing phase was completed.
        tggm.FinishMission(true, isLanded);
    }
    void MissionCompleted()
    {
        StartCoroutine(CompleteFeedback());
    }
    /// <summary>
    /// WaitForSeconds uses scaled time. The coroutine shows the panel with either the first-phase
    /// or the landed variant, animates its scale, then slows time to 0.1 so the panel stays up
    /// while play continues slowly. In the landed case it restores normal speed and returns to the
    /// menu after 3 s.
    /// </summary>
    IEnumerator CompleteFeedback()
    {
        yield return new WaitForSeconds(1);
        MissionCompleteFeedback.SetActive(false);
        MissionCompleteIsLanded.SetActive(false);
        MissionCompletePanel.SetActive(true);

        if (!isLanded)
        {
            MissionCompleteFeedback.SetActive(true);
            iTween.ScaleTo(MissionCompleteFeedback, iTween.Hash("Scale", new Vector3(1, 1, 1), "time", 0.3f, "easeType", iTween.EaseType.spring));
        }
        else if (isLanded)
        {
            // Cleared so that a later exit through the pause menu takes the plain menu path rather
            // than calling FinishMission with landed set to false.
            PauseScript.missionCompleted = false;
            MissionCompleteIsLanded.SetActive(true);
            iTween.ScaleTo(MissionCompleteIsLanded, iTween.Hash("Scale", new Vector3(1, 1, 1), "time", 0.3f, "easeType", iTween.EaseType.spring));
        }
        yield return new WaitForSeconds(0.3f);
        auxTimeScale = Time.timeScale;
        Time.timeScale = 0.1f;
        if (isLanded)
        {
            Time.timeScale = 1;
            yield return new WaitForSeconds(3);
            BtnGoToMenu();
        }
    }
    /// <summary>
    /// Wipes every slot and sets manouversCompleteds, so the next full completion is treated as the
    /// landing. Slot 0 becomes LandAircraft with a count of 1 before the displays are rebuilt.
    /// </summary>
    public void ManouversCompleted()
    {
        Debug.Log("ALL MISSIONS ARE COMPLETED");
        for (int j = 0; j < idMission.Length; j++)
        {
            manouverDisplay[j].SetActive(false);
            xTime[j] = 0;
            xCompleted[j] = 0;
            idMission[j] = 0;
        }
        manouversCompleteds = true;

        idMission[0] = (int)DefinitionMission.MissionType.LandAircraft;

        xTime[0] = 1;



        MissionGenerate();
    }

    /// <summary>
    /// Unknown ids log an error and return a fallback label instead of throwing.
    /// </summary>
    private string missionDescription(int id)
    {
        string missionResult = string.Empty;

        if (id == (int)DefinitionMission.MissionType.Loop)
        {
            missionResult = "Loop";
        }
        else if (id == (int)DefinitionMission.MissionType.InvertedLoop)
        {
            missionResult = "Outside Loop";
        }
        else if (id == (int)DefinitionMission.MissionType.BarrelRoll)
        {
            missionResult = "Barrel Roll";
        }
        else if (id == (int)DefinitionMission.MissionType.Roll)
        {
            missionResult = "Aileron Roll";
        }
        else if (id == (int)DefinitionMission.MissionType.HalfCuban)
        {
            missionResult = "Half Cuban";
        }
        else if (id == (int)DefinitionMission.MissionType.CubanEight)
        {
            missionResult = "Cuban Eight";
        }
        else if (id == (int)DefinitionMission.MissionType.Immelmann)
        {
            missionResult = "Immelmann";
        }
        else if (id == (int)DefinitionMission.MissionType.LandAircraft)
        {
            missionResult = "Land the aircraft";
        }
        else if (id == (int)DefinitionMission.MissionType.PassBehindPole)
        {
            missionResult = "Pass from behind Pole";
        }
        else if (id == (int)DefinitionMission.MissionType.Ring)
        {
            missionResult = "Ring";
        }
        else if (id == (int)DefinitionMission.MissionType.Balloon)
        {
            missionResult = "Balloon";
        }
        else if (id == (int)DefinitionMission.MissionType.Square)
        {
            missionResult = "Goal";
        }
        else
        {
            Debug.LogError("Mission not found ! " + id);
            missionResult = "error 404";
        }

        return missionResult;
    }
    //<<<<<<<<<<<<<<<<<<< description panel functions
    public void BtnHelp(int btn)
    {
        auxTimeScale = Time.timeScale;
        Time.timeScale = 0;
        panelDescription.SetActive(true);
        panelDescriptionBtn.GetComponent<RawImage>().texture = panelDescriptionImgs[idMission[btn] - 1];
    }
    public void BtnClose()
    {
        Time.timeScale = auxTimeScale;
        panelDescription.SetActive(false);
    }
}
