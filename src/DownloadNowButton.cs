/*
 * Shows the Android download button and hides the iOS one on every platform. OpenURL forwards the
 * given address to Application.OpenURL.
 */
using UnityEngine;

public class DownloadNowButton : MonoBehaviour
{
    public GameObject buttonIOS;
    public GameObject buttonAndroid;
    // Use this for initialization
    void Start()
    {
        buttonIOS.SetActive(false);
        buttonAndroid.SetActive(true);
    }

    public void OpenURL(string URL)
    {
        Application.OpenURL(URL);
    }
}
