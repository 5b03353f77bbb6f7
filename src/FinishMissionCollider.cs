/*
 * An invisible trigger that ends the mission when an object on the Aircraft layer stays inside it,
 * unless the aircraft is already destroyed. At an airport it shows a one-time congratulation,
 * marks the mission as finished, and calls FinishMission after 15 seconds; elsewhere it finishes
 * at once.
 */
using UnityEngine;
using System.Collections;

public class FinishMissionCollider : MonoBehaviour
{

    int aircraftLayer;
    [HideInInspector]
    public bool airport;
    [HideInInspector]
    public TGGameManager gameManager;
    TGDestroyAircraft destroyAircraft;
    // Use this for initialization
    void Start()
    {
        if(GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = false;
        }
        aircraftLayer = LayerMask.NameToLayer("Aircraft");
        gameManager = GameObject.FindObjectOfType<TGGameManager>();
        destroyAircraft = GameObject.FindObjectOfType<TGDestroyAircraft>();
    }
    /// <summary>
    /// OnTriggerStay runs on every physics step while the aircraft is inside, so this flag keeps
    /// the dialog from being shown more than once.
    /// </summary>
    private bool sendedMissionCompleteMessage = false;
    IEnumerator finishAfterSomeTime()
    {
        gameManager.airplaneFinishedTheMission = true;

        if(!sendedMissionCompleteMessage)
        {
            sendedMissionCompleteMessage = true;
            HUDATC hudATC = GameObject.FindObjectOfType<HUDATC>();

            if (hudATC != null)
            {
                hudATC.setDialogMissionComplete(HUDATC.ATC_DIALOG_MISSION_COMPLETED, "Congratulations!", "Mission completed");
            }
        }

        // Each coroutine started here waits 15 seconds of scaled time before reporting a landed
        // success.
        yield return new WaitForSeconds(15);
        gameManager.FinishMission(true, true);
    }
    void OnTriggerStay(Collider other)
    {
        if (!destroyAircraft.isDestroyed)
        {
            if (airport)
            {
                if (gameManager.CanFinishMission() && other.gameObject.layer == aircraftLayer)
                {
                    StartCoroutine(finishAfterSomeTime());
                }
            }
            else
            {
                if (other.gameObject.layer == aircraftLayer)
                {
                    // Away from an airport, the mission finishes as landed success on the first
                    // contact.
                    gameManager.FinishMission(true, true);
                }
            }

        }


    }

}
