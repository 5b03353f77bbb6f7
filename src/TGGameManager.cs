/*
 * Carries the chosen mission and airplane across scene loads in static fields and ends a mission.
 * FinishMission records the result, unlocks the next mission, awards one fuel on success, reports
 * the minimap's flown time as a score, and returns to the menu scene.
 */
using UnityEngine;

public class TGGameManager : MonoBehaviour
{

    public bool airplaneFinishedTheMission;

    public static DefinitionMission currentMission;
    public static DefinitionAirplane currentAirplane;
    public static TGGameManager Instance;
    public string moon = "ailerontrainner";
    void Awake()
    {
        // The most recently awoken manager becomes the shared instance.
        Instance = this;
        HUDControl.instantiateTheHUD();
    }
    // Use this for initialization
    void Start()
    {
        TGTools.PauseGame(false);
    }

    public void FinishMission(bool success, bool isLanded)
    {
        Time.timeScale = 1;
        // Missions named "Mission_00_..." never record a status or unlock the next mission.
        if (success && !currentMission.name.StartsWith("Mission_00_"))
        {
            if (isLanded)
            {
                PlayerPrefsHelper.SetMissionStatus(currentAirplane.name, currentMission.name, MissionStatus.LandCompleted);
            }
            else
            {
                PlayerPrefsHelper.SetMissionStatus(currentAirplane.name, currentMission.name, MissionStatus.Completed);
            }
            string[] splittedName = currentMission.name.Split('_');
            // "Mission_04_X" unlocks "Mission_05_X", with numbers below 10 zero-padded. Nothing is
            // unlocked past mission 20.
            int indexMission = int.Parse(splittedName[1]) + 1;
            if (indexMission < 21)
            {
                PlayerPrefsHelper.SetMissionStatus(
                    currentAirplane.name, splittedName[0] +
                    "_" + (indexMission < 10 ? "0" + indexMission : indexMission.ToString()) +
                    "_" + splittedName[2], MissionStatus.Unlocked);
            }
        }
        if(success)
        {
            TGTools.Billing.AddCurrencyAmount(TGInAppsCurrencyName.Fuel, 1);
        }

        HUDInfoMinimap minimap = GameObject.FindObjectOfType<HUDInfoMinimap>();
        
        if(minimap != null)
        {
            // The flown time is truncated to a whole number for the score.
            TGTools.Social.ReportScore((long)minimap.flownTime);
        }

        TGTools.LoadScene("MenuScene");
    }

    public bool CanFinishMission()
    {
        return true;
    }
}
