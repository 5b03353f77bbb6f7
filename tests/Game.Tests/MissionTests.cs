// Jobs G12-G15: manoeuvres, mission objects, mission end and landing, crash and reset, driven through the player's
// commands. The aircraft is held (kinematic) on set paths, so the results do not hang on the flight's tuning; the stick
// the manoeuvres read is the real right joystick.
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MissionTests
	{
		const string Key = "ailerontrainner_Mission_0";
		static readonly Vector3 Start = new Vector3(-23, -0.1f, 63);

		/// A flight started directly (`player GameScene`: Mission_01, a loop), joysticks in mode 1, after 1 s.
		static Play Flight()
		{
			var p = new Play("GameScene", new[] { "AlreadyShowedConfigControl=6969", "Control=1" });
			p.Do("wait 1");
			return p;
		}

		/// Mission N of bargteheide chosen and played from the menu (paid), with 3 units of fuel, after 1 s and a take-off.
		static Play Mission(int n)
		{
			var p = new Play("MenuScene", new[] { "currency_fuel=3", "AlreadyShowedConfigControl=6969", "Control=1", Key + n + "_bargteheide=0" }, new PaidBilling("bargteheide", "ailerontrainner"));
			p.Do("wait 2", "click Mission_Mission_0" + n + "_bargteheide", "click btnPlay", "wait 1");
			// Off the ground: 30 m up along the heading in 2 s.
			Vector3 a = Plane.position;
			Quaternion r = Plane.rotation;
			Fly(p, 2, t => (a + r * new Vector3(0, 30 * t, 60 * t), r));
			return p;
		}

		static Transform Plane { get { return UnityEngine.Object.FindObjectOfType<TGPlaneControl>().transform; } }
		static string Screen(Play p) { return p.Do("screen"); }
		static bool Texts(string text) { return UnityEngine.Object.FindObjectsOfType<TextMesh>().Any(t => t.text == text); }

		/// Holds the aircraft (kinematic) on a path for SECONDS and 0.2 s more at its end: at(t) gives its place and rotation for t from 0 to 1.
		static void Fly(Play p, float seconds, Func<float, (Vector3, Quaternion)> at)
		{
			var plane = Plane;
			plane.GetComponent<Rigidbody>().isKinematic = true;
			int n = Mathf.RoundToInt(seconds * 60);
			for (int i = 0; i <= n + 12; i++)
			{
				var (pos, rot) = at(Mathf.Min(1, i / (float)n));
				plane.position = pos; plane.rotation = rot;
				p.Do("frames 1");
			}
		}

		/// Level flight from 40 m before the object to 40 m past it, through its trigger's centre, across its face.
		static void Through(Play p, GameObject obj)
		{
			var box = obj.GetComponent<BoxCollider>();
			Vector3 c = obj.transform.TransformPoint(box.center), f = obj.transform.forward;
			Fly(p, 2, t => (c + f * (80 * t - 40), Quaternion.LookRotation(f)));
		}

		static GameObject Object(string tag) { return UnityEngine.Object.FindObjectsOfType<MissionsColliders>().First(m => m.tag == tag).gameObject; }

		[Fact]
		public void G12_LoopIsRecognised()
		{
			using var p = Flight();
			// Stick right (the right joystick): a roll; stick back, then back and right near the vertical: over the top
			// and roll out, an Immelmann; stick back: a loop of radius 100 m; all at 300 m.
			Vector3 o = new Vector3(0, 300, 0);
			p.Do("touch 1748 300", "frames 1", "drag 1848 300");
			Fly(p, 4, t => (o, Quaternion.Euler(0, 0, -360 * t)));
			Assert.True(Texts("Roll"));
			p.Do("drag 1748 200");
			Fly(p, 2, t => (o, Quaternion.Euler(-85 * t, 0, 0)));
			p.Do("drag 1848 200");
			Fly(p, 2, t => (o, Quaternion.Euler(-85 - 95 * Mathf.Min(1, 2 * t), 0, 0) * Quaternion.Euler(0, 0, 180 * Mathf.Max(0, 2 * t - 1))));
			Assert.True(Texts("Immelman"));
			p.Do("drag 1748 200");
			Fly(p, 8, t =>
			{
				float a = 360 * t * Mathf.Deg2Rad;
				return (o + 100 * new Vector3(0, 1 - Mathf.Cos(a), Mathf.Sin(a)), Quaternion.Euler(-360 * t, 0, 0));
			});
			string s = Screen(p);
			Assert.Contains("Name \"Loop\"\n        Count \"1/1\"\n        btnHelp1 image StarCompleted", s);
			Assert.Contains("ManouverText(Clone) [MeshRenderer, \"Loop\"]", p.Do("world"));
			Assert.Equal(0, Engine.ExceptionCount);
		}

		[Fact]
		public void G13_MissionObjects()
		{
			using (var p = Mission(4))
			{
				Through(p, Object("ring"));
				Assert.True(Texts("RING \nPASSED"));
				Through(p, Object("balloon"));
				Assert.True(Texts("BALLOON \nDESTROYED"));
				string s = Screen(p), w = p.Do("world");
				Assert.Contains("Name \"Balloon\"\n        Count \"1/2\"", s);
				Assert.Contains("Name \"Ring\"\n        Count \"1/2\"", s);
				Assert.Equal(1, w.Split("Ring(Clone)/RingMesh").Length - 1);
				Assert.Equal(1, w.Split("Balloon(Clone)/BalloonMesh").Length - 1);
			}
			using (var p = Mission(5))
			{
				Through(p, Object("pole"));
				Through(p, Object("square"));
				Assert.True(Texts("GOAL \nPASSED"));
				string s = Screen(p);
				Assert.Contains("Name \"Pass from behind Pole\"\n        Count \"1/1\"\n        btnHelp2 image StarCompleted", s);
				Assert.Contains("Name \"Goal\"\n        Count \"1/1\"\n        btnHelp3 image StarCompleted", s);
				Assert.DoesNotContain("Pole(Clone)", p.Do("world"));
				Assert.Equal(0, Engine.ExceptionCount);
			}
		}

		/// Back in the menu: mission N saved as STATUS for this airplane, the next one unlocked, one unit of fuel back
		/// (3, less 1 to play), the flown time reported.
		static void Finished(int n, MissionStatus status)
		{
			Assert.Equal("MenuScene", Engine.ActiveScene);
			Assert.Equal(status, PlayerPrefsHelper.GetMissionStatus("ailerontrainner", "Mission_0" + n + "_bargteheide"));
			Assert.Equal(MissionStatus.Unlocked, PlayerPrefsHelper.GetMissionStatus("ailerontrainner", "Mission_0" + (n + 1) + "_bargteheide"));
			Assert.Equal(3, PlayerPrefsHelper.GetFuel());
			Assert.InRange(Assert.Single(TGTools.Social.reportedScores), 2, 60);
			Assert.Equal(0, Engine.ExceptionCount);
		}

		[Fact]
		public void G14_MissionEnd()
		{
			// All done: the complete panel; "menu" finishes; the menu shows the done frame and the next mission open (M4).
			using (var p = Mission(2))
			{
				Through(p, Object("ring"));
				Assert.Contains("MissionCompletePanel image MissionCompleteBackground size 1200x800\n      MissionCompleteFeedback \"MISSION COMPLETE\"", p.Do("wait 1.5", "screen"));
				p.Do("click btnMenu", "frames 1");
				Finished(2, MissionStatus.Completed);
				string s = p.Do("wait 2", "screen");
				Assert.Matches("Mission_Mission_02_bargteheide .*\n *AirportImageFrame image doneMissionSprite", s);
				Assert.Equal(2, s.Split("ImageLocked(Clone)").Length - 1);
			}
			// "Try to land" adds the landing; a landing (an approach, let go 0.6 m over the ground at 12 m/s) completes it.
			using (var p = Mission(2))
			{
				Through(p, Object("ring"));
				p.Do("wait 1.5", "click btnTryToLand", "wait 5");
				Assert.Contains("Name \"Land the aircraft\"\n        Count \"0/1\"", Screen(p));
				Fly(p, 3, t => (new Vector3(0, 20 - 19.5f * t, 36 * t - 36), Quaternion.identity));
				var rb = Plane.GetComponent<Rigidbody>();
				rb.isKinematic = false; rb.velocity = new Vector3(0, -1, 12); rb.angularVelocity = Vector3.zero;
				Assert.Contains("MissionCompleteIsLanded \"LANDED!\"", p.Do("wait 8", "screen"));
				p.Do("wait 4");
				Finished(2, MissionStatus.Landed);
			}
			// The airport's finish area: 15 s in it.
			using (var p = Mission(1))
			{
				Fly(p, 2, t => (new Vector3(-1100 - 100 * t, 3, 0), Quaternion.Euler(0, -90, 0)));
				p.Do("wait 12");
				Assert.Equal("GameScene", Engine.ActiveScene);
				p.Do("wait 3");
				Finished(1, MissionStatus.Landed);
			}
		}

		/// The aircraft broke apart: parts loose and falling, model hidden, engines off, the tower view, the explosion.
		static void Broken(Play p)
		{
			Assert.True(UnityEngine.Object.FindObjectOfType<TGDestroyAircraft>().isDestroyed);
			Assert.All(Plane.GetComponent<TGEnginesManager>().engines, e => Assert.False(e.on));
			Assert.Equal(8, CameraManager.cameraIndex);
			string w = p.Do("world");
			Assert.Matches("\nDestroyAircraft/Fuselage \\[MeshRenderer\\]", w);
			Assert.Contains("[audio TG_Explosion", w);
			Assert.DoesNotContain("_model/Body", w);
			Assert.Contains("Tower/Main Camera [camera]", w);
			Assert.NotNull(UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == "Fuselage").GetComponent<Rigidbody>());
		}

		/// A new aircraft stands at the start point, whole.
		static void AtStart()
		{
			Assert.InRange(Vector3.Distance(Plane.position, Start), 0, 0.5f);
			Assert.False(UnityEngine.Object.FindObjectOfType<TGDestroyAircraft>().isDestroyed);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<TGPlaneControl>());
		}

		[Fact]
		public void G15_CrashAndReset()
		{
			using var p = Flight();
			// Into the ground at 45 degrees, engines running.
			p.Do("key Alpha5");
			Assert.True(Plane.GetComponent<TGEnginesManager>().engines[0].on);
			Fly(p, 1, t => (new Vector3(0, 20 - 22 * t, 22 * t), Quaternion.Euler(45, 0, 0)));
			Broken(p);
			p.Do("wait 3");
			AtStart();
			// Into the airport's control tower.
			Fly(p, 1, t => (new Vector3(-1150 - 60 * t, 15, 400), Quaternion.Euler(0, -90, 0)));
			Broken(p);
			p.Do("wait 3");
			AtStart();
			// Below zero where no ground stops it (the terrain's collider off, as over water).
			UnityEngine.Object.FindObjectOfType<TerrainScript>().GetComponent<BoxCollider>().enabled = false;
			Fly(p, 1, t => (new Vector3(0, 5 - 8 * t, 20 * t), Quaternion.identity));
			Broken(p);
			p.Do("wait 3");
			AtStart();
			// Space, and the reset button, any time.
			Fly(p, 1, t => (new Vector3(0, 100, 0), Quaternion.identity));
			p.Do("key Space");
			AtStart();
			Fly(p, 1, t => (new Vector3(0, 100, 0), Quaternion.identity));
			p.Do("click btnReset");
			AtStart();
			// Only the new aircraft leaves a trail.
			p.Do("frames 1");
			Assert.Single(UnityEngine.Object.FindObjectsOfType<TGTrailManager>());
			Assert.Equal(0, Engine.ExceptionCount);
		}
	}
}
