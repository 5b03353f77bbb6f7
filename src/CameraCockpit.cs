/*
 * Cockpit view. init finds the pilot head marker and the player's AircraftInfo and
 * TGEnginesManager, so it must run before enable. enable places the camera at the head, swaps the
 * low-detail cabin for the full one and narrows the near clip plane. It also sets the glass
 * shader's _Cockpit flag and hides the glass meshes. disable reverses the cabin, glass and
 * near-plane changes.
 */
using UnityEngine;

public class CameraCockpit : AircraftCamera {

	private TGEnginesManager engineManager;
	public AircraftInfo info;

	public GameObject cabine;
	public GameObject cabineLow;

	private HUDInstrumentsAirplane instruments;

	private TGAircraftCreator aircraftCreator;

	private GameObject cockpitHead;

	public override void init () {
		// The marker lookup runs before the once-only check, so it repeats on every init call.
		cockpitHead = GameObject.Find("[CAMERA_PILOT_HEAD]001");
		if(cockpitHead == null) {
			cockpitHead = GameObject.Find("[CAMERA_PILOT_HEAD]");
		}

		if(alreadyInited()) {
			return;
		}

		this.info = FindObjectOfType<TGPlaneControl>().GetComponent<AircraftInfo>();
		this.engineManager = FindObjectOfType<TGPlaneControl>().GetComponent<TGEnginesManager>();

		cabine.SetActive(true);
		cabineLow.SetActive(false);
	}

	/// <summary>
	/// Sets _Cockpit to 1 or 0 on each glass renderer's material and shows or hides the mesh.
	/// Reading .material gives that renderer its own material instance.
	/// </summary>
	public void setCockpitMaterial(bool isEnable, bool enableMesh) {
		if(info != null) {
			aircraftCreator = info.GetComponent<TGAircraftCreator>();
			if(aircraftCreator != null && aircraftCreator.lstGlassVetor.Length > 0) {
				for(int i = 0; i < aircraftCreator.lstGlassVetor.Length; i++) {
					MeshRenderer mesh = aircraftCreator.lstGlassVetor[i].GetComponent<MeshRenderer>();
					if(mesh != null) {
						Material newMaterial = mesh.material;
						newMaterial.SetFloat("_Cockpit", (isEnable? 1 : 0));
						mesh.enabled = enableMesh;
					}
				}
			}
		}
	}

	/// <summary>
	/// Saved near clip plane; -1 means nothing saved yet, so disable leaves the camera alone.
	/// </summary>
	private float nearBKP = -1;

	public override void enable() {
		if(cockpitHead == null) {
			cockpitHead = GameObject.Find("[CAMERA_PILOT_HEAD]001");
			if(cockpitHead == null) {
				cockpitHead = GameObject.Find("[CAMERA_PILOT_HEAD]");
			}
		}

		// Jumps to the head marker's world position; this needs the marker to exist in the scene.
		base.transform.position = cockpitHead.transform.position;

		GameCamera.isCameraCockpit = true;

		this.engineManager.GetComponent<TGPlaneSoundControl>().updateAudios();
		this.GetComponent<MouseLook>().centerView();

		cabine.SetActive(true);
		cabineLow.SetActive(false);
		GameCamera camera = FindObjectOfType<GameCamera>();
		if(camera != null) {
			nearBKP = camera.GetComponent<Camera>().nearClipPlane;
			// A 0.1 near plane lets the nearby cockpit geometry render.
			camera.GetComponent<Camera>().nearClipPlane = 0.1f;
		}

		setCockpitMaterial(true, false);
	}

	public override void disable() {

		GameCamera.isCameraCockpit = false;

		cabine.SetActive(false);
		cabineLow.SetActive(true);

		GameCamera camera = FindObjectOfType<GameCamera>();
		if(camera != null && nearBKP >= 0) {
			camera.GetComponent<Camera>().nearClipPlane = nearBKP;
		}

		setCockpitMaterial(false, true);
	}
	
	/// <summary>
	/// Looks up the HUD instruments lazily and skips the move when none exist.
	/// </summary>
	private void activateInstruments(bool state)
	{
		if(instruments == null)
		{
			this.instruments = FindObjectOfType<HUDInstrumentsAirplane>();
		}
		
		if(instruments != null)
		{
			instruments.move(state);
		}
		
	}

}
