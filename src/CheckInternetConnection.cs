/*
 * Reports connectivity by opening a read stream to one fixed web address. It returns true on
 * success and false on any exception, and it blocks the caller while waiting.
 */
using System.Net.NetworkInformation;
using UnityEngine;
using System.Net;

public static class CheckInternetConnection {

    /// <summary>
    /// Checks if connection is working
    /// </summary>
    public static bool CheckNow()
    {
        try
        {
            using (var client = new System.Net.WebClient())
            using (client.OpenRead("http://www.google.com"))
                return true;
        }
        catch
        {
            return false;
        }
    }
}
