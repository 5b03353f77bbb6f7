/*
 * Simulates engine start-up, RPM gauges and two fuel tanks for the HUD, and feeds the results to
 * the plane's engine manager and controller. Fuel amounts run from 0 to 100 per tank. spendFuel
 * burns fuel every 1.5 s according to throttle, and Update moves fuel between tanks or dumps it
 * while the matching button is held. Holding an engine's start button raises that gauge until the
 * engine counts as running. When both tanks reach zero, every starter is switched off. rpmEngines,
 * engineOn and starterStatus are indexed by turbine and hold 4 entries, so the UI arrays are read
 * by that same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDEngine: HUDScript {
	public RectTransform barLeft;
	public RectTransform barRight;
	public RectTransform switchButton;


	private bool onIsPressed;
	private bool outIsPressed;

	private float qtdeLeft = 100;
	private float qtdeRight = 100;
	/// <summary>
	/// Used both as the burn factor per throttle unit and as the amount moved or dumped per frame.
	/// </summary>
	private float speed = 0.05f;

	/// <summary>
	/// Fuel selector positions. switchLeft and switchRight step through them one position at a
	/// time.
	/// </summary>
	private int STATE_TO_LEFT = -1;
	private int STATE_TO_RIGHT = 1;
	private int STATE_TO_CENTER = 0;
	private int state;

	public RectTransform[] imgRPM;
	private Image[] imgRPMBackground;
	public Image[] imgSwitchOn;
	public Image[] imgSwitchOff;
	public Text[] labelPower;
	public Image[] rpmVelocimetro;

	private float[] rpmEngines = new float[4];

	private TGPlaneControl aircraft;
	private TGEnginesManager engineManager;
	[HideInInspector]
	public TurbineManager[] turbines;
	private AirplaneController airplaneController;

	[HideInInspector]
	public bool[] engineOn = new bool[4];
	private bool[] starterStatus = new bool[4];

	/// <summary>
	/// Index of the engine whose start button is held, or -1 when none is held.
	/// </summary>
	private int rpmIndice = -1;
	/// <summary>
	/// Lets turnOffEngineEternal run only once until an engine reaches running RPM again.
	/// </summary>
	private bool canTurnOffForever = true;
	public RectTransform[] engineRPMComponent;
	public RectTransform[] switchComponent;
	public HorizontalLayoutGroup horizontalGroupRPM;
	public HorizontalLayoutGroup horizontalGroupSwitch;

	public override void init () {
		if(alreadyInited ())
			return;

		state = STATE_TO_CENTER;
		imgRPMBackground = new Image[imgRPM.Length];

		for(int i=0; i<imgRPM.Length; i ++) {
			// Gauges start at full deflection (180) with every engine counted as running.
			rpmEngines[i] = 180;
			imgRPM[i].localEulerAngles = new Vector3(0,0,-180);
			imgRPMBackground[i] = imgRPM[i].GetComponent<Image>();

			engineOn[i] = true;
			starterStatus[i] = true;
		}


		InvokeRepeating("findAircraft", 0.2f, 0.2f);
		InvokeRepeating("spendFuel", 1.5f, 1.5f);
	}

	void spendFuel () {
		if(airplaneController == null) {
			findAircraft();
			return;
		}

		// Each tank pays the burn if it has enough fuel. If one tank cannot pay, the other pays
		// double. A tank with less than about three times the burn left is drained to zero. For
		// example, with a burn of 0.05, left at 40 and right at 0.03: right cannot pay, so left
		// pays 0.1 and right's last 0.03 is drained.
		float consumption = speed * airplaneController.throttle;

		float fl = qtdeLeft >= consumption ? consumption:0;
		float fr = qtdeRight >= consumption ? consumption:0;

		fl = fr == 0 ? consumption*2: fl;
		fr = fl == 0 ? consumption*2: fr;

		fl = Mathf.Abs(qtdeLeft - consumption) < consumption * 2 ? qtdeLeft:fl;
		fr = Mathf.Abs(qtdeRight - consumption) < consumption * 2 ? qtdeRight:fr;

		qtdeLeft -= fl;
		qtdeRight -= fr;

		// Balance runs from -0.2 to 0.2. For example, left 100 and right 50 give 0.1.
		airplaneController.hudFuelBalance = 0.2f * (qtdeLeft - qtdeRight) / 100;
		updateFuelQtde ();
	}

	void findAircraft () {
		aircraft = FindObjectOfType<TGPlaneControl>();

		if(aircraft != null) {
			turbines = aircraft.GetComponentsInChildren<TurbineManager>();
			engineManager = aircraft.GetComponent<TGEnginesManager>();
			airplaneController = aircraft.GetComponent<AirplaneController>();

			int size = turbines.Length;

			for(int i=0; i<turbines.Length; i++) {
				turbines[i].idTurbine = i;
			}

			// Shows only as many gauges and switches as the plane has turbines. Two-engine planes
			// get wider spacing.
			for(int i=0; i<imgRPMBackground.Length; i++) {
				engineRPMComponent[i].gameObject.SetActive(i < size);
				switchComponent[i].gameObject.SetActive(i < size);
			}
			if(size == 2) {
				horizontalGroupRPM.spacing = 100;
				horizontalGroupSwitch.spacing = 100;
			}else {
				horizontalGroupRPM.spacing = 0;
				horizontalGroupSwitch.spacing = 15;
			}

			CancelInvoke("findAircraft");
		}
	}

	void Update () {


		if(rpmIndice >= 0 && starterStatus[rpmIndice]) {
			// RPM rises by 100 per second while the starter is held. The gauge angle is -180 minus
			// the RPM.
			rpmEngines[rpmIndice] = rpmEngines[rpmIndice] > 180 ? 180:rpmEngines[rpmIndice] +  100 * Time.deltaTime;
			imgRPM[rpmIndice].localEulerAngles = new Vector3(0,0,-180-rpmEngines[rpmIndice]);

			// At 140 the engine counts as running. These steps repeat every frame while the button
			// stays held.
			if(rpmEngines[rpmIndice] >= 140) {
				engineOn[rpmIndice] = true;

				turbines[rpmIndice].starter.Stop();
				turbines[rpmIndice].on = true;

				engineManager.turnEngineOn();
				calculateEngineSoundDivisor();
				canTurnOffForever = true;
			}else {
				// Starter volume grows with RPM and reaches 1 at 70.
				engineManager.volumeDuringStart = (rpmEngines[rpmIndice]) / 70;
				engineManager.volumeDuringStart = engineManager.volumeDuringStart >= 1 ?1:
						engineManager.volumeDuringStart;
			}
		}else {
			for(int i=0; i<engineOn.Length; i++) {
				if(engineOn[i]) {
					// Without a starter held, running engines fall by 0.5 per frame toward an idle
					// of 108, and stopped engines fall toward 0. This decay is per frame, not per
					// unit of time.
					rpmEngines[i] = rpmEngines[i] > 108 ? rpmEngines[i]-0.5f:rpmEngines[i];
					imgRPM[i].localEulerAngles = new Vector3(0,0,-180-rpmEngines[i]);
				}else {
					rpmEngines[i] = rpmEngines[i] > 0 ? rpmEngines[i]-0.5f:rpmEngines[i];
					imgRPM[i].localEulerAngles = new Vector3(0,0,-180-rpmEngines[i]);
				}
			}
		}

		for(int i=0; i<imgRPM.Length; i++) {
			if(rpmEngines[i] >= 160) {
				imgRPMBackground[i].color = Color.red;
				labelPower[i].color = Color.red;
			}
			if(rpmEngines[i] <= 120) {
				imgRPMBackground[i].color = Color.green;
				labelPower[i].color = Color.green;
			}
			if(rpmEngines[i] > 120 && rpmEngines[i] < 160) {
				imgRPMBackground[i].color = new Color(1,0.5f,0);
				labelPower[i].color = new Color(1,0.5f,0.0f);
			}
			// The gauge colour is red at 160 or more, green at 120 or less, and orange in between.
			// The label shows the percentage of 180, so idle (108) reads 60.
			labelPower[i].text = ""+(int)(rpmEngines[i] * 100 / 180);
		}

		if(onIsPressed) {
			if(state == STATE_TO_LEFT) {
				if(qtdeRight > 0 && qtdeLeft + speed < 100) {
					qtdeLeft += speed;
					qtdeRight -= speed;
				}
			}else if(state == STATE_TO_RIGHT) {
				if(qtdeLeft > 0 && qtdeRight + speed < 100) {
					qtdeRight += speed;
					qtdeLeft -= speed;
				}
			}else if(state == STATE_TO_CENTER) {
				// In the centre position the tanks move toward each other by speed per frame, or
				// meet halfway once they are within 2·speed. For example, left 60 and right 40
				// become 59.95 and 40.05.
				float right = qtdeRight + (Mathf.Abs(qtdeRight - qtdeLeft) < speed * 2 ?(qtdeLeft - qtdeRight) / 2:qtdeRight < qtdeLeft ?speed:-speed);
				float left = qtdeLeft + (Mathf.Abs(qtdeRight - qtdeLeft) < speed * 2 ?(qtdeRight - qtdeLeft) / 2: qtdeLeft < qtdeRight ?speed:-speed);

				qtdeRight = right;
				qtdeLeft = left;
			}

			qtdeLeft = (qtdeLeft <= 0) ? 0:(qtdeLeft >= 100) ? 100:qtdeLeft;
			qtdeRight = (qtdeRight <= 0)?0:(qtdeRight >= 100)?100:qtdeRight;

			updateFuelQtde ();
		}

		if(outIsPressed) {
			if(state == STATE_TO_LEFT) {
				// Dumping removes fuel from the selected tank, or from both tanks in the centre
				// position, and never goes below 0.
				qtdeLeft = qtdeLeft - speed <= 0 ? 0:qtdeLeft - speed;
			}else if(state == STATE_TO_RIGHT) {
				qtdeRight = qtdeRight - speed <= 0 ? 0:qtdeRight - speed;
			}else if(state == STATE_TO_CENTER) {
				qtdeRight = qtdeRight - speed <= 0 ? 0:qtdeRight - speed;
				qtdeLeft = qtdeLeft - speed <= 0 ? 0:qtdeLeft - speed;
			}

			updateFuelQtde ();
		}
	}

	void updateFuelQtde () {
		qtdeLeft = (qtdeLeft <= 0) ? 0:(qtdeLeft >= 100) ? 100:qtdeLeft;
		qtdeRight = (qtdeRight <= 0)?0:(qtdeRight >= 100)?100:qtdeRight;

		barLeft.localScale = new Vector3(qtdeLeft/100,1,1);
		barRight.localScale = new Vector3(qtdeRight/100,1,1);

		// Both tanks empty shuts every engine down.
		if(qtdeLeft == 0 && qtdeRight == 0) {
			turnOffEngineEternal ();
		}
	}

	void turnOffEngineEternal () {
		if(canTurnOffForever) {
			rpmIndice = -1;
			canTurnOffForever = false;
			engineManager.turnEngineOff();
			for(int i=0; i<turbines.Length; i++) {
				// Turns off every starter switch, so the engines cannot restart until a switch is
				// pressed again.
				starterStatus[i] = false;
				setStarterStatus(false, i);
			}
		}
	}

	public void onPressed(bool pressed) {
		onIsPressed = pressed;
	}

	public void outPressed(bool pressed) {
		outIsPressed = pressed;
	}

	public void enginePressed(int indice) {
		// Index -1 means the button was released, so the held engine's starter sound stops.
		if(indice == -1 && rpmIndice >= 0) {
			turbines[rpmIndice].starter.Stop();
		}

		rpmIndice = indice;

		// The starter sound plays only if that engine's starter switch is on.
		if(indice >= 0 && !turbines[rpmIndice].starter.isPlaying && starterStatus[rpmIndice]) {
			turbines[rpmIndice].starter.Play();
			turbines[rpmIndice].starter.volume = 0.5f;
		}
	}

	private void setStarterStatus(bool status, int indice) {
		imgSwitchOn[indice].enabled = status;
		imgSwitchOff[indice].enabled = !status;

		// Any switch change marks the engine as not running. With the switch on, it must be
		// cranked again through enginePressed.
		engineOn[indice] = false;

		if(status) {
			engineManager.turnStarterOn();
		}else {
			turbines[indice].turningOff.Play();
			turbines[indice].on = false;
		}

		if(indice >= 0) {
			labelPower[indice].enabled = status;
			rpmVelocimetro[indice].enabled = status;
		}

		calculateEngineSoundDivisor();
	}

	public void starterPressed (int indice) {
		starterStatus[indice] = !starterStatus[indice];
		setStarterStatus(starterStatus[indice], indice);
	}


	public void switchLeft() {
		// Pressing left moves right to centre and centre to left. The knob turns ±35 degrees.
		state = state == STATE_TO_LEFT ? STATE_TO_LEFT: state == STATE_TO_CENTER ?
					STATE_TO_LEFT: STATE_TO_CENTER;
		switchButton.localEulerAngles = new Vector3(0,0,state == STATE_TO_LEFT ?35:state == STATE_TO_RIGHT ?-35:0);
	}

	public void switchRight() {
		state = state == STATE_TO_RIGHT ? STATE_TO_RIGHT: state == STATE_TO_CENTER ?
			STATE_TO_RIGHT: STATE_TO_CENTER;
		switchButton.localEulerAngles = new Vector3(0,0,state == STATE_TO_LEFT ?35:state == STATE_TO_RIGHT ?-35:0);
	}

	void calculateEngineSoundDivisor () {
		int qtdeStarterTrue = 0;
		int qtdeMotoresFuncionando = 0;

		for(int i=0; i<turbines.Length; i ++) {
			qtdeStarterTrue = starterStatus[i] ? qtdeStarterTrue + 1: qtdeStarterTrue;
			qtdeMotoresFuncionando = engineOn[i] ? qtdeMotoresFuncionando + 1: qtdeMotoresFuncionando;
		}

		if(qtdeStarterTrue == 0) {
			engineManager.turnEngineOff();
		}

		// Volume divisors are the fraction of turbines with their starter on, or running. For
		// example, 3 of 4 gives 0.75, and 0 falls back to 1.
		float percent = 1f / turbines.Length;
		engineManager.volumeDivisorMinimo = qtdeStarterTrue == 0 ? 1 : percent * qtdeStarterTrue;
		engineManager.volumeDivisorMotorLigado = qtdeMotoresFuncionando == 0 ? 1: percent * qtdeMotoresFuncionando;
	}
}
