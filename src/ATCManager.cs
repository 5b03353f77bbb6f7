/*
 * Plays a random clip from lstClip on the attached AudioSource, then reschedules itself by name
 * after invokeTime jittered by up to ±random seconds.
 */
using UnityEngine;

public class ATCManager : MonoBehaviour {

	public AudioClip[] lstClip;
	public float invokeTime = 10;
	public float random = 5;
	
	// Use this for initialization
	void Start () {
		
	}
	
	private void playAudio()
	{
		if(lstClip == null || lstClip.Length <= 0)
		{
			return;
		}
		
		
		int i = Random.Range(0, lstClip.Length);
		this.GetComponent<AudioSource>().clip = lstClip[i];
		this.GetComponent<AudioSource>().Play();
		
		// With invokeTime 10 and random 5 the delay falls between 5 and 15; anything at or below 1
		// becomes 1.
		float newTime = invokeTime + (Random.Range(0f, random * 2f) - random);
		newTime = newTime <= 1 ? 1 : newTime;
		this.Invoke("playAudio", newTime);
	}
	
}
