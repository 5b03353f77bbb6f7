/*
 * Base for aircraft extras driven by one toggle. clicked plays the aircraft's last listed
 * animation forward or backward, plays the gear sound, calls the subclass's On or Off, and
 * schedules Unblock for when the clip should end. init runs once from Start. It gathers the
 * animation, sound, plane control and ailerons, records the first aileron's maximum deflection for
 * subclasses to scale, then calls initExtra.
 */
using UnityEngine;

public abstract class TGExtra : MonoBehaviour {
    public bool isLocked = false;
    [HideInInspector]
    private bool inited = false;


    public int indiceAnimation = 0;
    Animation animAircraft;
	AudioSource gearSound;
	/// <summary>
	/// The state cycles down, down-to-up, up, up-to-down. clicked sets the transitional states and
	/// Unblock settles them.
	/// </summary>
	int EXTRA_STATE;
    private static int EXTRA_DOWN = 1;
    private static int EXTRA_UP = 2;
    private static int EXTRA_DOWN_TO_UP = 3;
    private static int EXTRA_UP_TO_DOWN = 4;

    float speed = 0.1f;

    bool gearDown = false;
	bool changeState = false;
    string animationName;
    bool animating = false;

    [HideInInspector]
    public TGAileron[] lstAilerons;
    [HideInInspector]
    public float firstDeflection;
    [HideInInspector]
    public TGPlaneControl planeControl;
    // Use this for initialization
    void Start() {
        init();
    }

    /// <summary>
    /// Returns the previous flag and sets it, so only the first caller sees false.
    /// </summary>
    public bool alreadyInited() {
        bool currentInit = inited;
        inited = true;
        return currentInit;
    }

    public abstract void On();

    public abstract void Off();

    public abstract void initExtra();

    public void init() {
        if (alreadyInited()) return;

        animAircraft = this.gameObject.GetComponentInChildren<Animation>();
        GearManager gearManager = GetComponent<GearManager>();
        planeControl = GetComponent<TGPlaneControl>();
        gearSound = gearManager.gearSound;
        EXTRA_STATE = EXTRA_DOWN;
        gearDown = false;
        AirplaneController airplaneController = GetComponent<AirplaneController>();
        animationName = airplaneController.animationNames[airplaneController.animationNames.Length - 1];
        indiceAnimation += 1;
        lstAilerons = GetComponentsInChildren<TGAileron>();
        // At least one aileron is needed. Its maximum deflection is the baseline that On scales
        // and Off restores.
        firstDeflection = lstAilerons[0].GetComponent<TGControlSurface>().maxDeflection;
        initExtra();
        Invoke("updateSpeed", 1.0f);        
    }

    void updateSpeed() {
        // Reciprocal of the clip's speed, taken one second after init. A clip speed of 0.5 gives
        // 2, so a 2-second clip gets an Unblock delay of 1 second.
        speed = 1.0f / animAircraft[animationName].speed;
         
    }

	public void tryingToSetGear(){
		Invoke("cancelGPressed", 1);
	}

    void cancelGPressed() {

	}
	void LateUpdate() {

	}

	public void Unblock() {
		animating = false;
		isLocked = false;
		gearSound.Stop();
		if (EXTRA_STATE == EXTRA_UP_TO_DOWN) {
			EXTRA_STATE = EXTRA_DOWN;	          		
		} else if (EXTRA_STATE == EXTRA_DOWN_TO_UP) {
			EXTRA_STATE = EXTRA_UP;
		}

	}

	public void clicked () {
		// A click while an animation runs is ignored, apart from clearing changeState and
		// isLocked.
		if (!animating || (changeState && !animating)) {

			isLocked = true;
			if (gearDown) {
				// Starting from the clip's end with negative speed plays it backward.
				animAircraft [animationName].normalizedTime = 1;
				animAircraft [animationName].speed = -speed;
				EXTRA_STATE = EXTRA_UP_TO_DOWN;
                Off();
			} else {
				animAircraft [animationName].normalizedTime = 0;
				animAircraft [animationName].speed = speed;
                EXTRA_STATE = EXTRA_DOWN_TO_UP;
                On();
            }                        
			gearSound.volume = 2;
			gearSound.Play ();
			animating = true;            
			gearDown = !gearDown;
			changeState = false;

			animAircraft.Play(animationName);
			Invoke ("Unblock", animAircraft [animationName].length/speed);

		} else {
			changeState = false;
			isLocked = false;
		}
	}
}
