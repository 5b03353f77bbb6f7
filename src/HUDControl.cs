/*
 * Drives the flight HUD's control panel: it waits for the plane in the scene, then sends flap,
 * rudder, trim, gear, spoiler and smoke inputs from buttons and sliders to that plane's
 * components. init and ReassignPlane both poll findAircraft every 0.2 s until a TGPlaneControl
 * exists, and then cache its FlapManager, AirplaneController, GearManager and AircraftInfo. Update
 * does nothing until that lookup succeeds. After it, Update runs every frame, but flap and
 * rudder/trim changes are pushed only on every tenth frame. Button handlers change shared fields
 * such as flapValue, gearValue and rudderState, which the throttled update then reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDControl: HUDScript {
	public GameObject flapBtn;
	public GameObject gearBtn;
	public GameObject smokeBtn;

	public Sprite[]	flapBtnOnOff;
	
	private float flapValue;
	private float gearValue;

	public bool flapIsOn;
    public bool gearIsOn;
    public bool smokeIsOn;

    public RectTransform flapSliderLabels;
    public Slider rudderSlider;
	public Slider trimSlider;
	public Slider breakSlider;
	public HUDGearEffect[] gearEffects;
	public GameObject objGear;
	public GameObject objSpoiler;


	private TGPlaneControl aircraft;
	private AirplaneController airplaneController;
	private FlapManager flapManager;
	private GearManager gearManager;
	private AircraftInfo info;

	private int ctd;
	public Text[]	lblsFlap;

	public Text breakName;

	/// <summary>
	/// Guards changespritesOfHud so the disabled-button sprites are applied at most once per HUD
	/// instance.
	/// </summary>
	private bool ChangedSprite = false;

	public GameObject painelConfigControl;

	private int nextFlap;

	public override void init () {
		if(alreadyInited ())
			return;

		// Resets time scaling so the polling and the Time.deltaTime-based slider steps run at
		// normal speed.
		Time.timeScale = 1;

		// Polls every 0.2 s; findAircraft cancels this once it finds a plane.
		InvokeRepeating("findAircraft",0.2f,0.2f);
	}

	public void ReassignPlane () {
		Time.timeScale = 1;
		InvokeRepeating("findAircraft",0.01f,0.2f);
	}

	public void findAircraft () {
		aircraft = FindObjectOfType<TGPlaneControl>();
		if(aircraft != null) {
			flapManager = aircraft.GetComponent<FlapManager>();
			airplaneController = aircraft.GetComponent<AirplaneController>();
			gearManager = aircraft.GetComponent<GearManager>();
			info = aircraft.GetComponent<AircraftInfo>();

			// The label on the brake slider shows which kind of brake the aircraft info reports.
			breakName.text = info.haveSpoiler == true ? "SPOILER":"BREAK";

			for(int i=0; i<gearEffects.Length; i++) {
				gearEffects[i].gearManager = gearManager;
			}

			for(int i=0; i < lblsFlap.Length; i++){
				if(i < flapManager.flaps.Length){
					// A flap setting of 1 is shown as "0", and any other setting is shown as its
					// number. Labels beyond the plane's flap count are hidden in the else branch.
					lblsFlap[i].text = flapManager.flaps[i] == 1 ? "0": ""+flapManager.flaps[i];
				}else{
					lblsFlap[i].gameObject.SetActive(false);
				}
			}

			objGear.SetActive(true);

			changespritesOfHud();
			
			CancelInvoke("findAircraft");


			// A stored marker value records that the control-config panel was already shown once.
			// On later runs the saved keyboard-or-joystick choice is reapplied instead.
			int checker = PlayerPrefs.GetInt("AlreadyShowedConfigControl");

			if(checker != 6969)
			{ 
				PlayerPrefs.SetInt("AlreadyShowedConfigControl", 6969);
				PlayerPrefs.Save();
				painelConfigControl.SetActive(true);
			}
			else
			{
				ConfigControl configControl = painelConfigControl.GetComponent<ConfigControl>();
				if (PlayerPrefs.GetInt("keyboardJoystick") == 1)
				{
					configControl.EnableKeyboard();
				}
				else
				{
					configControl.EnableJoystickImage();
				}

			}


		}
	}

	void changespritesOfHud()
	{

		if (gearBtn == null)
		{
			gearBtn = GameObject.Find("btnGear");
		}

		// Runs once, and only if the flap button has an Image. Index 2 of flapBtnOnOff is the
		// sprite for an unavailable button, and that button's Button component is also disabled.
		if (ChangedSprite == true || flapBtn.GetComponent<Image>() == null)
			return;

		if (!info.haveGear)
		{
			gearBtn.GetComponent<Image>().sprite = flapBtnOnOff[2];

			gearBtn.GetComponent<Button>().enabled = false;
		}

		if (!info.haveSpoiler)
		{
			flapBtn.GetComponent<Image>().sprite = flapBtnOnOff[2];

			flapBtn.GetComponent<Button>().enabled = false;
		}

		ChangedSprite = true;

	}




	void updateRudderAndTrim () {
		// Throttled to every tenth Update frame through ctd, so each step below is applied once
		// per ten frames.
		if(ctd % 10 != 0)
			return;

		//Rudder
		float valR = 25 * Time.deltaTime;
		rudderSlider.value += valR * rudderState;
		// When no rudder button is held, the slider returns toward 0 by valR per tick and snaps to
		// 0 once it is within 2·valR. For example, with deltaTime 0.02 (valR 0.5) and a value of
		// 0.8: 0.8 → 0.3, and 0.3 is below 1.0, so it becomes 0.
		if(rudderState == 0 && rudderSlider.value != 0) {
			rudderSlider.value += rudderSlider.value > 0 ? -valR:valR;
			rudderSlider.value = Mathf.Abs(rudderSlider.value) < valR * 2 ? 0:rudderSlider.value;
		}
		airplaneController.hudRudderAxisTrim =  rudderSlider.value;

		//Trim
		float valT = 5 * Time.deltaTime;
		// Trim moves at 5·deltaTime per tick and, unlike the rudder, stays where it is left.
		trimSlider.value += valT * trimState;
		airplaneController.hudElevatorTrim = trimSlider.value;

		// While the gear slider is not being dragged, gearValue follows the gear state: up gives
		// 1, down gives 0, and a state in between keeps the previous value.
		if(!moveSliderGear && gearManager != null) {
			gearValue = gearManager.GEAR_STATE == GearManager.GEAR_UP ? 1:
				(gearManager.GEAR_STATE == GearManager.GEAR_DOWN ? 0:gearValue);
		}		
	}

	void updateFlap() {
		if(ctd % 10 == 0)
			flapManager.controlFlaps.flapToBe = nextFlap;
	}

	public void snapFlap() {
		float flapStep = 1f / flapManager.flaps.Length;
		// Puts flapValue at the centre of the bucket for nextFlap. For example, with 4 flaps the
		// step is 0.25, so nextFlap 3 gives 0.875.
		flapValue = nextFlap * flapStep + (flapStep /2);
	}

	void Update () {
		if(aircraft == null)
			return;

		updateFlap ();
		updateRudderAndTrim ();
		// ctd is incremented after the updates, so the very first frame (ctd 0) already pushes
		// flap and rudder values.
		ctd ++;
	}

	public void flapChangeValue () {
		float flapStep = 1f / flapManager.flaps.Length;
		// Maps flapValue to a bucket index, clamped to the last flap. With 4 flaps, a flapValue of
		// 1 gives 4, which clamps to 3, and 0 gives 0.
		nextFlap = Mathf.Min((int)(flapValue / flapStep), flapManager.flaps.Length - 1);
	}

	public void btnFlapChangeValue () {

		if (!info.haveSpoiler)
			return;

		// Toggles between the first flap stop (0) and the last (1). Index 0 of flapBtnOnOff is the
		// off sprite and index 1 the on sprite.
		if (flapIsOn) {
			flapIsOn = false;
			flapValue = 0;
			flapBtn.GetComponent<Image> ().sprite = flapBtnOnOff [0];
		} else if (!flapIsOn) {
			flapIsOn = true;
			flapValue = 1;
			flapBtn.GetComponent<Image> ().sprite = flapBtnOnOff [1];
		}




		// This order matters: snapFlap reads the nextFlap that flapChangeValue has just computed.
		flapChangeValue ();
		snapFlap ();
	}

	//HUD Events methods
	public void rudderClick () {
	}

	/// <summary>
	/// -1 means left, 1 means right, 0 means none. Releasing either button sets it to 0.
	/// </summary>
	int rudderState;
	public void rudderRightPressed (bool pressed) {
		rudderState =  pressed ?1:0;
	}

	public void rudderLeftPressed (bool pressed) {
		rudderState =  pressed ?-1:0;
	}

	public void trimClick () {

	}
	int trimState;
	public void trimUpPressed (bool pressed) {
		trimState =  pressed ?1:0;
	}
	
	public void trimDownPressed (bool pressed) {
		trimState =  pressed ?-1:0;
	}
	
	public void gearClick () {
	}

	/// <summary>
	/// True while the gear slider is being dragged, which stops updateRudderAndTrim from
	/// overwriting gearValue.
	/// </summary>
	private bool moveSliderGear;
	public void snapGear () {
		// Has no effect while the plane is on the ground.
		if(aircraft.grounded)
			return;

		gearManager.tryingToSetGear ();
		
		moveSliderGear = false;
		// Rounds the slider to the nearer end: values up to 0.5 give 0, higher values give 1.
		gearValue = gearValue <= 0.5f ? 0:1;
	}

	public void canMoveGearSlider () {
		moveSliderGear = true;
	}

	private void EnableGearBtn()
    {
		gearBtn.GetComponent<Button>().enabled = true;
	}

	private void DisableGearBtn () {		

		gearBtn.GetComponent<Button>().enabled = false;


	}

	public void BtncanMoveGearSlider()
    {
		// Ignored on the ground or when the aircraft has no gear.
		if (aircraft.grounded || info.haveGear == false)
		{
			return;
		}


		if (gearIsOn)
		{
			gearIsOn = false;
			gearValue = 0;
			// The gear uses the flapBtnOnOff sprites the other way round from the flap button.
			// Each toggle disables the button and re-enables it after 5.5 s.
			gearBtn.GetComponent<Image>().sprite = flapBtnOnOff[1];
			DisableGearBtn();
			Invoke("EnableGearBtn", 5.5f);
		}
		else if (!gearIsOn)
		{
			gearIsOn = true;
			gearValue = 1;
			gearBtn.GetComponent<Image>().sprite = flapBtnOnOff[0];
			DisableGearBtn();
			Invoke("EnableGearBtn", 5.5f);
		}

		// Setting this flag and then calling snapGear asks the gear manager for the change and
		// clears the flag again.
		moveSliderGear = true;
		snapGear();
	}

	public void breakValueChange() {
		// The lower half of the slider (at or below 0.5) engages the spoiler, and the upper half
		// releases it.
		airplaneController.setSpoilerHud (breakSlider.value <= 0.5f ? true:false);
	}

	public void breakSnap() {
		breakSlider.value = breakSlider.value <= 0.5f ? 0:1;
	}

	public void setSpoilerOnAutomatically(bool status){
		// Passing true moves the slider to 0, which breakValueChange then turns into an engaged
		// spoiler.
		breakSlider.value = status == true ? 0f:1f;
		breakValueChange ();		
		breakSnap ();
	}

	public void btnSmokeValue(){
        //smoke
        controlSmokeEmissionRate smokeControl = FindObjectOfType<controlSmokeEmissionRate>();
		
			
		if (smokeIsOn)
        {
			smokeIsOn = false;
			smokeBtn.GetComponent<Image>().sprite = flapBtnOnOff[1];			
			// The emitter's isActive flag is set to the opposite of smokeIsOn.
			smokeControl.isActive = true;
		}
		else if (!smokeIsOn)
        {
			
			smokeIsOn = true;
			smokeBtn.GetComponent<Image>().sprite = flapBtnOnOff[0];
			smokeControl.isActive = false;
		}


	}

	public static void instantiateTheHUD () {
		HUDClickManager clickManager = FindObjectOfType<HUDClickManager>();
		// Creates a HUD only when no HUDClickManager is in the scene. The macOS player gets the
		// desktop prefab, and every other platform gets the mobile one.
		if(clickManager == null) {
			GameObject prefab = null;
			if(Application.platform == RuntimePlatform.OSXPlayer) {
				prefab = (GameObject)Resources.Load("HUD-prefab/HUD-MacOsX");
			}else {
				prefab = (GameObject)Resources.Load("HUD-prefab/HUD-Mobile");
			}
			Instantiate(prefab, Vector3.zero, Quaternion.identity);
		}
	}
}
