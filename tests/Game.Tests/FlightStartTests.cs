// Jobs G1, G2, G16-G19: a flight started as `player GameScene` does (or from the menu), driven through the player's commands.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test builds its own flight through Flight, Flying or a new Play and disposes it with
	/// using, so one test's flight does not carry into the next.
	/// </summary>
	public class FlightStartTests
	{
		/// A flight started directly with the prefs lines KEY=VALUE (none: the first run), after 1 s.
		static Play Flight(params string[] prefs)
		{
			// With no prefs lines the flight starts as a first run, which is why G1 and G2 find
			// the control setup panel open and time stopped.
			var p = new Play("GameScene", prefs);
			p.Do("wait 1");
			return p;
		}

		/// A later run: the control setup was shown before, time runs.
		static Play Flying() { return Flight("AlreadyShowedConfigControl=6969"); }

		/// <summary>
		/// A panel counts as open when Host.FindActive returns a Transform by that name, and closed
		/// when it returns null.
		/// </summary>
		static bool Active(string name) { return Host.FindActive<Transform>(name) != null; }

		/// The aircraft AIRPLANE stands at the city's start point, heading as the city says.
		static void AtStart(string airplane, Vector3 point, float heading)
		{
			// The aircraft is the object holding TGPlaneControl, and its GameObject name must
			// equal the airplane id passed in.
			var plane = Object.FindObjectOfType<TGPlaneControl>().transform;
			Assert.Equal(airplane, plane.name);
			// Position may be off by up to 0.5 units and heading by up to 1 degree; for heading
			// 70, eulerAngles.y from 69 to 71 passes.
			Assert.InRange(Vector3.Distance(plane.position, point), 0f, 0.5f);
			Assert.InRange(plane.eulerAngles.y, heading - 1, heading + 1);
		}

		[Fact]
		public void G1_FlightStarts()
		{
			using (var p = Flight())
			{
				string s = p.Do("screen"), w = p.Do("world");
				// The expected text includes the screen dump's line breaks and indentation, so the
				// objective's name and count must sit on the lines just below it.
				Assert.Contains("Objective1\n        Name \"Loop\"\n        Count \"0/1\"", s);
				Assert.Contains("ControlsConfigPanel", s);
				Assert.Contains("btnPause", s);
				// Time stays at zero while the first run's control setup panel is open.
				Assert.Equal(0f, Time.timeScale);
				Assert.Contains("ailerontrainner/_model/Body [MeshRenderer]", w);
				AtStart("ailerontrainner", new Vector3(-23, -0.1f, 63), 70);
				Assert.Contains("Tower/Main Camera [camera] pos (-30.0, 20.0, 30.0)", w);
				Assert.Contains("bargteheide(Clone)/Sky [MeshRenderer]", w);
				Assert.Equal("Ground_bargteheide", Object.FindObjectOfType<TerrainScript>().GetComponent<MeshRenderer>().sharedMaterial.name);
				Assert.Equal(0, Engine.ExceptionCount);
			}
			// From the menu (M5, paid): the chosen mission's objectives and objects, the chosen airplane.
			using (var p = new Play("MenuScene", new[] { "currency_fuel=3", "LASTPLAYEDAIRPLANE=cezna_172", "cezna_172_Mission_04_bargteheide=1" }, new PaidBilling("bargteheide", "cezna_172")))
			{
				// The first wait lets the menu come up before the clicks; the last lets the game
				// scene start before the checks.
				p.Do("wait 2", "click Mission_Mission_04_bargteheide", "click btnPlay", "wait 1");
				string s = p.Do("screen"), w = p.Do("world");
				Assert.Contains("Name \"Balloon\"\n        Count \"0/2\"", s);
				Assert.Contains("Name \"Ring\"\n        Count \"0/2\"", s);
				// Splitting on the ring mesh line gives one more piece than there are matches, so
				// subtracting one counts the rings, which must be two.
				Assert.Equal(2, w.Split("Ring(Clone)/RingMesh [MeshRenderer]").Length - 1);
				AtStart("cezna_172", new Vector3(-23, -0.1f, 63), 70);
			}
		}

		[Fact]
		public void G2_ControlSetup()
		{
			using var p = Flight();
			// The shown mode number is one more than the stored Control pref: "2" pairs with 1
			// here, and "3" with 2 after the pause menu arrow.
			Assert.Contains("ModeNumber \"2\"", p.Do("click btnConfigRight", "wait 1", "screen"));
			Assert.Equal(1, PlayerPrefs.GetInt("Control"));
			Assert.Equal(0f, Time.timeScale);
			Assert.False(Active("Joystick3DLeft"));
			Assert.Contains("KeyboardImage image KeyboardControls", p.Do("click btnConfigKeyboard", "screen"));
			// The keyboard and joystick buttons set keyboardJoystick to 1 and 0.
			Assert.Equal(1, PlayerPrefs.GetInt("keyboardJoystick"));
			p.Do("click btnConfigJoystick");
			Assert.Equal(0, PlayerPrefs.GetInt("keyboardJoystick"));
			p.Do("click btnConfigDone", "wait 1");
			Assert.False(Active("ControlsConfigPanel"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Active("Joystick3DLeft") && Active("Joystick3DRight"));
			// The same arrows in the pause menu.
			Assert.Contains("ModeNumber \"3\"", p.Do("click btnPause", "wait 1", "click btnPauseRight", "wait 1", "screen"));
			Assert.Equal(2, PlayerPrefs.GetInt("Control"));
		}

		[Fact]
		public void G16_Pause()
		{
			using var p = Flying();
			Assert.Equal(1f, Time.timeScale);
			p.Do("click btnPause", "wait 1");
			Assert.True(Active("PauseMenu"));
			Assert.Equal(0f, Time.timeScale);
			Assert.False(Active("Joystick3DLeft"));
			p.Do("click btnResume", "wait 1");
			Assert.False(Active("PauseMenu"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Active("Joystick3DLeft"));
			// Switched back to: no pause; switched away from: the same pause.
			p.Do("focus 1", "wait 1");
			Assert.False(Active("PauseMenu"));
			p.Do("focus 0", "wait 1");
			Assert.True(Active("PauseMenu"));
			Assert.Equal(0f, Time.timeScale);
			p.Do("click btnResume", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			p.Do("click btnPause", "click btnLeave");
			Assert.True(Active("LeavePanel"));
			p.Do("click btnLeaveNo", "wait 1");
			Assert.False(Active("LeavePanel"));
			Assert.Equal("GameScene", Engine.ActiveScene);
			// One frame is enough for the scene to change to the menu.
			p.Do("click btnLeave", "click btnLeaveYes", "frames 1");
			Assert.Equal("MenuScene", Engine.ActiveScene);
		}

		[Fact]
		public void G17_TimeSpeed()
		{
			using var p = Flying();
			// Each click steps the speed through 1x, 2x and 4x and then back to 1x, and the button
			// image and timeScale follow.
			Assert.Contains("btnTime image Time2x", p.Do("click btnTime", "screen"));
			Assert.Equal(2f, Time.timeScale);
			Assert.Contains("btnTime image Time4x", p.Do("click btnTime", "screen"));
			Assert.Equal(4f, Time.timeScale);
			Assert.Contains("btnTime image Time1x", p.Do("click btnTime", "screen"));
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void G18_BackButton()
		{
			using var p = Flight();
			// Each Escape closes only the top layer: first the control setup, then it opens the
			// pause menu, then it closes the leave panel, and finally the pause menu itself.
			p.Do("key Escape");
			Assert.False(Active("ControlsConfigPanel"));
			Assert.Equal(1f, Time.timeScale);
			p.Do("key Escape");
			Assert.True(Active("PauseMenu"));
			p.Do("click btnLeave", "key Escape");
			Assert.False(Active("LeavePanel"));
			Assert.True(Active("PauseMenu"));
			p.Do("key Escape");
			Assert.False(Active("PauseMenu"));
			Assert.Equal(1f, Time.timeScale);
			p.Do("click btnHelp1", "key Escape");
			Assert.False(Active("PanelDescription"));
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void G19_MissionHelp()
		{
			using var p = Flying();
			// The help image is the one for the flight's first objective, Loop, and time stops
			// while the help is open.
			Assert.Contains("HelpImage image Help_Loop", p.Do("click btnHelp1", "wait 1", "screen"));
			Assert.Equal(0f, Time.timeScale);
			p.Do("click btnCloseHelp", "wait 1");
			Assert.False(Active("PanelDescription"));
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
