// Jobs G7-G11: the HUD panels of a flight (cameras, lights, autopilot, radio, extras), driven through the player's commands.
using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class HudPanelTests : IDisposable
	{
		/// The autopilot's switch is static: left on, it would fly the next test's aircraft.
		public void Dispose() { HUDAutoPilot.autoPilotOn = false; }

		/// A later run's flight (the control setup was shown before) in AIRPLANE (none: the default one), after 1 s.
		static Play Flying(string airplane = null)
		{
			var p = new Play("GameScene", new[] { "AlreadyShowedConfigControl=6969" }, null, airplane);
			p.Do("wait 1");
			return p;
		}

		static TGPlaneControl Plane { get { return UnityEngine.Object.FindObjectOfType<TGPlaneControl>(); } }
		static bool On(string name) { return Host.FindActive<Transform>(name) != null; }
		static float X(string name) { return Host.FindActive<Transform>(name).localPosition.x; }
		static string[] Clicks(string name, int n) { return Enumerable.Repeat("click " + name, n).ToArray(); }

		/// The number a digit readout shows (its lit digits, the highest first).
		static string Readout(string name)
		{
			var imgs = Host.FindActive<HUDDigital>(name).GetComponentsInChildren<Image>().Where(i => i.enabled).Reverse();
			return string.Concat(imgs.Select(i => i.sprite.name == "DigitMinus" ? "-" : i.sprite.name.Substring(5)));
		}

		[Fact]
		public void G7_Cameras()
		{
			// After a reset, a large aircraft's tower view stands further out, and again so when it is chosen a second
			// time; the other views get back the main camera's own field of view.
			using (var jet = Flying("fighter_15"))
			{
				jet.Do("key Space", "wait 3");
				var tower = UnityEngine.Object.FindObjectOfType<CameraTower>().transform;
				Vector3 first = tower.position;
				jet.Do("click TabCameras", "wait 1", "click btnCamera", "wait 1");
				Assert.InRange(Camera.main.fieldOfView, 39f, 41f);
				jet.Do("click btnCamera", "wait 1", "click btnCamera", "wait 1");
				Assert.Equal(first, tower.position);
			}
			using var p = Flying();
			// A closed panel waits off screen, the opened one slides on.
			var panel = Host.FindActive<Transform>("PainelCameras");
			Assert.True(panel.position.x < -200);
			p.Do("click TabCameras", "wait 1");
			Assert.InRange(panel.position.x, 200f, Screen.width - 200f);
			string[] views = { "Tower/", "ailerontrainner/Cameras/Cockpit/", "ailerontrainner/Cameras/Orbit/", "Tower/" };
			for (int i = 0; i < views.Length; i++)
			{
				if (i > 0) p.Do("click btnCamera", "wait 1");
				string s = p.Do("screen"), w = p.Do("world");
				Assert.Contains("btnCamera image btnCamera [button] size 100x100\n        Text \"" + (i % 3 + 1) + "\"", s);
				Assert.Contains("\n" + views[i] + "Main Camera [camera]", w);
				// The tower sees the sky's own ground, the other views the terrain.
				Assert.Equal(i % 3 == 0, w.Contains("CubemapGround [MeshRenderer]"));
				Assert.Equal(i % 3 != 0, w.Contains("\nTerrain [MeshRenderer]"));
				// The cockpit shows the cabin from inside and hides the outer cabin and the canopy.
				Assert.Equal(i == 1, w.Contains("ailerontrainner/Cabin [MeshRenderer]"));
				Assert.Equal(i != 1, w.Contains("ailerontrainner/CabinLow [MeshRenderer]") && w.Contains("ailerontrainner/GLASS [MeshRenderer]"));
			}
			Assert.Equal(0, Engine.ExceptionCount);
		}

		[Fact]
		public void G8_LightsAndSeatBelt()
		{
			// The landing light's spot lies on the ground under an aircraft just off it.
			using (var q = FlyingTests.Fly())
			{
				q.Do("click TabLights", "wait 1", "click ToggleLandingLights");
				FlyingTests.TakeOff(q);
				q.Do("wait 2");
				Assert.True(Plane.transform.position.y > 3);
				Assert.InRange(GameObject.Find("LIGHT_FAROL/Floor").transform.position.y, -0.5f, 1f);
			}
			using var p = Flying();
			p.Do("click TabLights", "wait 1");
			string w = p.Do("world");
			Assert.True(On("LIGHT_RED") && On("LIGHT_GREEN") && On("LIGHT_BLINK") && On("LIGHT_TRANSPONDER"));
			Assert.False(On("LIGHT_FAROL") || On("LIGHT_WHITE"));
			Assert.Contains("[LIGHT_RED]/LIGHT_RED [MeshRenderer]", w);
			Assert.DoesNotContain("LandingLight [light]", w);
			p.Do("click ToggleNavLights", "click ToggleLandingLights", "click ToggleStrobe", "click ToggleTransponder", "frames 1");
			w = p.Do("world");
			Assert.False(On("LIGHT_RED") || On("LIGHT_GREEN") || On("LIGHT_BLINK") || On("LIGHT_TRANSPONDER"));
			Assert.DoesNotContain("LIGHT_RED [MeshRenderer]", w);
			Assert.Contains("[LIGHT_FAROL]/LIGHT_FAROL/LandingLight [light]", w);
			Assert.Contains("[LIGHT_WHITE]/LIGHT_WHITE [MeshRenderer]", w);
			Assert.DoesNotContain("[audio SeatBelt", w);
			p.Do("click TabComms", "wait 1", "click btnSeatBelt", "frames 1");
			Assert.Contains("ailerontrainner/Sounds/SOUND_seatbelt [audio SeatBelt", p.Do("world"));
		}

		[Fact]
		public void G9_AutoPilot()
		{
			// Flown up by the stick (control mode 2) and levelled off, then switched on with its own targets: it comes down
			// to the altitude rounded down to hundreds, never far below it, and holds it and the heading.
			using (var flown = FlyingTests.Fly())
			{
				flown.Do("key Alpha0", "wait 8", "touch 1748 300", "frames 1", "drag 1748 150", "wait 2", "drag 1748 296", "wait 25",
					"drag 1748 310", "wait 3", "lift", "wait 2", "click TabAutoPilot", "click btnAutoPilot", "frames 1");
				int altitude = int.Parse(Readout("DigitalAltitude")), heading = int.Parse(Readout("DigitalHeading")), lowest = altitude;
				for (int s = 1; s <= 120; s++)
				{
					flown.Do("wait 1");
					lowest = Math.Min(lowest, Plane.altimeterAltitude);
					Assert.InRange(Mathf.DeltaAngle(heading, Plane.transform.eulerAngles.y), -10f, 10f);
					if (s >= 60) Assert.InRange(Plane.altimeterAltitude, altitude - 30, altitude + 30);
				}
				Assert.True(lowest >= altitude - 80, "lowest " + lowest + " under " + altitude);
			}
			using var p = Flying();
			// Cruising at 350 m and 60 m/s with 80 % throttle, the wheels off the ground as after a take-off.
			p.Do("key Alpha9");
			var plane = Plane;
			plane.transform.position += Vector3.up * 350;
			plane.GetComponent<Rigidbody>().velocity = plane.transform.forward * 60;
			plane.grounded = plane.wheelsManager.grounded = false;
			p.Do("click TabAutoPilot", "frames 1", "click btnAutoPilot", "frames 1");
			// Targets seeded from the aircraft: speed and heading to tens, altitude to hundreds, descending to it.
			Assert.Equal("110", Readout("DigitalSpeed"));
			Assert.Equal("070", Readout("DigitalHeading"));
			Assert.Equal("-1800", Readout("DigitalVerticalSpeed"));
			Assert.Equal("300", Readout("DigitalAltitude"));
			p.Do(Clicks("btnSpeedUp", 1).Concat(Clicks("btnHeadingUp", 20)).Concat(Clicks("btnVerticalSpeedUp", 3)).Concat(Clicks("btnAltitudeUp", 2)).ToArray());
			Assert.Equal("120", Readout("DigitalSpeed"));
			Assert.Equal("090", Readout("DigitalHeading"));
			Assert.Equal("-1500", Readout("DigitalVerticalSpeed"));
			Assert.Equal("500", Readout("DigitalAltitude"));
			// It banks toward the new heading and climbs toward 500 m, then holds both for a minute.
			p.Do("wait 10");
			Assert.InRange(plane.transform.eulerAngles.y, 75f, 95f);
			Assert.InRange(plane.altimeterAltitude, 370, 500);
			for (int i = 0; i < 4; i++)
			{
				p.Do("wait 20");
				Assert.InRange(plane.transform.eulerAngles.y, 85f, 95f);
				Assert.InRange(plane.altimeterAltitude, 475, 515);
			}
			p.Do("click btnAutoPilot", "frames 1");
			Assert.False(HUDAutoPilot.autoPilotOn);
			Assert.Equal("000", Readout("DigitalHeading"));
		}

		[Fact]
		public void G10_AtcRadio()
		{
			using var p = Flying();
			p.Do("click TabComms", "wait 1");
			// Radio off before its first check: nothing comes.
			p.Do("click ToggleRadio", "click ToggleRadio", "wait 4");
			Assert.Equal(-1578f, X("btnATC1"));
			p.Do("click ToggleRadio", "wait 2");
			Assert.InRange(X("btnATC1"), -1578f, -100f);
			p.Do("wait 2");
			string s = p.Do("screen");
			Assert.Contains("btnATC1 image btnATC1 [button] size 900x120\n      Text \"ailerontrainner cleared to land at runway\"", s);
			Assert.Contains("Text \" tower, ailerontrainner flying straight in, runway XXX. Altimeter 2992.\"", s);
			Assert.Equal(0f, X("btnATC1"));
			Assert.Equal(52f, X("btnATC2"));
			p.Do("click btnATC2", "wait 1");
			Assert.Equal(-1578f, X("btnATC1"));
			// At the airport: the mission-complete message, and its answer leads to the taxi stage.
			Plane.transform.position = new Vector3(-1200, GameScene.GroundY, 0);
			s = p.Do("wait 3.5", "screen");
			Assert.Contains("Text \"Congratulations!\"", s);
			Assert.Contains("Text \"Mission completed\"", s);
			Assert.Equal(0f, X("btnATC1"));
			s = p.Do("click btnATC1", "wait 1", "screen");
			Assert.Equal(-1578f, X("btnATC1"));
			s = p.Do("wait 3", "screen");
			Assert.Contains("Text \" tower, ailerontrainner landed, requesting taxi to gate.\"", s);
			Assert.Contains("Text \"ailerontrainner taxi to gates now, leave the runway when able.\"", s);
			Assert.Equal(0, Engine.ExceptionCount);
			// After a reset the radio talks about the new aircraft.
			using var q = Flying();
			q.Do("wait 1", "key Space", "wait 3", "click TabComms", "wait 1", "click ToggleRadio", "wait 4");
			Assert.Contains("Text \"ailerontrainner cleared to land at runway\"", q.Do("screen"));
		}

		[Fact]
		public void G11_Extras()
		{
			using var p = Flying("fighter_15");
			p.Do("wait 1");
			var plane = Plane;
			var toggle = Host.FindActive<Toggle>("ToggleExtra1");
			float brake = plane.aeroBrake;
			Assert.Contains("ToggleExtra1 image ToggleExtra1 [toggle off]", p.Do("screen"));
			Assert.False(On("ToggleExtra2"));
			// The air brake comes out: four times the brake, spoilers on, its sound; locked while it moves.
			p.Do("click ToggleExtra1", "wait 1");
			Assert.Equal(4 * brake, plane.aeroBrake);
			Assert.True(plane.aerobrakeon);
			Assert.Contains("fighter_15/SOUND_gear [audio Gear", p.Do("world"));
			Assert.False(toggle.interactable);
			Assert.Throws<ArgumentException>(() => p.Do("click ToggleExtra1"));
			p.Do("wait 4.5");
			Assert.True(toggle.interactable);
			p.Do("click ToggleExtra1", "wait 1");
			Assert.Equal(brake, plane.aeroBrake);
			Assert.False(plane.aerobrakeon);
		}
	}
}
