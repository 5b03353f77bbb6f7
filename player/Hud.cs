// The HUD prefab (HUD-prefab/HUD-Mobile) with every HUD script and its panels, and the 3D texts and
// mission objects it instantiates. Positions on the canvas are screen pixels from the screen's centre.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class HudPrefab
	{
		/// <summary>
		/// The path of the shared sky-text template. ManouverText passes it with BuildManouverText,
		/// and MissionController receives the result as manouverText.
		/// </summary>
		public const string ManouverTextPath = "HUD-prefab/ManouverText";
		/// <summary>
		/// Index 5 is Unity's built-in UI layer. The joystick objects and their camera use it, and
		/// the camera's culling mask 1 &lt;&lt; 5 shows only that layer.
		/// </summary>
		const int UILayer = 5;

		/// <summary>
		/// Build is handed over as a delegate and is not run here. The whole hierarchy is made only
		/// when the registered path is asked for.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterPrefab("HUD-prefab/HUD-Mobile", Build);
		}

		/// The text a manoeuvre or a mission object writes in the sky (MissionController, TGManouver): a TextMesh and its shadow.
		public static GameObject ManouverText() { return B.Template(ManouverTextPath, BuildManouverText); }

		static GameObject Build()
		{
			var root = B.Obj("HUD-Mobile");
			var canvas = B.Canvas("Canvas");
			// Passing false keeps the canvas's local transform as created instead of keeping its
			// world position under the new parent.
			canvas.transform.SetParent(root.transform, false);
			var c = canvas.transform;
			var scaler = canvas.GetComponent<CanvasScaler>();
			B.Add<HUDClickManager>(canvas.gameObject);
			// Two of the three sprites come from the same "UISprite" asset: the one for a null
			// sprite and the one for a UISprite.
			var otimiza = B.Add<OtimizaHud>(canvas.gameObject);
			otimiza.whenNull = B.Sprite("UISprite"); otimiza.whenBackground = B.Sprite("Background"); otimiza.whenUISprite = B.Sprite("UISprite");
			// The click sound gets its own object under the canvas, and Audio puts the AudioSource
			// on that same object.
			var click = B.Add<ClickSound>(B.Obj("ClickSound", c));
			click.myAudioSource = Audio(click.gameObject, "click");

			// The joystick camera and the joysticks hang from the root, not the canvas, because
			// they are 3D objects drawn by their own camera.
			var camJoystick = JoystickCamera(root.transform);
			var joysticks = Joysticks(root.transform);
			// This has to come after Joysticks, which creates the "Joystick" box. Passing true
			// also collects renderers on inactive children, so the setup panel gets both sticks
			// and their child parts.
			var meshes = root.transform.Find("Joystick").GetComponentsInChildren<MeshRenderer>(true);

			// The build order carries the cross-references. Mission comes before PauseMenu, which
			// needs the objectives panel. Atc and the config panel come before Panels, which wires
			// the radio and controls panels to them. Panels hands out HUDControl and HUDEngine for
			// Throttle and Reset.
			var config = ConfigPanel(c, joysticks, meshes);
			var mission = Mission(c);
			// manouverDisplay[0] is the Objective1 row, so its parent is the MissionPanel that
			// Mission created. The pause script gets that whole panel.
			var pause = PauseMenu(c, joysticks, mission.manouverDisplay[0].transform.parent.gameObject);
			var atc = Atc(c, scaler);
			var info = InfoMinimap(c, pause, click);
			var bar = Panels(c, scaler, atc, config, out HUDControl hudControl, out HUDEngine hudEngine);
			Throttle(c, hudEngine);
			Extras(c);
			Instruments(c);
			Reset(c, hudControl);

			// The back-button handler only needs a component in the scene, so it sits on a 0 by 0
			// object under the canvas.
			var back = B.Add<DeviceBackButtonInGame>(B.UI("BackButton", c, 0, 0, 0, 0));
			back.pauseSC = pause.GetComponent<PauseScript>();
			back.panelDescription = mission.panelDescription;
			// leavepanel is already filled in because PauseMenu set it before returning.
			back.leaveGamePanel = pause.GetComponent<PauseScript>().leavepanel;
			back.controlsObject = config.gameObject;
			back.firstConfig = config;
			// The keyboard picture assigned in ConfigPanel is reached through its ConfigControl
			// component.
			back.keyboardTutorial = config.GetComponent<ConfigControl>().imagemTeclado;

			var mini = B.Add<CameraMinimapFollowAircraft>(B.Obj("CameraMinimap", root.transform));
			var miniCam = mini.gameObject.AddComponent<Camera>();
			// With depth 2 the minimap camera renders after the joystick camera (depth 1).
			// Clearing only depth keeps the picture already drawn beneath it.
			miniCam.depth = 2; miniCam.clearFlags = CameraClearFlags.Depth;
			mini.cameraJoystick = camJoystick;
			return root;
		}

		// ---- joysticks: 3D sticks on the UI layer, seen by an orthographic camera that maps world x, y to screen pixels ----
		static Camera JoystickCamera(Transform root)
		{
			// The camera sits half a screen right and up, 1000 back. With orthographic size half
			// the screen height, world (0, 0) lands on the bottom-left pixel and one world unit
			// equals one pixel. A stick at x 300 therefore shows 300 px from the left edge.
			var go = B.Obj("CameraJoystick", root, new Vector3(Screen.width / 2f, Screen.height / 2f, -1000));
			go.layer = UILayer;
			var cam = go.AddComponent<Camera>();
			cam.orthographic = true; cam.orthographicSize = Screen.height / 2f;
			// A far plane of 2000 from z -1000 covers z up to 1000, so the sticks at z 0 lie
			// midway. Clearing only depth draws them over the scene.
			cam.farClipPlane = 2000; cam.depth = 1; cam.clearFlags = CameraClearFlags.Depth; cam.cullingMask = 1 << UILayer;
			return cam;
		}

		static GameObject[] Joysticks(Transform root)
		{
			var box = B.Obj("Joystick", root);
			// The left stick comes first, and ConfigPanel relies on that order. At a 2048 px
			// width, x 1748 is 300 px in from the right edge, mirroring the left stick.
			return new[] { Joystick<Joystick3DLeft>("Joystick3DLeft", box.transform, 300), Joystick<Joystick3DRight>("Joystick3DRight", box.transform, 1748) };
		}

		/// A joystick centred at screen (x, 300): its box collider gives the 400 px square the script reads touches in.
		static GameObject Joystick<T>(string name, Transform parent, float x) where T : Component
		{
			var go = B.Obj(name, parent, new Vector3(x, 300, 0));
			// A half turn about y points the object's forward axis along -z, back toward the
			// camera that looks along +z.
			go.transform.eulerAngles = new Vector3(0, 180, 0);
			go.AddComponent<MeshRenderer>();
			// Centred at y 300, the 400 px box covers y 100 to 500 and x ±200 around the stick's
			// centre. The 40 depth gives rays from the camera something to hit.
			go.AddComponent<BoxCollider>().size = new Vector3(400, 400, 40);
			var stick = B.Obj("Object002", go.transform);
			stick.AddComponent<MeshRenderer>();
			go.AddComponent<T>();
			go.layer = stick.layer = UILayer;
			return go;
		}

		// ---- the control setup shown on first run (HUDControl opens it), and the pause menu that offers it again ----
		static ControlPanelFirstConfig ConfigPanel(Transform c, GameObject[] joysticks, MeshRenderer[] meshes)
		{
			var p = B.UI("ControlsConfigPanel", c, 0, 0, 1600, 1100, false);
			p.AddComponent<Image>().sprite = B.Sprite("ConfigBackground");
			B.Text("Title", p.transform, "CONTROLS", 0, 480);
			// ConfigControl shows both arrows on Start, then the setup hides the one its mode has no room for.
			var cc = B.Add<ConfigControlMobile>(p);
			var first = B.Add<ControlPanelFirstConfig>(p);
			// The out arguments fill the setup script's labels, background and mode number, and
			// also ConfigControlMobile's stick pictures, all from one ControlModes picture.
			var modes = ControlModes("ControlModes", p.transform, out first.ControlBG, out first.numberMode, out first.Aileron, out first.Elevator, out first.Trote, out first.Rudder, out cc.joysticksImgs);
			// The arrows sit at x ±700, outside the 1200 px mode picture. ConfigControl gets the
			// same two objects as setaDireita and setaEsquerda.
			first.leftArrow = B.Button("btnConfigLeft", p.transform, first.LeftArrow, "<", -700, 0).gameObject;
			first.rightArrow = B.Button("btnConfigRight", p.transform, first.RightArrow, ">", 700, 0).gameObject;
			B.Button("btnConfigJoystick", p.transform, cc.EnableJoystickImage, "JOYSTICK", -200, -380);
			B.Button("btnConfigKeyboard", p.transform, cc.EnableKeyboard, "KEYBOARD", 200, -380);
			// Each mode has two buttons that call the same handler: a labelled one at x ∓200 and
			// an unlabelled one at ∓400. The script keeps the unlabelled ones to show which mode
			// is active.
			cc.botaoAtivaJoystick = B.Button("btnActivateJoystick", p.transform, cc.EnableJoystickImage, null, -400, -380).gameObject;
			cc.botaoAtivaTeclado = B.Button("btnActivateKeyboard", p.transform, cc.EnableKeyboard, null, 400, -380).gameObject;
			cc.imagemTeclado = B.Image("KeyboardImage", p.transform, "KeyboardControls", 0, 0, 1200, 700).gameObject;
			// The keyboard picture starts hidden and covers the mode picture when EnableKeyboard
			// shows it.
			cc.imagemTeclado.SetActive(false);
			cc.doneButton = B.Button("btnConfigDone", p.transform, first.done, "DONE", 0, -480).gameObject;
			cc.modosDeControle = modes;
			cc.setaDireita = first.rightArrow; cc.setaEsquerda = first.leftArrow;
			cc.joystickMeshs = meshes;
			first.joysticks = joysticks;
			// Index 0 is the left stick and 1 the right, as Joysticks returns them.
			first.leftControl = joysticks[0].GetComponent<Joystick3DLeft>();
			first.rightControl = joysticks[1].GetComponent<Joystick3DRight>();
			first.painelConfig = p;
			return first;
		}

		/// The picture of the control modes: both sticks and the four axis labels the arrows move between them.
		static GameObject ControlModes(string name, Transform parent, out GameObject bg, out Text number, out RectTransform aileron, out RectTransform elevator, out RectTransform throttle, out RectTransform rudder, out Image[] sticks)
		{
			var modes = B.UI(name, parent, 0, 40, 1200, 700);
			bg = B.Image("ControlBG", modes.transform, "ControlBG", 0, 0, 1200, 700).gameObject;
			var t = bg.transform;
			// Each 300 px stick image is centred at y -100, so it spans y -250 to 50. Labels at y
			// 120 sit above a stick and labels at -300 below it. Throttle and rudder go over the
			// left stick, elevator and aileron over the right.
			sticks = new[] { B.Image("ImageJoystickLeft", t, "Joystick", -350, -100, 300, 300), B.Image("ImageJoystickRight", t, "Joystick", 350, -100, 300, 300) };
			throttle = B.Text("LabelThrottle", t, "THROTTLE", -350, 120).rectTransform;
			rudder = B.Text("LabelRudder", t, "RUDDER", -350, -300).rectTransform;
			elevator = B.Text("LabelElevator", t, "ELEVATOR", 350, 120).rectTransform;
			aileron = B.Text("LabelAileron", t, "AILERON", 350, -300).rectTransform;
			number = B.Text("ModeNumber", t, "1", 0, 280);
			return modes;
		}

		static GameObject PauseMenu(Transform c, GameObject[] joysticks, GameObject missionPanel)
		{
			var p = B.UI("PauseMenu", c, 0, 0, 1600, 1100, false);
			p.AddComponent<Image>().sprite = B.Sprite("PauseBackground");
			B.Text("Title", p.transform, "PAUSE", 0, 480);
			var ps = B.Add<PauseScript>(p);
			B.Button("btnResume", p.transform, ps.ResumeGame, "RESUME", -300, -480);
			B.Button("btnLeave", p.transform, ps.BackToMenu, "MENU", 300, -480);
			// The pause menu's own ControlPanelScript lives on a child panel, so its ControlModes
			// picture is nested under that child rather than the menu.
			var cp = B.Add<ControlPanelScript>(B.UI("PauseControls", p.transform, 0, 0, 1200, 800));
			ps.modosDeControle = ControlModes("ControlModes", cp.transform, out cp.ControlBG, out cp.numberMode, out cp.Aileron, out cp.Elevator, out cp.Trote, out cp.Rudder, out ps.joysticksImgs);
			// The chained assignment gives PauseScript and ControlPanelScript the same arrow
			// object: the button calls the panel script, and the pause script keeps the object.
			ps.setaEsquerda = cp.leftArrow = B.Button("btnPauseLeft", p.transform, cp.LeftArrow, "<", -700, 0).gameObject;
			ps.setaDireita = cp.rightArrow = B.Button("btnPauseRight", p.transform, cp.RightArrow, ">", 700, 0).gameObject;
			// Only the labelled joystick button is stored as controlsButton. The unlabelled one at
			// -400 is kept separately.
			ps.controlsButton = B.Button("btnPauseJoystick", p.transform, ps.EnableJoystickImage, "JOYSTICK", -200, -380).gameObject;
			B.Button("btnPauseKeyboard", p.transform, ps.EnableKeyboard, "KEYBOARD", 200, -380);
			ps.botaoAtivaJoystick = B.Button("btnPauseActivateJoystick", p.transform, ps.EnableJoystickImage, null, -400, -380).gameObject;
			ps.botaoAtivaTeclado = B.Button("btnPauseActivateKeyboard", p.transform, ps.EnableKeyboard, null, 400, -380).gameObject;
			ps.imagemTeclado = B.Image("PauseKeyboardImage", p.transform, "KeyboardControls", 0, 0, 1200, 700).gameObject;
			ps.imagemTeclado.SetActive(false);
			// The leave-confirmation panel is a child of the pause menu. Its YES and NO buttons
			// call PauseScript, which also holds the panel as leavepanel for the back button.
			var leave = B.UI("LeavePanel", p.transform, 0, 0, 900, 500, false);
			leave.AddComponent<Image>().sprite = B.Sprite("LeaveBackground");
			B.Text("LeaveText", leave.transform, "Leave the flight?", 0, 100);
			B.Button("btnLeaveYes", leave.transform, ps.Yestomenu, "YES", -200, -120);
			B.Button("btnLeaveNo", leave.transform, ps.Notomenu, "NO", 200, -120);
			ps.leavepanel = leave;
			ps.joysticks = joysticks;
			// Only the pause's own pictures: the flight joysticks stay as the setup panel left them.
			ps.joystickMeshs = new MeshRenderer[0];
			// The pause script receives the objectives panel built by Mission, so it can act on it
			// while paused.
			ps.panelMission = missionPanel;
			return p;
		}

		// ---- speed, altitude, heading, time, pause and the minimap frame ----
		static HUDInfoMinimap InfoMinimap(Transform c, GameObject pause, ClickSound click)
		{
			// The info block shares x -774 with the objectives panel so they line up. Speed,
			// altitude and heading sit at y 60, 0 and -60 inside it.
			var info = B.Add<HUDInfoMinimap>(B.UI("InfoMinimap", c, -774, 618, 400, 200));
			var t = info.transform;
			info.lblSpeed = Tmp("LabelSpeed", t, -100, 60);
			info.lblAltitude = Tmp("LabelAltitude", t, -100, 0);
			info.lblHeading = Tmp("LabelHeading", t, -100, -60);
			info.compass = B.Image("Compass", t, "Compass", 120, 0, 120, 120).rectTransform;
			info.spt1x = B.Sprite("Time1x"); info.spt2x = B.Sprite("Time2x"); info.spt4x = B.Sprite("Time4x");
			// The time button is parented to the canvas, not to the info block. It starts on the
			// 1x sprite and addTime swaps among the three sprites.
			info.imageTime = B.Button("btnTime", c, info.addTime, null, 524, 668, 120, 120).GetComponent<Image>();
			info.imageTime.sprite = info.spt1x;
			// The minimap frame is itself the pause button, so touching the map opens the pause
			// menu through AbrirPause.
			var frame = B.Button("btnPause", c, info.AbrirPause, null, 824, 568, 300, 300);
			B.Add<ButtonPauseForMinimap>(frame.gameObject);
			info.minimap = B.Image("Minimap", frame.transform, "Minimap", 0, 0, 300, 300).gameObject;
			// The indication is a child of the minimap image, so it moves with the map. The
			// aircraft marker is a sibling made later, drawn on top at the frame's centre.
			info.mapIndication = B.Image("MapIndication", info.minimap.transform, "MapIndication", 0, 0, 40, 40).gameObject;
			info.mapAircraft = B.Image("MapAircraft", frame.transform, "MapAircraft", 0, 0, 40, 40).gameObject;
			// The stick picture sits at (724, -468), the same spot as the stick tutorial image
			// that Throttle adds.
			info.manche = B.Image("Manche", c, "Manche", 724, -468, 120, 120).gameObject;
			info.PauseMenu = pause;
			info.clickSound = click;
			return info;
		}

		// ---- the radio: two panels that slide in with the tower's words and the answer ----
		static HUDATC Atc(Transform c, CanvasScaler scaler)
		{
			var atc = B.Add<HUDATC>(B.UI("ATC", c, 0, 450, 1000, 300));
			atc.canvasScaler = scaler;
			atc.atcButton = new RectTransform[2];
			for (int i = 0; i < 2; i++)
			{
				// The two answer buttons sit at y 70 and -70, 140 apart for 120 px rows. Button i
				// calls decision(i) through a HudListener.
				var b = On(B.Button("btnATC" + (i + 1), atc.transform, null, "", 0, 70 - 140 * i, 900, 120), atc, "decision", i);
				atc.atcButton[i] = (RectTransform)b.transform;
			}
			return atc;
		}

		// ---- objectives, their help pictures, the mission-complete panel and the objects placed in the world ----
		static MissionController Mission(Transform c)
		{
			// The mission object gets a full 2048 by 1536 area, so its panels can be placed
			// anywhere on screen.
			var mc = B.Add<MissionController>(B.UI("Mission", c, 0, 0, 2048, 1536));
			var m = mc.transform;
			var panel = B.UI("MissionPanel", m, -774, 300, 450, 480);
			// The four arrays are parallel and indexed by objective slot 0 to 4. Slot i's row,
			// name, count and help button all share the same i.
			mc.manouverDisplay = new GameObject[5]; mc.manouverName = new Text[5]; mc.manouverTime = new Text[5]; mc.starCompletedBtn = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				// Rows at y 200 - 95·i give 200, 105, 10, -85, -180: 85 px rows with 10 px between
				// them.
				var row = B.UI("Objective" + (i + 1), panel.transform, 0, 200 - 95 * i, 450, 85);
				mc.manouverDisplay[i] = row;
				mc.manouverName[i] = B.Text("Name", row.transform, "", -60, 0);
				mc.manouverTime[i] = B.Text("Count", row.transform, "0/0", 110, 0);
				// Help button i calls BtnHelp(i) and is also stored as that slot's star, so one
				// object serves both roles.
				mc.starCompletedBtn[i] = On(B.Button("btnHelp" + (i + 1), row.transform, null, null, 190, 0, 70, 70), mc, "BtnHelp", i).gameObject;
			}
			mc.starCompletedImg = B.Sprites("Star", "StarCompleted");
			mc.panelDescription = B.UI("PanelDescription", m, 0, 0, 1400, 1000, false);
			mc.panelDescriptionBtn = B.UI("HelpImage", mc.panelDescription.transform, 0, 40, 1300, 850);
			mc.panelDescriptionBtn.AddComponent<RawImage>();
			B.Button("btnCloseHelp", mc.panelDescription.transform, mc.BtnClose, "CLOSE", 0, -450);
			mc.panelDescriptionImgs = new Texture[13];
			// Index id - 1 holds the texture for objective id. Its name is "Help_" plus the
			// MissionType member for that id, or "Help_None" when the enum has no such value.
			for (int id = 1; id <= 13; id++)
				mc.panelDescriptionImgs[id - 1] = new Texture2D(1, 1) { name = "Help_" + (Enum.IsDefined(typeof(DefinitionMission.MissionType), id) ? ((DefinitionMission.MissionType)id).ToString() : "None") };
			var done = B.UI("MissionCompletePanel", m, 0, 0, 1200, 800, false);
			done.AddComponent<Image>().sprite = B.Sprite("MissionCompleteBackground");
			mc.MissionCompletePanel = done;
			// The feedback and "LANDED!" texts share position (0, 200), so they are meant to be
			// shown one at a time.
			mc.MissionCompleteFeedback = B.Text("MissionCompleteFeedback", done.transform, "MISSION COMPLETE", 0, 200).gameObject;
			mc.MissionCompleteIsLanded = B.Text("MissionCompleteIsLanded", done.transform, "LANDED!", 0, 200).gameObject;
			B.Button("btnMenu", done.transform, mc.BtnGoToMenu, "MENU", -250, -250);
			B.Button("btnTryToLand", done.transform, mc.BtnTryToLand, "TRY TO LAND", 250, -250);
			mc.fireWorkParticle = B.Obj("Fireworks", m);
			mc.fireWorkParticle.AddComponent<ParticleSystem>();
			// The fireworks object starts inactive, with its particle system waiting to be
			// switched on.
			mc.fireWorkParticle.SetActive(false);
			mc.manouverText = ManouverText();
			// In the order of the objective ids 10-13 (MissionGenerate indexes id - 10).
			mc.manouverPrefs = new[] {
				MissionObject("Pole", "pole", new Vector3(15, 50, 0), new Vector3(26, 100, 4), ("PoleMesh", new Vector3(0, 50, 0), new Vector3(2, 100, 2))),
				MissionObject("Ring", "ring", Vector3.zero, new Vector3(16, 16, 4), ("RingMesh", Vector3.zero, new Vector3(20, 20, 2))),
				MissionObject("Balloon", "balloon", Vector3.zero, new Vector3(8, 10, 8), ("BalloonMesh", Vector3.zero, new Vector3(8, 10, 8)), ("BalloonString", new Vector3(0, -10, 0), new Vector3(0.1f, 10, 0.1f))),
				MissionObject("Goal", "square", new Vector3(0, 10, 0), new Vector3(28, 18, 4), ("PostLeft", new Vector3(-15, 10, 0), new Vector3(1, 20, 1)), ("PostRight", new Vector3(15, 10, 0), new Vector3(1, 20, 1)), ("Crossbar", new Vector3(0, 20, 0), new Vector3(31, 1, 1))),
			};
			return mc;
		}

		/// A mission object: the tag MissionsColliders reads and a trigger box on the object itself (the aircraft passes or
		/// enters it), with mesh parts to see.
		static GameObject MissionObject(string name, string tag, Vector3 center, Vector3 size, params (string name, Vector3 pos, Vector3 scale)[] parts)
		{
			var go = B.Obj(name);
			go.tag = tag;
			var box = go.AddComponent<BoxCollider>();
			// Marking the box as a trigger makes the aircraft overlap it instead of colliding with
			// it.
			box.isTrigger = true; box.center = center; box.size = size;
			go.AddComponent<MissionsColliders>();
			// Each part becomes a child with its own offset, scale and MeshRenderer. The collider
			// stays on the parent, so parts never change the trigger box.
			foreach (var part in parts)
			{
				var p = B.Obj(part.name, go.transform, part.pos);
				p.transform.localScale = part.scale;
				p.AddComponent<MeshRenderer>();
			}
			return go;
		}

		static GameObject BuildManouverText()
		{
			var go = B.Obj("ManouverText");
			Text3D(go, Color.white);
			// The shadow is a child offset 0.3 right, 0.3 down and 0.3 along z. It gets the same
			// TextMesh setup in black, so it moves with the white text.
			Text3D(B.Obj("Shadow", go.transform, new Vector3(0.3f, -0.3f, 0.3f)), Color.black);
			return go;
		}
		static void Text3D(GameObject go, Color color)
		{
			go.AddComponent<MeshRenderer>();
			var t = go.AddComponent<TextMesh>();
			t.fontSize = 10; t.color = color;
			// Both the text and its shadow carry their own ManouverTextManager.
			go.AddComponent<ManouverTextManager>();
		}

		// ---- HUDBotoes: a tab per panel at the screen's left edge and the six panels, which the code parks at -half a screen
		// from here (off screen) and opens at +half a screen (on it) ----
		static GameObject Panels(Transform c, CanvasScaler scaler, HUDATC atc, ControlPanelFirstConfig config, out HUDControl hudControl, out HUDEngine hudEngine)
		{
			// Tabs are stacked at y 250 - 100·i (250 down to -250). The six panels are placed at
			// 300, 180, 60, -60, -180 and -300: 110 px tall with 10 px between them.
			var bar = B.UI("HUDBotoes", c, -924, 0, 200, 700);
			var hb = B.Add<HUDBotoes>(bar);
			var group = bar.AddComponent<ToggleGroup>();
			// allowSwitchOff lets every tab be off together, which leaves no panel open.
			group.allowSwitchOff = true;
			hb.scaler = scaler;
			string[] tabs = { "TabCameras", "TabLights", "TabAutoPilot", "TabComms", "TabEngine", "TabControls" };
			// A tab tells clicked the name of its panel ("TabCameras": "PainelCameras"), which activate brings to the front.
			for (int i = 0; i < tabs.Length; i++)
				On(B.Toggle(tabs[i], bar.transform, false, null, 0, 250 - 100 * i), hb, "clicked", "Painel" + tabs[i].Substring(3)).group = group;
			hb.painelCameras = CamerasPanel(bar.transform, 300);
			hb.painelLight = LightsPanel(bar.transform, 180);
			hb.painelAutoPilot = AutoPilotPanel(bar.transform, 60);
			hb.painelComms = CommsPanel(bar.transform, -60, atc);
			hb.painelEngine = EnginePanel(bar.transform, -180, out hudEngine);
			hb.painelControls = ControlsPanel(bar.transform, -300, config.gameObject, out hudControl);
			return bar;
		}

		/// <summary>
		/// Every panel shares this base: 420 by 110, one background sprite and the HUDPainel the
		/// tabs' owner moves. The Panels calls return that HUDPainel.
		/// </summary>
		static GameObject Painel(string name, Transform bar, float y)
		{
			var p = B.UI(name, bar, 0, y, 420, 110);
			p.AddComponent<Image>().sprite = B.Sprite("PanelBackground");
			p.AddComponent<HUDPainel>();
			return p;
		}

		static HUDPainel CamerasPanel(Transform bar, float y)
		{
			var p = Painel("PainelCameras", bar, y);
			var hc = B.Add<HUDCamera>(p);
			hc.group = p.AddComponent<ToggleGroup>();
			var btn = B.Button("btnCamera", p.transform, hc.clicked, "1", -150, 0, 100, 100);
			// This depends on the camera button having a child named "Text". The number shown on
			// it is read and written through txtIdCamera.
			hc.txtIdCamera = btn.transform.Find("Text").GetComponent<Text>();
			// One entry per view of CameraManager.order (HUDCamera.init names them after it); spare entries stay unnamed.
			var list = B.UI("CameraList", p.transform, 80, 0, 260, 100);
			// All twelve entries are created at the same spot inside the list, each with a "Text"
			// and a "Number" label.
			hc.lstCameras = new RectTransform[12];
			for (int i = 0; i < hc.lstCameras.Length; i++)
			{
				var e = B.UI("CameraView" + (i + 1), list.transform, 0, 0, 260, 30);
				B.Text("Text", e.transform, "", 20, 0);
				B.Text("Number", e.transform, "", -110, 0);
				hc.lstCameras[i] = (RectTransform)e.transform;
			}
			hc.windowLeft = B.Image("WindowLeft", p.transform, "WindowLeft", -900, 0, 300, 1536).rectTransform;
			hc.windowRight = B.Image("WindowRight", p.transform, "WindowRight", 900, 0, 300, 1536).rectTransform;
			// The two side window images, at x ±900 and full 1536 height, start hidden.
			hc.windowLeft.gameObject.SetActive(false); hc.windowRight.gameObject.SetActive(false);
			return p.GetComponent<HUDPainel>();
		}

		static HUDPainel LightsPanel(Transform bar, float y)
		{
			var p = Painel("PainelLights", bar, y);
			var hl = B.Add<HUDLights>(p);
			// HUDLights.clicked numbers: 1 nav, 2 landing, 3 strobe, 4 transponder, 5 seat-belt chime, 6 passenger light.
			Toggle L(string name, int n, bool on) { return On(B.Toggle(name, p.transform, on, null, -175 + 70 * (n - 1), 0), hl, "clicked", n.ToString()); }
			hl.toggleNav = L("ToggleNavLights", 1, true);
			hl.toggleLanding = L("ToggleLandingLights", 2, false);
			hl.toggleStroble = L("ToggleStrobe", 3, true);
			hl.toggleTransponder = L("ToggleTransponder", 4, true);
			hl.toggleNoSmoke = L("ToggleNoSmoking", 5, false);
			hl.togglePassanger = L("TogglePassengerLight", 6, false);
			return p.GetComponent<HUDPainel>();
		}

		static HUDPainel AutoPilotPanel(Transform bar, float y)
		{
			var p = Painel("PainelAutoPilot", bar, y);
			var ap = B.Add<HUDAutoPilot>(p);
			B.Button("btnAutoPilot", p.transform, ap.autoPilotOnOff, "AP", -170, 0, 70, 70);
			HUDDigital D(string name, string method, int digits, bool negative, float x)
			{
				// Each readout's up button at y 40 calls the named setter with true, and its down
				// button at y -40 calls it with false. Both share the readout's x.
				On(B.Button("btn" + name + "Up", p.transform, null, "+", x, 40, 40, 30), ap, method, true);
				On(B.Button("btn" + name + "Down", p.transform, null, "-", x, -40, 40, 30), ap, method, false);
				return Digital("Digital" + name, p.transform, digits, negative, x);
			}
			ap.IAS = D("Speed", "setIAS", 3, false, -80);
			ap.heading = D("Heading", "setHeading", 3, false, 10);
			// Vertical speed is the only readout that can go below zero, so it alone gets a minus
			// sign: four digits plus the sign.
			ap.verticalSpeed = D("VerticalSpeed", "setVerticalSpeed", 4, true, 100);
			ap.altitude = D("Altitude", "setAltitude", 5, false, 190);
			return p.GetComponent<HUDPainel>();
		}

		/// A digit readout: units first, then tens, hundreds, thousands, ten thousands, and the minus sign.
		static HUDDigital Digital(string name, Transform parent, int digits, bool negative, float x)
		{
			var go = B.UI(name, parent, x, 0, 80, 40);
			var d = B.Add<HUDDigital>(go);
			var imgs = new Image[digits];
			// Digit i sits at x 30 - 15·i, so units are rightmost at 30, then tens 15, hundreds 0,
			// thousands -15 and ten thousands -30. The minus sign takes the next slot, 30 -
			// 15·digits, which is -30 for four digits.
			for (int i = 0; i < digits; i++) imgs[i] = B.Image("Digit" + (i + 1), go.transform, "Digit0", 30 - 15 * i, 0, 15, 30);
			// The first three slots are filled unconditionally, so every readout needs at least
			// three digits. The calls here pass 3, 3, 4 and 5.
			d.imgNumero = imgs[0]; d.imgDezena = imgs[1]; d.imgCentena = imgs[2];
			if (digits > 3) d.imgMilhar = imgs[3];
			if (digits > 4) d.imgDezenaMilhar = imgs[4];
			if (negative) d.imgNegativo = B.Image("Minus", go.transform, "DigitMinus", 30 - 15 * digits, 0, 15, 30);
			d.numbers = B.Sprites("Digit0", "Digit1", "Digit2", "Digit3", "Digit4", "Digit5", "Digit6", "Digit7", "Digit8", "Digit9");
			d.negative = B.Sprite("DigitMinus");
			return d;
		}

		static HUDPainel CommsPanel(Transform bar, float y, HUDATC atc)
		{
			var p = Painel("PainelComms", bar, y);
			var hc = B.Add<HUDCommunication>(p);
			B.Button("btnSeatBelt", p.transform, hc.seatBeltOnOff, "SEAT BELT", -120, 0);
			// The toggle's state is not passed on. With arg and offArg both null, each change, on
			// or off, calls atcOnOff with null or, for a parameterless method, no argument.
			On(B.Toggle("ToggleRadio", p.transform, false, null, 40, 0), atc, "atcOnOff", null);
			B.Button("btnChangeRoute", p.transform, atc.changeRoute, "ROUTE", 140, 0);
			return p.GetComponent<HUDPainel>();
		}

		static HUDPainel EnginePanel(Transform bar, float y, out HUDEngine he)
		{
			var p = Painel("PainelEngine", bar, y);
			he = B.Add<HUDEngine>(p);
			// Each row carries a HorizontalLayoutGroup, which arranges its children, so the x
			// offsets given to the engine cells below are starting values.
			var rpm = B.UI("EnginesRPM", p.transform, 0, 20, 400, 70);
			var sw = B.UI("EngineSwitches", p.transform, 0, -35, 400, 40);
			he.horizontalGroupRPM = rpm.AddComponent<HorizontalLayoutGroup>();
			he.horizontalGroupSwitch = sw.AddComponent<HorizontalLayoutGroup>();
			he.imgRPM = new RectTransform[4]; he.rpmVelocimetro = new Image[4]; he.labelPower = new Text[4]; he.engineRPMComponent = new RectTransform[4];
			he.imgSwitchOn = new Image[4]; he.imgSwitchOff = new Image[4]; he.switchComponent = new RectTransform[4];
			for (int i = 0; i < 4; i++)
			{
				string n = (i + 1).ToString();
				// Engine cells at x -150 + 100·i give -150, -50, 50, 150. The arrays hold four
				// slots whatever the aircraft's engine count.
				var e = B.UI("Engine" + n, rpm.transform, -150 + 100 * i, 0, 90, 70);
				he.engineRPMComponent[i] = (RectTransform)e.transform;
				he.rpmVelocimetro[i] = B.Image("RPMDial" + n, e.transform, "RPMDial", 0, 0, 60, 60);
				he.imgRPM[i] = B.Image("RPMNeedle" + n, e.transform, "RPMNeedle", 0, 0, 6, 30).rectTransform;
				he.labelPower[i] = B.Text("Power" + n, e.transform, "", 0, -30);
				// Held to crank the engine (enginePressed(i)), let go to stop cranking (enginePressed(-1)).
				On(B.Toggle("ToggleStart" + n, e.transform, false, null, 35, 25), he, "enginePressed", i, -1);
				// Starter button i calls starterPressed(i) on each click. Its On and Off images
				// are children of the button.
				var s = On(B.Button("btnStarter" + n, sw.transform, null, null, -150 + 100 * i, 0, 60, 40), he, "starterPressed", i);
				he.switchComponent[i] = (RectTransform)s.transform;
				he.imgSwitchOn[i] = B.Image("SwitchOn" + n, s.transform, "SwitchOn", 0, 0, 30, 30);
				he.imgSwitchOff[i] = B.Image("SwitchOff" + n, s.transform, "SwitchOff", 0, 0, 30, 30);
				// The off image starts disabled, so each switch first shows the on image.
				he.imgSwitchOff[i].enabled = false;
			}
			he.barLeft = B.Image("FuelLeft", p.transform, "FuelBar", -120, -80, 150, 14).rectTransform;
			he.barRight = B.Image("FuelRight", p.transform, "FuelBar", 120, -80, 150, 14).rectTransform;
			he.switchButton = B.Image("FuelSwitch", p.transform, "FuelSwitch", 0, -80, 30, 30).rectTransform;
			// The fuel switch sits at x 0 between the bars at ±120, and the two arrows below it
			// call switchLeft and switchRight.
			B.Button("btnFuelToLeft", p.transform, he.switchLeft, "<", -30, -110, 40, 30);
			B.Button("btnFuelToRight", p.transform, he.switchRight, ">", 30, -110, 40, 30);
			// Held to move fuel toward the switch's side (onPressed) or to dump it (outPressed).
			B.Toggle("ToggleFuelTransfer", p.transform, false, he.onPressed, -120, -110);
			B.Toggle("ToggleFuelDump", p.transform, false, he.outPressed, 120, -110);
			return p.GetComponent<HUDPainel>();
		}

		static HUDPainel ControlsPanel(Transform bar, float y, GameObject config, out HUDControl hc)
		{
			var p = Painel("PainelControls", bar, y);
			hc = B.Add<HUDControl>(p);
			var t = p.transform;
			// Index 0 is off, 1 is on and 2 is disabled, judged by the sprite names. Gear and
			// smoke start on, and flap starts off.
			hc.flapBtnOnOff = B.Sprites("ButtonOff", "ButtonOn", "ButtonDisabled");
			hc.gearBtn = B.Button("btnGear", t, hc.BtncanMoveGearSlider, "GEAR", -150, 30, 100, 60).gameObject;
			hc.flapBtn = B.Button("btnFlap", t, hc.btnFlapChangeValue, "FLAP", -40, 30, 100, 60).gameObject;
			hc.smokeBtn = B.Button("btnSmoke", t, hc.btnSmokeValue, "SMOKE", 70, 30, 100, 60).gameObject;
			hc.gearBtn.GetComponent<Image>().sprite = hc.flapBtnOnOff[1];
			hc.flapBtn.GetComponent<Image>().sprite = hc.flapBtnOnOff[0];
			hc.smokeBtn.GetComponent<Image>().sprite = hc.flapBtnOnOff[1];
			hc.breakName = B.Text("BreakName", t, "BREAK", 170, 40);
			// Each slider move calls breakValueChange. Changed(float) forwards the fixed argument,
			// here null, not the slider's value.
			hc.breakSlider = On(B.Slider("SliderBreak", t, 0, 1, 1, null, 170, 0), hc, "breakValueChange");
			hc.rudderSlider = B.Slider("SliderRudder", t, -1, 1, 0, null, -60, -30);
			hc.trimSlider = B.Slider("SliderTrim", t, -1, 1, 0, null, 170, -40);
			// Held while the rudder or trim is to move (rudderLeftPressed(true) ... (false) when let go).
			B.Toggle("ToggleRudderLeft", t, false, hc.rudderLeftPressed, -200, -30);
			B.Toggle("ToggleRudderRight", t, false, hc.rudderRightPressed, 80, -30);
			B.Toggle("ToggleTrimUp", t, false, hc.trimUpPressed, 200, -10);
			B.Toggle("ToggleTrimDown", t, false, hc.trimDownPressed, 200, -70);
			var flaps = B.UI("FlapLabels", t, -60, -70, 300, 30);
			hc.flapSliderLabels = (RectTransform)flaps.transform;
			// As many labels as the most flaps an aircraft has (a jet's five); HUDControl hides those beyond its count.
			hc.lblsFlap = new Text[5];
			// Labels at x -120 + 60·i give -120, -60, 0, 60, 120, spread along the 300 px flap
			// row.
			for (int i = 0; i < 5; i++) hc.lblsFlap[i] = B.Text("FlapLabel" + (i + 1), flaps.transform, "", -120 + 60 * i, 0);
			// The gear indicator holds one HUDGearEffect, with a text image and an arrow image.
			// gearEffects is an array of that single effect.
			hc.objGear = B.UI("GearIndicator", t, -150, -80, 100, 40, false);
			var ge = B.Add<HUDGearEffect>(B.UI("GearEffect", hc.objGear.transform, 0, 0, 100, 40));
			ge.texto = B.Image("GearText", ge.transform, "GearDown", -20, 0, 60, 30);
			ge.seta = B.Image("GearArrow", ge.transform, "GearArrow", 35, 0, 30, 30);
			hc.gearEffects = new[] { ge };
			hc.objSpoiler = B.Image("SpoilerIndicator", t, "Spoiler", 170, -80, 60, 30).gameObject;
			// HUDControl gets the first-run setup panel, which is the object it opens.
			hc.painelConfigControl = config;
			return p.GetComponent<HUDPainel>();
		}

		// ---- throttle levers over the left joystick, with the throttle tutorial ----
		static void Throttle(Transform c, HUDEngine engine)
		{
			var th = B.Add<HUDThrottle>(B.UI("Throttle", c, -404, -468, 160, 400));
			var t = th.transform;
			// There are sprite pairs for one, two and four engines only, matching the three bar
			// sets below.
			th.throttle1 = B.Sprite("Throttle1"); th.throttle2 = B.Sprite("Throttle2"); th.throttle4 = B.Sprite("Throttle4");
			th.lever1 = B.Sprite("Lever1"); th.lever2 = B.Sprite("Lever2"); th.lever4 = B.Sprite("Lever4");
			th.throttleBkg = B.Image("ThrottleBackground", t, "Throttle1", 0, 0, 160, 400);
			// A bar set of n is centred on 0 with 30 px spacing. For n = 4, -30·3/2 = -45 gives
			// bars at -45, -15, 15, 45. For n = 2 they are at -15 and 15, and for n = 1 at 0.
			Image[] Bars(int n) { var a = new Image[n]; for (int i = 0; i < n; i++) a[i] = B.Image("Bar" + n + "_" + (i + 1), t, "ThrottleBar", -30 * (n - 1) / 2f + 30 * i, -100, 20, 200); return a; }
			th.barLever1 = Bars(1); th.barLever2 = Bars(2); th.barLever4 = Bars(4);
			th.lever = B.Image("ThrottleLever", t, "Lever1", 0, 0, 120, 60);
			th.slider = B.Slider("SliderThrottle", t, -0.2f, 1, 0, null, 0, -230);
			// The throttle reads the engine panel built by Panels, so Throttle runs after Panels.
			th.engineHud = engine;
			th.phantomTuto = B.Image("TutorialThrottle", t, "TutorialFinger", 0, -150, 80, 80).gameObject;
			// The stick tutorial goes on the canvas at the stick picture's spot, and GyroImagePC
			// is the keyboard picture offered for it.
			th.gyroTuto = B.Image("TutorialStick", c, "TutorialStick", 724, -468, 200, 200).gameObject;
			th.GyroImagePC = B.Sprite("TutorialKeyboard");
		}

		/// One toggle per extra the aircraft has (HUDExtra shows as many as it finds).
		static void Extras(Transform c)
		{
			var he = B.Add<HUDExtra>(B.UI("Extras", c, -404, -100, 120, 300));
			he.btnExtra = new Toggle[3];
			for (int i = 0; i < 3; i++)
			{
				// Slots at y 100, 0, -100. Toggle i calls clicked(i) and starts hidden until
				// HUDExtra shows it.
				he.btnExtra[i] = On(B.Toggle("ToggleExtra" + (i + 1), he.transform, false, null, 0, 100 - 100 * i), he, "clicked", i);
				he.btnExtra[i].gameObject.SetActive(false);
			}
		}

		/// The cockpit instruments strip along the bottom of the screen: its rect starts at the bottom-left corner.
		static void Instruments(Transform c)
		{
			var go = B.UI("Instruments", c, -Screen.width / 2f, -Screen.height / 2f, Screen.width, 300);
			((RectTransform)go.transform).pivot = Vector2.zero;
			go.AddComponent<HUDInstrumentsAirplane>();
		}

		static void Reset(Transform c, HUDControl hudControl)
		{
			// The reset button sits at (374, 668), left of the time button at 524 on the same row.
			var b = B.Button("btnReset", c, null, null, 374, 668, 120, 120);
			var rewind = B.Add<RewindButton>(b.gameObject);
			var reset = B.Add<ResetAirplane>(b.gameObject);
			// Two handlers share one click. The rewind listener is added first, and then
			// HudListener calls Reset(false).
			b.onClick.AddListener(rewind.OnClick);
			On(b, reset, "Reset", false);
			// This reads the gear and flap buttons that ControlsPanel created, so Reset must run
			// after Panels.
			reset.Gear = hudControl.gearBtn.GetComponent<Image>();
			reset.flap = hudControl.flapBtn.GetComponent<Image>();
			reset.panelControls = hudControl.gameObject;
			reset.hudControl = hudControl;
		}

		// ---- small helpers ----
		static TextMeshProUGUI Tmp(string name, Transform parent, float x, float y)
		{
			var t = B.UI(name, parent, x, y, 180, 50).AddComponent<TextMeshProUGUI>();
			// Each label starts at "0" until HUDInfoMinimap writes a reading.
			t.text = "0";
			return t;
		}

		static AudioSource Audio(GameObject go, string clip)
		{
			var a = go.AddComponent<AudioSource>();
			// The clip is created with only its name set. With playOnAwake off, the source stays
			// silent until a script plays it.
			a.clip = new AudioClip { name = clip };
			a.playOnAwake = false;
			return a;
		}

		/// <summary>
		/// Each wiring adds its own HudListener component, so an object wired twice carries two.
		/// </summary>
		static HudListener Listener(GameObject go, Component target, string method, object arg, object offArg)
		{
			var l = go.AddComponent<HudListener>();
			l.target = target; l.method = method; l.arg = arg; l.offArg = offArg;
			return l;
		}
		static Button On(Button b, Component target, string method, object arg)
		{
			// A button click always sends the fixed arg.
			b.onClick.AddListener(Listener(b.gameObject, target, method, arg, null).Fire);
			return b;
		}
		static Toggle On(Toggle t, Component target, string method, object arg, object offArg = null)
		{
			// Toggle.onValueChanged passes a bool, so the method group binds to Changed(bool),
			// which chooses between arg and offArg.
			t.onValueChanged.AddListener(Listener(t.gameObject, target, method, arg, offArg).Changed);
			return t;
		}
		static Slider On(Slider s, Component target, string method)
		{
			// Slider.onValueChanged passes a float, so this binds to Changed(float).
			s.onValueChanged.AddListener(Listener(s.gameObject, target, method, null, null).Changed);
			return s;
		}
	}

	/// A listener as the editor keeps one: the named method of the target with a fixed argument (a toggle that turns
	/// off passes offArg when it has one). A component, so Instantiate points the copy's listeners at the copy.
	public class HudListener : MonoBehaviour
	{
		/// <summary>
		/// The object whose method is called. Send looks the method up on this object's runtime
		/// type.
		/// </summary>
		public Component target;
		public string method;
		/// <summary>
		/// arg goes out on clicks, slider moves and toggles turning on. offArg matters only to
		/// Changed(bool) when a toggle turns off.
		/// </summary>
		public object arg, offArg;

		public void Fire() { Send(arg); }
		/// <summary>
		/// Example: an engine start toggle with arg 2 and offArg -1 sends 2 when on and -1 when
		/// off. A tab toggle has no offArg, so it sends its panel name both ways.
		/// </summary>
		public void Changed(bool on) { Send(on || offArg == null ? arg : offArg); }
		public void Changed(float value) { Send(arg); }

		void Send(object a)
		{
			// Public and non-public instance methods are both searched, so a handler does not have
			// to be public.
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A one-parameter method gets the argument, boxed as set, and any other method is
			// called with no arguments. If the handler throws, its own exception is rethrown from
			// the TargetInvocationException wrapper with its original stack trace.
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { a } : null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}
