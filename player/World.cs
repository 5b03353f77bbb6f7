// The world prefabs of the flight: each city's sky (SkyboxPrefabs/CITY), the common items the aircraft and the HUD
// load (AircraftCreator/CommonItens/...), their sounds (AircraftCreator/Sounds/...), and the parts of an aircraft the
// flight's scripts expect inside it: the camera rig, the parts it breaks into and its shadow.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static class World
	{
		const string Common = "AircraftCreator/CommonItens/";
		/// Instruments of the cockpit strip (HUDInstrumentsAirplane), as wide as their dials.
		static readonly string[] instruments = { "LEARJET_ALT_SPEED", "LEARJET_GPS_ENGINE", "BOEING_COMPASS", "BOEING_ALT_SPEED", "BOEING_ENGINE", "CSA_SPEED", "CSA_ALTIMETER", "CSA_INC" };
		static readonly string[] sounds = { "TG_Explosion", "RC_B747_idle", "RC_B747_motor", "RC_CESSNA_idle", "RC_CESSNA_motor", "USIM_Touch" };

		public static void Register()
		{
			foreach (var city in Cities())
			{
				string c = city;
				Engine.RegisterPrefab("SkyboxPrefabs/" + c, () => Skybox(c));
			}
			Engine.RegisterPrefab(Common + "Emptyobject", () => B.Obj("Emptyobject"));
			Engine.RegisterPrefab(Common + "SoundEngineRC", SoundEngineRC);
			Engine.RegisterPrefab(Common + "AmbientSound", () => Sound(B.Obj("AmbientSound"), "Ambient", true).gameObject);
			foreach (var i in instruments)
			{
				string n = i;
				Engine.RegisterPrefab(Common + n, () => Instrument(n));
			}
			foreach (var s in sounds)
			{
				string n = s;
				Engine.RegisterAsset("AircraftCreator/Sounds/" + n, () => new AudioClip { name = n });
			}
		}

		/// The cities of the data file, in the order of LoadAircraftOfMenu's stages.
		public static List<string> Cities()
		{
			var l = new List<DefinitionCity>();
			ObjectDefinition.LoadXmlIntoList(Resources.Load<TextAsset>("Menu/Data/Cities/Cities").text, l);
			return l.ConvertAll(c => c.name);
		}

		public static MeshRenderer Mesh(string name, Transform parent, Vector3 pos, Vector3 size, string material)
		{
			var go = B.Obj(name, parent, pos);
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, size) };
			var r = go.AddComponent<MeshRenderer>();
			r.sharedMaterial = new Material { name = material };
			return r;
		}

		/// The city's panorama: instantiated at (0, -500, 0), where its sky and its ground stand around the tower's view;
		/// in the other views it follows the aircraft (cubemapFollowPlane).
		static GameObject Skybox(string city)
		{
			var root = B.Obj(city);
			root.AddComponent<cubemapFollowPlane>();
			Mesh("Sky", root.transform, new Vector3(0, 500, 0), new Vector3(20000, 20000, 20000), "Sky_" + city);
			Mesh("CubemapGround", root.transform, new Vector3(0, 499.9f, 0), new Vector3(20000, 0, 20000), "CubemapGround_" + city).gameObject.AddComponent<CubemapGround>();
			return root;
		}

		static AudioSource Sound(GameObject go, string clip, bool playOnAwake)
		{
			var a = go.AddComponent<AudioSource>();
			a.clip = clip == null ? null : new AudioClip { name = clip };
			a.loop = true; a.playOnAwake = playOnAwake;
			return a;
		}

		/// The engine's idle and motor sounds (clips chosen by TGSoundEngineRCManager), added to the aircraft by TGPlaneSoundControl.
		static GameObject SoundEngineRC()
		{
			var root = B.Obj("SoundEngineRC");
			var rc = root.AddComponent<TGSoundEngineRCManager>();
			rc.soundIdle = Sound(B.Obj("Idle", root.transform), null, false);
			rc.soundMotor = Sound(B.Obj("Motor", root.transform), null, false);
			return root;
		}

		static GameObject Instrument(string name)
		{
			var img = B.Image(name, null, name, 0, 0, 260, 260);
			B.Image("Needle", img.transform, "Needle", 0, 0, 12, 110);
			return img.gameObject;
		}

		/// The parts of an aircraft the flight's scripts find in it (call from the aircraft prefab's builder, after its
		/// model): the camera rig, whose views the HUD's camera button cycles and which a reset replaces with the aircraft;
		/// the pilot's head; the parts a crash scatters (TGDestroyAircraft); the shadow (TGShadow, ShadowManager).
		public static void AircraftParts(GameObject root, float size)
		{
			var t = root.transform;
			if (FindChild(t, "[CAMERA_PILOT_HEAD]") == null)
				B.Obj("[CAMERA_PILOT_HEAD]", t, new Vector3(0, 0.1f * size, 0.15f * size)).AddComponent<HeadMovement>();
			Cameras(root, size);
			var broken = B.Obj("DestroyAircraft", t).AddComponent<TGDestroyAircraft>();
			broken.aircraftMaterial = new Material { name = "Burnt" };
			Mesh("Fuselage", broken.transform, Vector3.zero, new Vector3(0.15f, 0.15f, 0.9f) * size, "Burnt");
			Mesh("WingLeft", broken.transform, new Vector3(-0.25f * size, 0, 0.1f * size), new Vector3(0.45f, 0.02f, 0.15f) * size, "Burnt");
			Mesh("WingRight", broken.transform, new Vector3(0.25f * size, 0, 0.1f * size), new Vector3(0.45f, 0.02f, 0.15f) * size, "Burnt");
			Mesh("Tail", broken.transform, new Vector3(0, 0.1f * size, -0.42f * size), new Vector3(0.02f, 0.15f, 0.1f) * size, "Burnt");
			// The shadow is drawn once by its camera, then left on the ground under the aircraft.
			var shadow = B.Obj("Shadow", t).AddComponent<TGShadow>();
			var shadowCam = B.Obj("ShadowCamera", shadow.transform, new Vector3(0, 2 * size, 0)).AddComponent<Camera>();
			shadowCam.transform.eulerAngles = new Vector3(90, 0, 0);
			shadowCam.orthographic = true; shadowCam.orthographicSize = size; shadowCam.depth = -2;
			Mesh("ShadowPlane", shadow.transform, Vector3.zero, new Vector3(size, 0, size), "Shadow").gameObject.AddComponent<ShadowManager>();
		}

		static Transform FindChild(Transform t, string name)
		{
			foreach (var c in t.GetComponentsInChildren<Transform>(true)) if (c.name == name) return c;
			return null;
		}

		/// CameraManager's views in its order (the tower at 8, as CameraManager and TGDestroyAircraft switch to it; the
		/// HUD picks tower, cockpit and orbit by name), and the main camera, first under the tower.
		static void Cameras(GameObject root, float s)
		{
			var rig = B.Obj("Cameras", root.transform);
			var cm = rig.AddComponent<CameraManager>();
			T View<T>(string name, Vector3 pos, Vector3 euler) where T : AircraftCamera
			{
				var v = B.Obj(name, rig.transform, pos);
				v.transform.localEulerAngles = euler;
				return v.AddComponent<T>();
			}
			var clear = View<CameraClear>("Clear", new Vector3(0, 0.1f * s, 0.1f * s), Vector3.zero);
			clear.gameObject.AddComponent<MouseLook>();
			var cockpit = View<CameraCockpit>("Cockpit", new Vector3(0, 0.1f * s, 0.15f * s), Vector3.zero);
			cockpit.gameObject.AddComponent<MouseLook>();
			cockpit.cabine = Mesh("Cabin", root.transform, new Vector3(0, 0.08f * s, 0.15f * s), new Vector3(0.12f, 0.1f, 0.2f) * s, "Cabin").gameObject;
			cockpit.cabineLow = Mesh("CabinLow", root.transform, new Vector3(0, 0.08f * s, 0.15f * s), new Vector3(0.12f, 0.1f, 0.2f) * s, "CabinLow").gameObject;
			cockpit.cabine.SetActive(false);
			// The canopy (TGAircraftCreator lists the parts named GLASS), which the cockpit view hides.
			Mesh("GLASS", root.transform, new Vector3(0, 0.13f * s, 0.15f * s), new Vector3(0.12f, 0.05f, 0.2f) * s, "Glass");
			var orbit = View<CameraOrbit>("Orbit", Vector3.zero, Vector3.zero);
			orbit.gameObject.AddComponent<TGSmoothLookAt>().target = root.transform;
			var mo = orbit.gameObject.AddComponent<TGMouseOrbit>();
			mo.target = root.transform; mo.distance = Mathf.Max(12f, 2f * s);
			var flyBy = View<CameraFlyBy>("FlyBy", new Vector3(s, 0.3f * s, 2f * s), new Vector3(5, 194, 0));
			flyBy.aircraft = root; flyBy.aircraftSize = s;
			View<CameraGear>("Gear", new Vector3(0, -0.05f * s, 0.3f * s), new Vector3(0, 180, 0));
			View<CameraRudder>("Rudder", new Vector3(0, 0.25f * s, -0.7f * s), new Vector3(10, 0, 0));
			View<CameraWing>("Wing", new Vector3(-0.1f * s, 0.08f * s, 0.05f * s), new Vector3(10, -80, 0));
			View<CameraTurbine>("Turbine", new Vector3(-0.1f * s, 0.08f * s, 0.1f * s), new Vector3(10, -110, 0));
			var tower = View<CameraTower>("Tower", Vector3.zero, Vector3.zero);
			tower.gameObject.AddComponent<TGSmoothLookAt>().target = root.transform;
			cm.order = new GameObject[rig.transform.childCount];
			for (int i = 0; i < cm.order.Length; i++) cm.order[i] = rig.transform.GetChild(i).gameObject;

			var main = B.Obj("Main Camera", tower.transform);
			main.tag = "MainCamera";
			cm.mainCamera = main.AddComponent<Camera>();
			cm.mainCamera.fieldOfView = 40;
			main.AddComponent<AudioListener>();
			main.AddComponent<GameCamera>().gameCamera = cm.mainCamera;
			// The effects drawn over the view, with the main camera's field of view (the tower view sets its share).
			var fx = B.Obj("Main Camera (3)", main.transform);
			var fxCam = fx.AddComponent<Camera>();
			fxCam.depth = 1; fxCam.clearFlags = CameraClearFlags.Depth; fxCam.cullingMask = 1 << LayerMask.NameToLayer("Effects");
			fx.AddComponent<CameraCopyFromParent>().copyNear = true;
		}
	}
}
