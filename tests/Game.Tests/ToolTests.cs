// Jobs T1-T7: the maker's tool components, each added to a small scene of its own and run by the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test builds a one-off scene through Scene and steps the engine by frames or seconds of
	/// game time, at the 60 frames a second the frame counts below assume.
	/// </summary>
	public class ToolTests
	{
		/// A fresh world holding only what BUILD makes (with the player's prefabs when PREFABS), loaded.
		static void Scene(Action build, bool prefabs = false)
		{
			// With prefabs the menu run is started first; either way, scene T is registered with
			// BUILD and loaded at once.
			if (prefabs) Host.Start("MenuScene"); else Engine.Reset();
			Engine.RegisterScene("T", build);
			Engine.LoadSceneNow("T");
		}
		/// <summary>
		/// Passes within 0.01 units and reports both vectors on failure.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " expected, got " + actual); }

		[Fact]
		public void T1_ScreenShotsAndResizeTexture()
		{
			Camera cam = null;
			Scene(() =>
			{
				var c = new GameObject("AirplaneButtons") { tag = "MainCamera" };
				(cam = c.AddComponent<Camera>()).orthographic = true;
				c.AddComponent<AudioListener>();
				new GameObject("Generator").AddComponent<ScreenShotGenerator>().airplanes = new[] { Resources.Load<GameObject>("Aircrafts/cezna_172"), Resources.Load<GameObject>("Aircrafts/fighter_15") };
			}, true);
			// After 10 frames the first airplane stands kinematic with its gear animation at speed
			// 100, and no GameCamera exists.
			Engine.Frames(10);
			var cezna = GameObject.Find("cezna_172(Clone)");
			Assert.True(cezna.GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(100f, cezna.GetComponentInChildren<Animation>()["Gear"].speed);
			Assert.True(UnityEngine.Object.FindObjectOfType<GameCamera>() == null);
			// Each shot sizes the orthographic camera to the airplane's length (8.3, 19.4) over its type's divisor.
			Engine.Frames(50);
			Assert.True(cezna == null);
			// 8.3 / 2 × 1.25 = 5.1875.
			Assert.Equal(8.3f / 2 * 1.25f, cam.orthographicSize, 3);
			Engine.Wait(1);
			var fighter = GameObject.Find("fighter_15(Clone)");
			Assert.Equal(100f, fighter.GetComponentInChildren<Animation>(true)["Gear"].speed);
			// 19.4 / 2.2 × 1.25 ≈ 11.02.
			Assert.Equal(19.4f / 2.2f * 1.25f, cam.orthographicSize, 3);
			// A fighter: the camera looks at its centre of gravity, then the airplane moves down and left by 7.
			Vector3 pivot = fighter.transform.Find("Cog/[PIVOT_CENTER_OF_GRAVITY]").position + new Vector3(7, 7, 0);
			Near(new Vector3(-7, -7, 0), fighter.transform.position);
			Near((pivot - cam.transform.position).normalized, cam.transform.forward);
			// After the shots the camera clears to the skybox and renders with no target texture.
			Assert.True(cam.clearFlags == CameraClearFlags.Skybox && cam.targetTexture == null);

			// A 4x4 texture whose red rises with x and green with y (0, 1/3, 2/3, 1), made 3x3: each new pixel samples
			// the source at 0, 4/3, 8/3; nearest rounds that to a pixel, bilinear interpolates, average takes the cells around.
			var src = new Texture2D(4, 4);
			for (int y = 0; y < 4; y++) for (int x = 0; x < 4; x++) src.SetPixel(x, y, new Color(x / 3f, y / 3f, 0));
			// Bilinear at 4/3 lies a third of the way from 1/3 to 2/3, giving 4/9, and at 8/3
			// gives 8/9; nearest rounds 4/3 to pixel 1 and 8/3 to pixel 3.
			var expected = new Dictionary<ScreenShotGenerator.ImageFilterMode, float[]>
			{
				{ ScreenShotGenerator.ImageFilterMode.Nearest, new[] { 0, 1 / 3f, 1 } },
				{ ScreenShotGenerator.ImageFilterMode.Bilinear, new[] { 0, 4 / 9f, 8 / 9f } },
				{ ScreenShotGenerator.ImageFilterMode.Average, new[] { 0, 1 / 6f, 5 / 6f } },
			};
			foreach (var e in expected)
			{
				var t = ScreenShotGenerator.ResizeTexture(src, e.Key, 3, 3);
				Assert.Equal(3, t.width);
				for (int i = 0; i < 9; i++)
				{
					// i % 3 is the column x, which red follows; i / 3 is the row y, which green
					// follows.
					Assert.Equal(e.Value[i % 3], t.GetPixel(i % 3, i / 3).r, 4);
					Assert.Equal(e.Value[i / 3], t.GetPixel(i % 3, i / 3).g, 4);
				}
			}
		}

		/// The maker's debug scene: DebugSceneScript with an airplane prefab placed away from the origin.
		static void DebugScene()
		{
			Scene(() =>
			{
				var prefab = Resources.Load<GameObject>("Aircrafts/cezna_172");
				// The prefab itself is placed at (5, 5, 5), so an instance at the origin shows the
				// script sets the position.
				prefab.transform.position = new Vector3(5, 5, 5);
				new GameObject("Debug").AddComponent<DebugSceneScript>().prefabToInstall = prefab;
			}, true);
			Engine.Frame();
		}

		[Fact]
		public void T2_DebugSceneInstallsPrefabAtOrigin()
		{
			DebugScene();
			var plane = GameObject.Find("cezna_172(Clone)");
			Near(Vector3.zero, plane.transform.position);
			// eixoDistancia matches the 8.3 length T1 uses for the same airplane.
			Assert.Equal(8.3f, plane.GetComponent<TGAircraftCreator>().eixoDistancia, 3);
			Assert.Equal(0, Engine.ExceptionCount);
		}

		[Fact]
		public void T3_DebugHudShowsFlightValues()
		{
			TGPlaneControl pc = null;
			Scene(() =>
			{
				// The flight scripts are switched off so the values set here stay as they are.
				var go = new GameObject("Plane");
				go.transform.position = new Vector3(0, 321.7f, 0);
				pc = go.AddComponent<TGPlaneControl>();
				pc.enabled = false; pc.IAS = 140; pc.VerticalSpeed = -3.6f; pc.aerobrakeon = true;
				var ac = go.AddComponent<AirplaneController>();
				ac.enabled = false; ac.throttle = 0.75f;
				go.AddComponent<TGDebugHud>();
			});
			Engine.Frame();
			// -3.6 prints as -3 and 321.7 as 321, both cut toward zero; a throttle of 0.75 prints
			// as 75%.
			Assert.Contains("\nSpeed: 140Kts\nV. Speed: -3m/s\nThrottle: 75%\nAerobrake: ON\nAltitude: 321", GUI.drawn[0]);
			pc.IAS = 150; pc.aerobrakeon = false;
			Engine.Frame();
			Assert.Contains("\nSpeed: 150Kts\nV. Speed: -3m/s\nThrottle: 75%\nAerobrake: OFF", GUI.drawn[0]);
		}

		[Fact]
		public void T4_CameraTestMovesAndTurns()
		{
			Transform t = null;
			Scene(() => t = new GameObject("Cam").AddComponent<CameraTest>().transform);
			Input.PressKey(KeyCode.UpArrow); Engine.Frames(60); Input.ReleaseKey(KeyCode.UpArrow);
			// 60 frames, one second, of Up moves 200 along z.
			Near(new Vector3(0, 0, 200), t.position);
			Input.SetAxis("Mouse X", 6); Engine.Frame();
			// Mouse X alone does not turn the camera; the turn waits for the left button.
			Assert.Equal(0f, t.eulerAngles.y);
			Input.PressKey(KeyCode.Mouse0); Engine.Frame(); Input.ReleaseKey(KeyCode.Mouse0); Engine.Frame();
			// With the button held for one frame, the camera faces 90 degrees.
			Assert.Equal(90f, t.eulerAngles.y, 2);
			Input.SetAxis("Mouse X", 0);
			Input.PressKey(KeyCode.UpArrow); Engine.Frames(30); Input.ReleaseKey(KeyCode.UpArrow);
			// Facing +x, half a second of Up adds 100 along x.
			Near(new Vector3(100, 0, 200), t.position);
			Input.SetAxis("Mouse Y", 1); Engine.Frames(5);
			// Mouse Y 1 over 5 frames pitches to 300, that is -60 degrees.
			Assert.Equal(300f, t.eulerAngles.x, 2);
		}

		[Fact]
		public void T5_SmallMovers()
		{
			GameObject plane = null, follower = null, collider = null, cloud = null, sea = null, hold = null, smoke = null, debris = null;
			Scene(() =>
			{
				plane = new GameObject("Aircraft");
				follower = new GameObject("Follower");
				follower.transform.parent = plane.transform;
				// The follower starts 2 up and 5 behind the airplane at the origin.
				follower.transform.position = new Vector3(0, 2, -5);
				follower.AddComponent<FollowAircraft>().objeto = plane;
				(collider = new GameObject("Collider")).AddComponent<ColiderFollowAircraft>().objeto = plane;
				new GameObject("Zero").AddComponent<TestToZero>().objeto = plane;
				(cloud = new GameObject("Cloud")).AddComponent<TranslateObject>();
				(sea = new GameObject("Sea")).AddComponent<TGFixedOceanHeight>().oceanHeight = -1;
				(hold = new GameObject("Hold")).transform.localPosition = new Vector3(1, 2, 3);
				hold.AddComponent<TGHoldLocalPosition>();
				(smoke = new GameObject("Smoke")).AddComponent<RoadSmokeManager>().timeToDestroy = 0.5f;
				(debris = new GameObject("Debris")).AddComponent<DestroyAfterSeconds>().TimeToDestroy = 1.5f;
			});
			Engine.Frame();
			plane.transform.position = new Vector3(10, 50, 20);
			plane.transform.eulerAngles = new Vector3(0, 90, 0);
			sea.transform.position = new Vector3(3, 8, 4);
			hold.transform.localPosition = new Vector3(5, 7, 9);
			Engine.Frame();
			Assert.Null(follower.transform.parent);
			// The offset (0, 2, -5) is kept in world axes, not turned with the 90 degree yaw,
			// while the yaw itself is copied.
			Near(new Vector3(10, 52, 15), follower.transform.position);
			Assert.Equal(90f, follower.transform.eulerAngles.y, 2);
			Assert.Equal(plane.transform.position, collider.transform.position);
			Assert.Equal(plane.transform.rotation, collider.transform.rotation);
			// The sea keeps x and z and is held at height -1.
			Assert.Equal(new Vector3(3, -1, 4), sea.transform.position);
			// Only local y follows the change; x and z go back to 1 and 3.
			Assert.Equal(new Vector3(1, 7, 3), hold.transform.localPosition);
			Input.PressKey(KeyCode.P); Engine.Frame(); Input.ReleaseKey(KeyCode.P);
			// P moves the airplane to x 0 and z 0 and keeps its height.
			Assert.Equal(new Vector3(0, 50, 0), plane.transform.position);
			Engine.Frames(30);
			// 30 frames are 0.5 s: the smoke with 0.5 s is gone, the debris with 1.5 s remains.
			Assert.True(smoke == null && debris != null);
			// 33 frames have run, so the cloud moved 33/60 s at 1/6 unit a second along -x.
			Assert.Equal(-33 / 60f / 6, cloud.transform.position.x, 4);
			Engine.Frames(60);
			// 93 frames, 1.55 s, pass the debris's 1.5 s.
			Assert.True(debris == null);
		}

		[Fact]
		public void T6_CubeFacesLoggedAndColumnsTurned()
		{
			var log = new List<string>();
			Application.LogCallback onLog = (c, s, t) => log.Add(c);
			ArrumadorDeCubo cube = null;
			Scene(() => cube = new GameObject("Cube").AddComponent<ArrumadorDeCubo>());
			// The log is hooked only for the first frame, in which the cube logs its faces.
			Application.logMessageReceived += onLog;
			try { Engine.Frame(); } finally { Application.logMessageReceived -= onLog; }
			// Face i starts filled with i: three row lines and then an empty line per face.
			Assert.Equal(Enumerable.Range(0, 6).SelectMany(i => new[] { i + " :" + i + " " + i + " " + i, i + " :" + i + " " + i + " " + i, i + " :" + i + " " + i + " " + i, "" }), log);
			// All three columns turned up: face 1 takes face 3's colour, 3 takes 5's, 5 takes 0's, 0 takes 1's.
			var cubo = (int[,,])typeof(ArrumadorDeCubo).GetField("cubo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cube);
			int[] faces = { 1, 3, 2, 5, 4, 0 };
			// 54 cells: i / 9 is the face, i / 3 % 3 the row, i % 3 the column.
			for (int i = 0; i < 54; i++) Assert.Equal(faces[i / 9], cubo[i / 9, i / 3 % 3, i % 3]);
		}

		[Fact]
		public void T7_StarterEngineAndPropeller()
		{
			TGSimpleEngine engine = null;
			TGHidroProp prop = null;
			Scene(() =>
			{
				var go = new GameObject("BoatEngine");
				var starter = go.AddComponent<TGEngineStarter>();
				starter.starterRpm = 100; starter.speed = 100;
				engine = go.AddComponent<TGSimpleEngine>();
				var p = new GameObject("Propeller");
				p.transform.parent = go.transform;
				prop = p.AddComponent<TGHidroProp>();
				prop.efficiencyFactor = 0.5f;
			});
			Engine.Wait(1);
			// After 1 s the starter has raised rpm part way toward its 100 and added over 90
			// torque.
			Assert.True(engine.rpm > 0 && engine.rpm < 100 && engine.addedTorque > 90);
			Engine.Wait(2);
			float torque = engine.addedTorque;
			Engine.Wait(12);
			// Past the starter rpm the starter adds nothing more; the engine settles at torque / friction.
			Assert.Equal(torque, engine.addedTorque);
			Assert.Equal(torque / engine.friction, engine.rpm, 1.0);
			// The propeller's rotation rate is rpm / 9.549, and its force is half the engine's by
			// the 0.5 efficiency.
			Assert.Equal(engine.rpm / 9.549f, prop.deltaRotation);
			Assert.Equal(engine.outputForce * 0.5f, prop.outputForce);
			float z = prop.transform.localEulerAngles.z;
			Engine.Frames(6);
			// 6 frames are 0.1 s, so z turns by deltaRotation × 0.1 degrees.
			Assert.Equal(prop.deltaRotation * 0.1f, Mathf.DeltaAngle(z, prop.transform.localEulerAngles.z), 2);
			// Only z turns.
			Assert.Equal(0f, prop.transform.localEulerAngles.x);
		}
	}
}
