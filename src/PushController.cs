/*
 * Schedules local notifications and grants time-based fuel rewards. idPush, timeInSeconds, title,
 * message, hasReward and resetCheckIfNotTimed are parallel arrays indexed by slot. updatePush
 * sends a slot's notification and stores the send time as a file-time string under "timesaved_"
 * plus the index. On Start, checkOnStart compares each stored time with now; once at least one
 * whole hour has passed, it grants those hours as fuel where hasReward is set, clears the stored
 * time and cancels the notification.
 */
using UnityEngine;
using System;

public class PushController : MonoBehaviour
{
    public bool sound;
    public bool vibrate;
    public bool lights;

    public bool stopAllPush;


    public int[] idPush;
    public long[] timeInSeconds;
    public string[] title;
    public string[] message;

    public bool[] hasReward;
    public bool[] resetCheckIfNotTimed;

    private string iconName = "app_icon";


    int rewardValue;
    string[] auxTimeSaved;
    long[] timeSaved;

    void Start()
    {
        checkOnStart();
    }

    /// <summary>
    /// Schedules slots 0 and 1, so the arrays need at least two entries.
    /// </summary>
    public void OnButtonClicked()
    {

        updatePush(0);
        updatePush(1);

        
    }

    void checkOnStart()
    {
        long TimeNow = System.DateTime.Now.ToFileTime();
        auxTimeSaved = new string[idPush.Length];
        timeSaved = new long[idPush.Length];
        for (int i = 0; i < idPush.Length; i++)
        {
            // GetString returns an empty string for a missing key, so a slot with nothing stored
            // is skipped.
            if (PlayerPrefs.GetString("timesaved_" + i) != string.Empty)
            {
                auxTimeSaved[i] = PlayerPrefs.GetString("timesaved_" + i);
            }
            else
            {
                continue;
            }

            if (auxTimeSaved[i] == string.Empty)
            {
                auxTimeSaved[i] = TimeNow.ToString();
            }
            timeSaved[i] = long.Parse(auxTimeSaved[i]);

            TimeSpan timeDifference = DateTime.FromFileTime(TimeNow) - DateTime.FromFileTime(timeSaved[i]);
            // Whole hours are truncated, so 2 h 59 min gives 2; under one hour the stored time is
            // kept for a later check.
            rewardValue = (int)timeDifference.TotalHours;


            if (rewardValue > 0)
            {
                Debug.Log("rewardValue: " + rewardValue);
                if (hasReward[i])
                {
                    rewards(i, rewardValue);

                }
                PlayerPrefs.SetString("timesaved_" + i, string.Empty);
                LocalNotification.CancelNotification(idPush[i]);
            }
        }
    }

    public void updatePush(int id)
    {
        if (resetCheckIfNotTimed[id])
        {
            PlayerPrefs.SetString("timesaved_" + id, "0");
            LocalNotification.CancelNotification(idPush[id]);
        }


        // Slot 0's delay comes from the fuel balance: (10 - fuel) hours. For example, 7 fuel gives
        // 3 × 3600 = 10800 s, while 10 or more gives a delay of zero or less.
        if (idPush[id] == 0)
        {
           int fuelAmount = ((int)TGTools.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL) - 10);
           
            int value = fuelAmount * -1;
            
            timeInSeconds[id] = value * 3600; //diferença de 10
        }

        LocalNotification.SendNotification(idPush[id], timeInSeconds[id], title[id], message[id], new Color32(0xff, 0x44, 0x44, 255), sound, vibrate, lights, iconName);
        long ticks = DateTime.Now.ToFileTime();
        string ticksString = ticks.ToString();

        // Overwrites any "0" stored above, so the time just sent is what checkOnStart measures
        // from.
        PlayerPrefs.SetString("timesaved_" + id, ticksString);
    }


    /// <summary>
    /// Only reward slot 0 is handled, adding valueToAdd fuel and refreshing the fuel button; other
    /// slots add nothing.
    /// </summary>
    void rewards(int idReward, int valueToAdd)
    {
       
        if (idReward == 0)
        {
            ButtonFuel bf = FindObjectOfType<ButtonFuel>();
            TGTools.Billing.AddCurrencyAmount(TGInAppsCurrencyName.FUEL, valueToAdd);
            bf.UpdateFuel();
        }
    }
}
