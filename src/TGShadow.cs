using UnityEngine;

public class TGShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
