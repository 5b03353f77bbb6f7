/*
 * Static wrappers over PlayerPrefs keys for mission status per airplane, the last played airplane
 * group, airplane and city, and purchase receipts, plus a fuel read taken from the billing
 * currency.
 */
using UnityEngine;

public class PlayerPrefsHelper
{
	#region MISSIONS STATUS

	public static void SetMissionStatus (string airplaneName, string missionName, MissionStatus status)
	{
		// The key joins the airplane and mission names with an underscore, and the status is
		// stored as its int value.
		PlayerPrefs.SetInt (airplaneName + "_" + missionName, (int)status);
	}

	public static MissionStatus GetMissionStatus (string airplaneName, string missionName)
	{
		// A mission with no stored key reads back as Locked.
		return (MissionStatus)PlayerPrefs.GetInt (airplaneName + "_" + missionName, (int)MissionStatus.Locked);
	}

	#endregion

	public static void SetLastAirplane (string airplaneGroupName,string airplaneName)
	{
		PlayerPrefs.SetString ("LASTPLAYEDGROUP", airplaneGroupName);
		PlayerPrefs.SetString ("LASTPLAYEDAIRPLANE", airplaneName);
	}

	public static string GetLastAirplaneGroup ()
	{
		return PlayerPrefs.GetString ("LASTPLAYEDGROUP", string.Empty);
	}

	public static string GetLastAirplane ()
	{
		// Each getter returns a fixed default when nothing is stored; the group default is empty.
		return PlayerPrefs.GetString ("LASTPLAYEDAIRPLANE", "ailerontrainner");
	}

	public static void SetLastCity (string city)
    {
        PlayerPrefs.SetString("LASTCITY", city);
    }

    public static string GetLastCity ()
    {
        return PlayerPrefs.GetString("LASTCITY", "newyork");
    }

    public static int GetFuel ()
	{
        // The int cast drops the fraction, so 2.9 fuel reads as 2.
        return (int)TGTools.Billing.GetCurrencyAmount(TGInAppsCurrencyName.GAS);
	}

	public static void SetItemReceipt (string bundleId, string receipt)
	{
		PlayerPrefs.SetString (bundleId + "_receipt", receipt);
	}

	public static string GetItemReceipt (string bundleId)
	{
		return PlayerPrefs.GetString (bundleId + "_receipt", string.Empty);
	}
}
