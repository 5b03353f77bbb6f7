// Jobs G3-G6, G20, G21: flying a flight started as `player GameScene` does, past the control setup, with the right
// joystick as the stick (control mode 2), driven through the player's commands.
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class FlyingTests
	{
		const string Pull = "drag 1748 150", Right = "drag 1850 150";

		internal static Play Fly(string airplane = "ailerontrainner")
		{
			var p = new Play("GameScene", new[] { "AlreadyShowedConfigControl=6969", "Control=1" }, null, airplane);
			p.Do("wait 1");
			return p;
		}

		/// Full throttle, and the stick pulled after S seconds of rolling.
		internal static void TakeOff(Play p, float s = 8) { p.Do("key Alpha0", "wait " + s, "touch 1748 300", "wait 0.1", Pull); }

		static int Hud(string screen, string label) { return int.Parse(Regex.Match(screen, label + " \"(-?\\d+)\"").Groups[1].Value); }
		static T Plane<T>() where T : Component { return Object.FindObjectOfType<TGPlaneControl>().GetComponent<T>(); }
		/// The drawn width and height `screen` gives an image.
		static float[] Size(string screen, string image)
		{
			var m = Regex.Match(screen, image + " image \\S+ size ([\\d.]+)x([\\d.]+)");
			return new[] { float.Parse(m.Groups[1].Value, Host.Inv), float.Parse(m.Groups[2].Value, Host.Inv) };
		}

		[Fact]
		public void G3_ThrottleAndEngines()
		{
			// After a reset (Space) the new aircraft's engine burns the fuel too.
			using (var q = Fly())
			{
				float full = Size(q.Do("key Space", "wait 3", "key Alpha0", "click TabEngine", "wait 1", "screen"), "FuelLeft")[0];
				Assert.True(Size(q.Do("wait 6", "screen"), "FuelLeft")[0] < full);
			}
			using var p = Fly();
			var plane = Plane<AirplaneController>();
			var engine = Plane<TGEnginesManager>().engines[0];
			int slow = Hud(p.Do("key Alpha0", "click TabEngine", "wait 3", "screen"), "LabelSpeed");
			string s = p.Do("wait 3", "screen");
			Assert.Equal(1f, plane.throttle);
			Assert.True(engine.thrust > 0 && slow > 0 && Hud(s, "LabelSpeed") > slow);
			Assert.Contains("Power1 \"60\"", s);
			Assert.Equal(200f, Size(s, "Bar1_1")[1]);
			Assert.True(Size(s, "FuelLeft")[0] < 150);
			// The balance switch moves fuel to the left tank.
			s = p.Do("click btnFuelToLeft", "click ToggleFuelTransfer", "wait 1", "click ToggleFuelTransfer", "screen");
			Assert.True(Size(s, "FuelLeft")[0] > Size(s, "FuelRight")[0]);
			// The starter switch stops the engine and, cranked, restarts it.
			p.Do("click btnStarter1", "wait 1");
			Assert.False(engine.on);
			Assert.Equal(0f, plane.throttle);
			p.Do("click btnStarter1", "click ToggleStart1", "wait 2", "click ToggleStart1", "wait 1");
			Assert.True(engine.on);
			Assert.Equal(1f, plane.throttle);
			p.Do("key Alpha6", "wait 1");
			Assert.Equal(0.5f, plane.throttle);
			// Tanks dumped nearly empty and then burnt at full power stop the engines; cranking does not restart them.
			p.Do("key Alpha0", "click btnFuelToRight", "click ToggleFuelDump", "wait 30");
			while (Size(p.Do("screen"), "FuelLeft")[0] > 0.75f) p.Do("frames 1");
			p.Do("click ToggleFuelDump", "wait 15");
			Assert.False(engine.on);
			p.Do("click ToggleStart1");
			for (int i = 0; i < 180; i++)
			{
				p.Do("frames 1");
				Assert.False(engine.on);
			}
			p.Do("click ToggleStart1");
			// Throttle below zero runs the thrust reverser; forward throttle closes it.
			Joystick3DLeft.JoyThrottle = -0.2f;
			p.Do("wait 0.2");
			Assert.True(Plane<ReverseManager>().reverseOn);
			p.Do("key Alpha5", "wait 0.2");
			Assert.False(Plane<ReverseManager>().reverseOn);
		}

		[Fact]
		public void G4_TakeOffClimbAndTurn()
		{
			// Hands off after the take-off, at full power: a minute later it still flies.
			using (var q = Fly())
			{
				TakeOff(q);
				q.Do("wait 2", "lift", "wait 60");
				Assert.True(Plane<Transform>().position.y > 50);
			}
			using var p = Fly();
			var plane = Object.FindObjectOfType<TGPlaneControl>().transform;
			var elevator = plane.Find("_model/" + BuilderVARIABLES.ELEVATOR_LEFT + "]");
			TakeOff(p);
			string s = p.Do("wait 10", "screen");
			Assert.True(plane.position.y > 20 && Hud(s, "LabelAltitude") >= 2);
			Assert.True(Mathf.DeltaAngle(0, elevator.localEulerAngles.x) > 15);
			Assert.InRange(Vector3.Distance(GameObject.Find("TrailTrack").transform.position, plane.position), 0f, 0.5f);
			// Stick right: it banks right and turns.
			int heading = Hud(s, "LabelHeading");
			p.Do(Right, "wait 1");
			Assert.True(Mathf.DeltaAngle(plane.eulerAngles.z, 0) > 10);
			p.Do(Pull, "wait 4");
			Assert.True(Hud(p.Do("screen"), "LabelHeading") > heading + 10);
		}

		[Fact]
		public void G5_Gear()
		{
			using (var p = Fly())
			{
				Assert.Contains("btnGear image ButtonDisabled [button disabled]", p.Do("screen"));
				// Fixed wheels: `g` leaves them, and the aircraft stands on them.
				var body = Plane<Transform>();
				float y = body.position.y;
				p.Do("key g", "wait 15");
				Assert.True(Plane<TGWheelsManager>().wheels[0].gameObject.activeSelf);
				Assert.InRange(body.position.y, y - 0.2f, y + 0.2f);
			}
			using (var p = Fly("fighter_15"))
			{
				// On the ground `g` leaves the gear down, as the button does.
				var gear = Plane<GearManager>();
				p.Do("key g", "wait 10");
				Assert.Equal(GearManager.GEAR_DOWN, gear.GEAR_STATE);
			}
			using (var p = Fly("fighter_15"))
			{
				var gear = Plane<GearManager>();
				var wheel = Plane<TGWheelsManager>().wheels[0].gameObject;
				p.Do("click btnGear", "wait 1");
				Assert.Equal(GearManager.GEAR_DOWN, gear.GEAR_STATE);
				TakeOff(p);
				p.Do("wait 8", "click btnGear", "wait 1");
				Assert.Equal(GearManager.GEAR_DOWN_TO_UP, gear.GEAR_STATE);
				Assert.True(gear.gearSound.isPlaying);
				string s = p.Do("wait 9", "screen");
				Assert.Equal(GearManager.GEAR_UP, gear.GEAR_STATE);
				Assert.False(wheel.activeSelf || Plane<TGPlaneControl>().GearDwn);
				Assert.DoesNotContain("GearText image GearDown", s);
				p.Do("click btnGear", "wait 10");
				Assert.Equal(GearManager.GEAR_DOWN, gear.GEAR_STATE);
				Assert.True(wheel.activeSelf && Plane<TGPlaneControl>().GearDwn);
			}
		}

		[Fact]
		public void G6_BrakeRudderTrimSmoke()
		{
			// A jet's five flap settings each have their label; a light aircraft's four.
			using (var jet = Fly("fighter_15"))
				Assert.Contains("FlapLabel5 \"30\"", jet.Do("screen"));
			// A liner's flap button chooses its last flap step, not one past it.
			using (var liner = Fly("boing_747_8i_lifthanza"))
			{
				var flap = Plane<FlapManager>();
				liner.Do("click btnFlap");
				for (int i = 0; i < 30; i++)
				{
					liner.Do("frames 1");
					Assert.InRange(flap.controlFlaps.flapToBe, 0, flap.flaps.Length - 1);
				}
			}
			using var p = Fly();
			string flaps = p.Do("screen");
			Assert.Contains("FlapLabel4 \"30\"", flaps);
			Assert.DoesNotContain("FlapLabel5", flaps);
			var plane = Plane<TGPlaneControl>();
			var controller = Plane<AirplaneController>();
			Assert.Contains("EngineSmokeParticle [particles]", p.Do("key Alpha0", "wait 6", "key Alpha1", "world"));
			// Coasting, then the same with the brake: it slows more.
			float v0 = plane.Speed;
			p.Do("wait 2");
			float coast = plane.Speed / v0;
			p.Do("slide SliderBreak 0");
			Assert.True(controller.spoilersON && plane.aerobrakeon);
			float v1 = plane.Speed;
			p.Do("wait 2");
			Assert.True(plane.Speed / v1 < coast);
			// The spoiler key toggles them on any frame, with a physics step in it or not.
			for (int i = 0; i < 6; i++)
			{
				bool on = controller.spoilersON;
				p.Do("key /", "wait 0.2");
				Assert.NotEqual(on, controller.spoilersON);
			}
			// Rudder and trim buttons move their sliders and the aircraft's trims.
			p.Do("click ToggleRudderRight", "click ToggleTrimUp", "wait 1", "click ToggleRudderRight", "click ToggleTrimUp");
			Assert.True(controller.hudRudderAxisTrim > 0.5f && controller.axisRudder > 0.5f);
			Assert.True(controller.hudElevatorTrim > 0 && controller.axisElevator > 0);
			// Smoke off.
			Assert.DoesNotContain("EngineSmokeParticle [particles]", p.Do("click btnSmoke", "frames 2", "world"));
		}

		[Fact]
		public void G20_HudReadouts()
		{
			using var p = Fly();
			var minimap = Object.FindObjectOfType<HUDInfoMinimap>();
			string s = p.Do("screen");
			Assert.Contains("LabelHeading \"70\"", s);
			Assert.Contains("CSA_SPEED(Clone) image CSA_SPEED", s);
			TakeOff(p);
			s = p.Do("wait 10", "screen");
			Assert.True(Hud(s, "LabelSpeed") > 10 && Hud(s, "LabelAltitude") > 0);
			Assert.True(minimap.flownTime > 3);
			var plane = Object.FindObjectOfType<TGPlaneControl>().transform;
			Assert.True(Vector3.Distance(GameObject.Find("CameraMinimap").transform.position, plane.position) < 20);
		}

		[Fact]
		public void G21_Sounds()
		{
			using var p = Fly();
			var sound = Plane<TGPlaneSoundControl>();
			var engine = Plane<TGEnginesManager>().engines[0];
			string w = p.Do("world");
			Assert.Contains("Engine0/SOUND_stage1 [audio Prop_stage1", w);
			Assert.Contains("SOUND_wind [audio Wind", w);
			float idle = engine.Stage1.pitch;
			p.Do("key Alpha0", "wait 5");
			Assert.True(engine.Stage1.pitch > idle && sound.Roll.volume > 0 && sound.Wind.volume > 0);
			TakeOff(p, 3);
			p.Do("wait 8");
			Assert.Equal(0f, sound.Roll.volume);
			// Power off with the stick held: slow, nose high, the stall warning.
			Assert.Equal(0f, sound.Stall.volume);
			p.Do("key Alpha1");
			for (int i = 0; i < 100 && sound.Stall.volume < 1; i++) p.Do("wait 0.1");
			Assert.Equal(1f, sound.Stall.volume);
			Assert.True(sound.SeatBelt != null && !sound.SeatBelt.isPlaying);
			p.Do("click TabComms", "click btnSeatBelt");
			Assert.True(sound.SeatBelt.isPlaying);
			// Pushed into the ground: the explosion.
			var broken = Object.FindObjectOfType<TGDestroyAircraft>();
			p.Do("key Alpha0", "drag 1748 450");
			for (int i = 0; i < 1500 && !broken.isDestroyed; i++) p.Do("frames 1");
			Assert.Contains("DestroyAircraft [audio TG_Explosion", p.Do("world"));
		}
	}
}
