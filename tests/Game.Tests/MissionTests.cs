// Jobs G12-G15: manoeuvres, mission objects, mission end and landing, crash and reset, driven through the player's
// commands. The aircraft is moved along a path (kinematic) where a flight would take long; the stick is the real one.
using System;
using System.IO;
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

		static void Fresh(TGBilling billing)
		{
			TGGameManager.currentMission = null;
			TGGameManager.currentAirplane = null;
			AircraftsPrefab.selectedAircraft = null;
			CampaignMission.currentCity = "bargteheide";
			PauseScript.missionCompleted = false;
			HUDAutoPilot.autoPilotOn = false;
			TGTools.Billing = billing;
			TGTools.Ads = new TGAds();
			TGTools.Social = new TGSocial();
		}

		/// A flight started directly (`player GameScene`: Mission_01, a loop), joysticks in mode 1, after 1 s.
		static Play Flight()
		{
			Fresh(new TGBilling());
			var p = new Play("GameScene", q => File.WriteAllLines(q.Prefs, new[] { "AlreadyShowedConfigControl=6969", "Control=1" }));
			p.Do("wait 1");
			return p;
		}

		/// Mission N of bargteheide chosen and played from the menu (paid), with 3 units of fuel, after 1 s.
		static Play Mission(int n)
		{
			Fresh(new PaidBilling("bargteheide", "ailerontrainner"));
			var p = new Play("MenuScene", q => File.WriteAllLines(q.Prefs, new[] { "currency_fuel=3", "AlreadyShowedConfigControl=6969", "Control=1", Key + n + "_bargteheide=0" }));
			p.Do("wait 2", "click Mission_Mission_0" + n + "_bargteheide", "click btnPlay", "wait 1");
			return p;
		}

		static Transform Plane { get { return UnityEngine.Object.FindObjectOfType<TGPlaneControl>().transform; } }
		static string Screen(Play p) { return p.Do("screen"); }
		static bool Texts(string text) { return UnityEngine.Object.FindObjectsOfType<TextMesh>().Any(t => t.text == text); }

		/// Holds the aircraft (kinematic) on a path for SECONDS: at(t) gives its place and rotation for t from 0 to 1.
		static void Fly(Play p, float seconds, Func<float, (Vector3, Quaternion)> at)
		{
			var plane = Plane;
			plane.GetComponent<Rigidbody>().isKinematic = true;
			int n = Mathf.RoundToInt(seconds * 60);
			for (int i = 0; i <= n; i++)
			{
				var (pos, rot) = at(i / (float)n);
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
			// Stick right (the right joystick): a roll; stick back: up to 110 degrees, then stick right: over the top and
			// roll out, an Immelmann; stick back: a loop of radius 100 m, all at 300 m.
			Vector3 o = new Vector3(0, 300, 0);
			p.Do("touch 1748 300", "frames 1", "drag 1848 300");
			Fly(p, 4, t => (o, Quaternion.Euler(0, 0, -360 * t)));
			Assert.True(Texts("Roll"));
			p.Do("drag 1748 200");
			Fly(p, 2, t => (o, Quaternion.Euler(-110 * t, 0, 0)));
			p.Do("drag 1848 300");
			Fly(p, 2, t => (o, Quaternion.Euler(-110 - 70 * Mathf.Min(1, 2 * t), 0, 0) * Quaternion.Euler(0, 0, 180 * Mathf.Max(0, 2 * t - 1))));
			Assert.True(Texts("Immelman"));
			p.Do("drag 1748 200");
			Fly(p, 8, t =>
			{
				float a = 360 * t * Mathf.Deg2Rad;
				return (o + 100 * new Vector3(0, 1 - Mathf.Cos(a), Mathf.Sin(a)), Quaternion.Euler(-360 * t, 0, 0));
			});
			string s = Screen(p);
			Assert.Contains("Name \"Loop\"\n        Count \"1/1\"\n        btnHelp1 image StarCompleted", s);
			Assert.Contains("ManouverText(Clone) [MeshRenderer]", p.Do("world"));
			Assert.True(Texts("Loop"));
			Assert.Equal(0, Engine.ExceptionCount);
		}
	}
}
