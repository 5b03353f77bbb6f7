/*
 * Holds the show, area size and control size settings; Start and Update do nothing.
 */
using UnityEngine;

public class TGDebugHudControl : MonoBehaviour {

    public bool show;
    public Vector2 areaSize;
    public int controlsSize;

    void Start () {
	    
	}
	
	void Update () {
	
	}

}
