using UnityEngine;

public class AnimTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
