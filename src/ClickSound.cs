/*
 * Plays the assigned sound on click, ignoring clicks while it is still playing.
 */
using UnityEngine;

public class ClickSound : MonoBehaviour
{

    public AudioSource myAudioSource;

    public void PlayClickSound()
    {
        if(!myAudioSource.isPlaying)
        {
            myAudioSource.Play();
        }
    }
}
