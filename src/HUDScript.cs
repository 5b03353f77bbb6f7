/*
 * Base for HUD panels: Start calls init, and alreadyInited returns false only on its first call.
 */
using UnityEngine;

public abstract class HUDScript : MonoBehaviour {

    [HideInInspector]
    public bool inited = false;

	// Use this for initialization
	void Start () {
        init();
	}

    public abstract void init();

    public bool alreadyInited()
    {
        bool mInited = inited;
        inited = true;
        return mInited;
    }
    
	
	
}
