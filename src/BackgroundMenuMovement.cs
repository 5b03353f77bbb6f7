/*
 * Scrolls a RawImage texture horizontally by advancing its uvRect x each frame and wrapping it
 * back below 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundMenuMovement : MonoBehaviour {

	public RawImage background;
	public float scrollSpeed = 10f;
	Rect offset;
	float jump;


	// Use this for initialization
	void Start () 
	{
		offset = new Rect(0.0f, 0.0f, 1f, 1f);
		InvokeRepeating ("randomMove", 1, 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// jump adds a one-frame extra shift that randomizeNewPos sets and that is cleared right
		// after use.
		offset.x += Time.deltaTime * scrollSpeed + jump;
		jump = 0;
		if (offset.x > 1) {
			offset.x -= 1;
		}
		background.uvRect = offset;
	}

	void randomMove(){


	}

	public void randomizeNewPos(){
		// The jump is picked between 0.1 and 0.5 of the texture width and applied once on the next
		// Update.
		jump = Random.Range (0.1f, .5f);
	}
}
