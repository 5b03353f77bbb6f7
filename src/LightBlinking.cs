/*
 * Runs one aircraft light: it picks a colour and blink mode from the object's name, then
 * alternates turnOn and turnOff through Invoke. A quad billboard faces the game camera, which is
 * polled for until it is found. Strobe and floor-projecting lights also place a flat quad on the
 * ground below them while they are low enough. checkUpdateLightFloor toggles that quad every 0.2
 * s, and FixedUpdate positions and scales it.
 */
using UnityEngine;

public class LightBlinking : MonoBehaviour {
	float startDelay;//luz pisca pisca

	float	timeOn 	= 0.05f;
	float	timeOff	= 1.2f;
	public	enum	LightBlinkingType { Blinking, AlwaysOn, AlwaysOff }
	public	LightBlinkingType		blinkingType;
	Color 							lightColor = Color.white;
	GameObject gameCam;

	public Transform 		quadLight;
	MeshRenderer 			quadLightMesh;
	public Transform 		floorLight;
	MeshRenderer 			floorLightMesh;
	public	bool			isBigFlare;
	public	float			aircraftSize;
	public	bool			isFarol;
	public	bool			isStrobe;
	public	bool			projectOnFloor;
	bool					updateLightOnFloor;
	TGPlaneControl			planeControl;
	MeshRenderer			myRender;
	Vector3					desloc;
	float					maxLightAltitude = 15;

	int ctd;

	void Start () {
		// Start overwrites the field defaults and resets blinkingType to AlwaysOn, so inspector
		// values for these are replaced before the name check runs.
		timeOn	= 0.1f;
		timeOff	= 1.2f;
		blinkingType = LightBlinkingType.AlwaysOn;

		// Only the transponder and BLINK names switch to Blinking; the other matches change only
		// the colour.
		if (name == RemoveChavesFromName(BuilderVARIABLES.LIGHT_TRANSPONDER)) {
			startDelay		= Random.Range (0.1f, 0.9f); //luz pisca pisca
			lightColor = Color.red;
			blinkingType = LightBlinkingType.Blinking;
		} else if (name == RemoveChavesFromName( BuilderVARIABLES.LIGHT_GREEN)) {
			lightColor = Color.green;
		} else if (name == RemoveChavesFromName( BuilderVARIABLES.LIGHT_RED)) {
			lightColor = Color.red;
		} else if (name == RemoveChavesFromName(BuilderVARIABLES.LIGHT_WHITE)) {
			lightColor = Color.white;
		} else if (name == RemoveChavesFromName( BuilderVARIABLES.LIGHT_FAROL)) {
			lightColor = Color.white;
		} else if (name == RemoveChavesFromName(BuilderVARIABLES.LIGHT_BLINK)) {
			lightColor = Color.white;
			// Strobes start after a fixed 0.1 s so they stay in step, while other blinkers get a
			// random delay between 0.1 and 0.9 s.
			startDelay		= isStrobe? 0.1f: Random.Range (0.1f, 0.9f); //luz pisca pisca
			blinkingType = LightBlinkingType.Blinking;
		}

		// Lights without a floor projection lose the floor quad's renderer and filter, and
		// floorLightMesh then stays null, which the null checks below rely on.
		if (!projectOnFloor && !isStrobe) {
			MeshRenderer floorRender = floorLight.GetComponent<MeshRenderer> ();
			MeshFilter floorFilter = floorLight.GetComponent<MeshFilter> ();
			Destroy (floorRender);
			Destroy (floorFilter);
		}
		quadLight.transform.localScale *= 1.5f;

		quadLightMesh 			= quadLight.GetComponent<MeshRenderer>();

		if (isStrobe || projectOnFloor) {
			floorLightMesh 			= floorLight.GetComponent<MeshRenderer> ();
		}
		InvokeRepeating ("findGameCamera", .2f, .2f);

		quadLightMesh.material.SetColor ("_TintColor", lightColor);

		if (floorLightMesh != null) {
			Color floorColor = lightColor;
			// The floor tint is kept almost transparent (alpha 0.02), and the floor quad stays
			// hidden until checkUpdateLightFloor enables it.
			floorColor.a = 0.02f;
			floorLightMesh.material.SetColor ("_TintColor", floorColor);
			floorLightMesh.material.SetFloat ("_InvFade", 0.1f);
			floorLightMesh.enabled = false;
		}

		myRender 				= GetComponent<MeshRenderer>();
		myRender.material.SetColor ("_MainColor", lightColor);
		myRender.material.color = lightColor;

		if (isStrobe || projectOnFloor) {
			InvokeRepeating ("checkUpdateLightFloor", 1f, 0.2f);
		}

		planeControl 			= FindObjectOfType <TGPlaneControl>();


		StartLight ();
	}

	public void setFlareBig(float size){
		aircraftSize = size;
		// Sizes above 15 double the light's scale; for example, 20 gives (2, 2, 2) and 15 gives
		// (1, 1, 1). Any existing localScale is overwritten.
		isBigFlare = (size > 15);
		float bigScale = 2;
		transform.localScale = new Vector3 (isBigFlare? bigScale : 1 ,isBigFlare? bigScale : 1  ,isBigFlare? bigScale : 1   );
	}

	public	void StartLight()
	{
		switch(blinkingType)
		{
		case	LightBlinkingType.Blinking:
			CancelInvoke ("turnOn");
			Invoke ("turnOn", startDelay);
			break;
		case	LightBlinkingType.AlwaysOn:
			// This runs after the materials were coloured, so the dimmed lightColor is not applied
			// to them here.
			lightColor *= 0.85f;
			turnOn();
			break;
		case	LightBlinkingType.AlwaysOff:
			turnOff();
			break;
		}
	}

	string RemoveChavesFromName(string rawName)
	{
		// Turns a marker such as "[LIGHT_RED" into "LIGHT_RED" so it can equal a GameObject name.
		rawName = rawName.Replace("[", string.Empty);
		rawName = rawName.Replace("]", string.Empty);
		return rawName;
	}

	void findGameCamera(){

		if (FindObjectOfType<GameCamera> () != null) {
			gameCam = FindObjectOfType<GameCamera> ().gameObject;
			// Polling stops once a GameCamera exists; gameCam stays null until then, and both
			// billboard paths skip it meanwhile.
			CancelInvoke ("findGameCamera");
		}
	}

	void FixedUpdate(){
		if (blinkingType == LightBlinkingType.AlwaysOn && gameCam != null) {
			quadLight.LookAt (gameCam.transform);
		}
		if (isStrobe || projectOnFloor) {
			if (updateLightOnFloor) {
				if (transform.position.y < maxLightAltitude) {

					// The floor quad grows with height, clamped to 2–15, and strobes scale it by a
					// further 1.5; at y = 8, a strobe gets 12.
					float floorQuadScale = Mathf.Clamp (transform.position.y, 2, maxLightAltitude);
					floorQuadScale = isStrobe? floorQuadScale * 1.5f :floorQuadScale;
					
					desloc = Vector3.zero;
					desloc.x = -90f;
					// Rotating x to -90 lays the quad flat on the ground.
					floorLightMesh.transform.eulerAngles = desloc;

					desloc = floorLightMesh.transform.position;
					// The quad sits 0.2 above the height reported by
					// planeControl.altimeterCorrection.
					desloc.y = planeControl.altimeterCorrection + 0.2f;
					floorLightMesh.transform.position = desloc;

					desloc = floorLightMesh.transform.localPosition;
					// Zeroing local x and z keeps the quad directly under the light.
					desloc.x = 0;
					desloc.z = 0;
					floorLightMesh.transform.localPosition = desloc;

					floorLightMesh.transform.localScale = new Vector3 (floorQuadScale, floorQuadScale, floorQuadScale);

				}
			}	
		}
	}


	void checkUpdateLightFloor(){

		if (!updateLightOnFloor) {
			// The floor quad switches on below 10.5 (0.7 × 15) and off at or above it. FixedUpdate
			// still checks against the full 15, because the light may climb between these 0.2 s
			// checks.
			if (transform.position.y < maxLightAltitude * 0.7f) {
				updateLightOnFloor = true;
				floorLightMesh.enabled = true;
			}
		}

		if (updateLightOnFloor) {
			if (transform.position.y >= maxLightAltitude * 0.7f) {
				updateLightOnFloor = false;
				floorLightMesh.enabled = false;
			}
		}
	}

	void turnOn()
	{
		quadLightMesh.enabled  = true;
		if (floorLightMesh != null) {
			// The floor quad is shown only while the light is low enough for projection.
			floorLightMesh.enabled = updateLightOnFloor? true : false;
		}
		myRender.enabled = true;

		switch(blinkingType)
		{
		case	LightBlinkingType.Blinking:
			CancelInvoke ("turnOff");
			// Each blink stays lit for timeOn, 0.1 s, before turnOff is scheduled.
			Invoke ("turnOff", timeOn);
			if(gameCam != null){
				transform.GetChild (0).LookAt (gameCam.transform);
			}
			break;
		case	LightBlinkingType.AlwaysOn:
			break;
		case	LightBlinkingType.AlwaysOff:
			turnOff();
			break;
		}
	}

	void turnOff()
	{
		// ctd counts flashes so strobes can alternate their gaps: odd counts wait timeOn and even
		// counts wait timeOff. A strobe therefore flashes twice 0.1 s apart, then pauses 1.2 s.
		// For non-strobes, ctd % 1 is always 0, so every gap is timeOff.
		ctd ++;
		quadLightMesh.enabled = false;
		if (floorLightMesh != null) {
			floorLightMesh.enabled = false;
		}
		myRender.enabled = false;

		switch(blinkingType)
		{
		case	LightBlinkingType.Blinking:
			CancelInvoke ("turnOn");
			Invoke ("turnOn", ctd%(isStrobe? 2 : 1) == 0 ? timeOff : timeOn );
			break;
		case	LightBlinkingType.AlwaysOn:
			turnOn();
			break;
		case	LightBlinkingType.AlwaysOff:
			break;
		}
	}

}
