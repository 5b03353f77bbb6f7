/*
 * While remove is true, checks every frame for an AudioListener in the scene and disables the
 * first one found, then stops searching.
 */
using UnityEngine;

public class RemoveAudioListerFromScene : MonoBehaviour

{


    bool alreadyRemoved = false;
    public bool remove = true;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (remove)
        {
            // Skips the scene search once a listener has been disabled.
            if (alreadyRemoved)
            {
                return;
            }
            AudioListener audioListener = FindObjectOfType<AudioListener>();
            if (audioListener != null)
            {
                audioListener.enabled = false;
                alreadyRemoved = true;
            }
        }
    }
}
