// The flying parts of the aircraft prefabs: body, flight model points, controls, engines, wheels, gear, flaps,
// lights, smoke, trails, sounds, crash colliders and the extras. The game's own scripts do the flying; the values
// here (masses, forces, curves, places) are chosen so that every airplane stands on its wheels, rolls, lifts off,
// climbs, banks, turns and lands.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class AircraftPrefabs
	{
		static readonly Dictionary<string, float> masses = new Dictionary<string, float>
		{
			{ "ailerontrainner", 750 }, { "cezna_172", 1100 }, { "cezna_182", 1300 }, { "mc_300_bloodhorse", 850 },
			{ "foker_dreidcke_1", 590 }, { "richtofe_red_baron_war_1", 700 }, { "spitfire_super_world_war_2", 3000 },
			{ "zero_a6_mitshu", 2400 }, { "corair_fu41_after_world_war", 4000 }, { "corair_fu41_world_war_2", 4000 },
			{ "fighter_14", 20000 }, { "fighter_15", 18000 }, { "fighter_22", 19000 },
			{ "arbus_380_neo_emarites", 400000 }, { "boing_747_8i_lifthanza", 350000 },
		};
		// By AircraftPadrao (Cessna, Fighter, Jato, WW2, CessnaJato, CARGUEIRO, WW1): thrust / weight, lift-off speed and
		// top speed (m/s), span / length, engines, the lift (/ weight) of full stick at liftOffSpeed and of the thrust line's
		// moment at full power. The light airplanes (Cessna, which AirplaneController gives no nose-down trim) are balanced
		// (see `level` below) with a strong stick and half the weight's lift from the thrust line: hands off at full power
		// the path bends down slowly enough to fly a minute after the take-off, while the autopilot, which moves the throttle
		// for speed (down to 0 while the speed changes fast), still holds its altitude with a tenth of the stick. The others
		// keep a small thrustLift and fly on the stick.
		static readonly float[] thrustRatio = { 0.795f, 0.9f, 0.4f, 0.45f, 0.5f, 0.4f, 0.4f };
		static readonly float[] liftOffSpeed = { 26, 60, 60, 40, 45, 55, 20 };
		static readonly float[] topSpeed = { 86, 280, 250, 170, 150, 160, 55 };
		static readonly float[] spanRatio = { 1.3f, 0.65f, 1.05f, 1.2f, 1.2f, 1.1f, 1.2f };
		static readonly int[] engineCount = { 1, 2, 4, 1, 2, 4, 1 };
		static readonly float[] stickLift = { 3.45f, 0.5f, 0.7f, 0.8f, 0.7f, 0.7f, 0.8f };
		static readonly float[] thrustLift = { 0.5f, 0.5f, 0.3f, 0.2f, 0.3f, 0.3f, 0.2f };
		const float TailPitch = 15f, Compression = 0.4f;

		static void Flight(GameObject root, AircraftInfo info, DefinitionAirplane def)
		{
			World.AircraftParts(root, info.aircraftSize);
			var type = info.aircraftType;
			int k = (int)type;
			float L = info.aircraftSize, m, span = spanRatio[k] * L;
			if (!masses.TryGetValue(def.name, out m)) m = 1000;
			float W = m * 9.81f, vr = liftOffSpeed[k], T = thrustRatio[k] * W;
			bool tail = type == AircraftBuilder.AircraftPadrao.WW1 || type == AircraftBuilder.AircraftPadrao.WW2;
			bool jet = type == AircraftBuilder.AircraftPadrao.Fighter || type == AircraftBuilder.AircraftPadrao.Jato
				|| type == AircraftBuilder.AircraftPadrao.CessnaJato || type == AircraftBuilder.AircraftPadrao.CARGUEIRO;
			var t = root.transform;
			var model = t.Find("_model");

			// Flight model: lift is the damping of the vertical airflow at the tail (A1, share of it, arm behind the centre of
			// mass) and the wings (K in all: weight at liftOffSpeed and 6 degrees), placed so that the centre of lift is cp
			// behind the centre of mass. The elevator and the thrust line under the centre of mass pitch the nose up until the
			// lift's moment meets theirs: the stick adds lift growing with speed (stickLift at liftOffSpeed), full power a
			// constant thrustLift. While that lift is not the weight the flight path bends; the balanced airplanes have cp
			// small and a long, strong tail, whose damping of the pitching slows the bend some six times (a gentle path), and
			// more pitch inertia, which keeps that damping stable in the physics step.
			float K = W / (vr * vr * Mathf.Sin(6 * Mathf.Deg2Rad)), lt = 0.45f * L, yw = 0.35f * span;
			float trim = type == AircraftBuilder.AircraftPadrao.Fighter ? 0.32f : type == AircraftBuilder.AircraftPadrao.Jato ? 0.12f
				: type == AircraftBuilder.AircraftPadrao.WW2 ? 0.1f : type == AircraftBuilder.AircraftPadrao.CessnaJato ? 0.25f : 0;
			float lift = thrustLift[k];
			bool level = type == AircraftBuilder.AircraftPadrao.Cessna;
			float cp = (level ? 0.025f : 0.1f) * L, share = level ? 0.44f : 0.25f, arm = (level ? 0.6f : 0.45f) * L;
			float zw = (cp - share * arm) / (1 - share), wz = 0.02f * L;

			// Wheels (about the centre of mass, in lengths): mains, then the nose or tail wheel, and where the centre
			// of mass sits in the root so that the wheels stand on the ground at the start point (the root's height;
			// a tail-wheel airplane is raised there 15 degrees and 0.75 down by TGPlaneControl).
			// (A nose wheel's mains stand far enough behind the centre of mass that full power alone keeps the nose wheel
			// down and the stick lifts it near liftOffSpeed.)
			Vector3 main = tail ? new Vector3(0.16f, -0.22f, 0.07f) * L : new Vector3(0.14f * L, -0.16f * L, level ? -Mathf.Max(0.045f * L, cp * (lift + 0.6f * stickLift[k])) : -0.12f * L);
			Vector3 third = new Vector3(0, main.y, (tail ? -0.55f : 0.32f) * L);
			float cs = Mathf.Cos(TailPitch * Mathf.Deg2Rad), sn = Mathf.Sin(TailPitch * Mathf.Deg2Rad), ground = 0.75f * cs;
			if (tail) third.y += (main.z - third.z) * sn / cs;
			Vector3 com = tail ? new Vector3(0, (ground - main.z * sn) / cs - main.y, 0) : new Vector3(0, -main.y, 0);
			System.Func<float, float, float, Vector3> P = (x, y, z) => com + new Vector3(x, y, z) * L;

			var rb = root.AddComponent<Rigidbody>();
			rb.mass = m; rb.angularDrag = 0.5f;

			var refs = B.Obj("_refs", t).transform;
			B.Obj("A1", refs, com + new Vector3(0, 0.06f * L, -arm));
			// (A2, where the ground brakes and the air brake at low power push, lies a little above the centre of mass on a
			// balanced airplane: power off keeps some of the nose-up that the thrust line gave.)
			B.Obj("A2", refs, P(0, level ? 0.07f : -0.04f, -0.3f));
			B.Obj("L_aileronPoint", refs, com + new Vector3(-yw, 0, -zw));
			B.Obj("R_aileronPoint", refs, com + new Vector3(yw, 0, -zw));
			B.Obj("elevatorPoint", refs, P(0, 0.02f, -0.45f));
			B.Obj("vertStabPoint", refs, P(0, 0.1f, -0.45f));
			B.Obj("[PIVOT_CENTER_OF_GRAVITY]", B.Obj("Cog", t, com).transform);

			var pc = root.AddComponent<TGPlaneControl>();
			// Moments of inertia (pitch, yaw, roll) over the unit box's m/6 that the Rigidbody gives without solid colliders.
			pc.inertiaTensors = new Vector3(level ? 0.3f * 0.3f : 0.16f * 0.16f, 0.2f * 0.2f, 0.2f * 0.2f * spanRatio[k] * spanRatio[k]) * (L * L * 6f);
			pc.forwardStab = 50 * share * K;
			pc.aileronDamp = 30 * (1 - share) * K / 2;
			pc.aileronForce = 40 * (1 - share) * K * yw;
			pc.elevatorThreshold = 30;
			// Full stick less the trim gives stickLift at liftOffSpeed; the lift an elevator force makes is (lt / cp - 1) times it.
			pc.elevatorForce = pc.elevatorThreshold * stickLift[k] * W / ((lt / cp - 1) * vr) / (1 - trim);
			pc.vertStabForce = 0.4f * m;
			pc.rudderForce = 3.5f * pc.vertStabForce;
			pc.horizStabDamp = pc.aileronDamp;
			pc.parasitDrag = T;
			float top = topSpeed[k] * 1.94f;
			pc.CurveDrag = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(top, 1, 2 / top, 2 / top), new Keyframe(2 * top, 4, 4 / top, 0));
			pc.aeroBrake = (level ? 3f : 5f) * T / vr;
			pc.isTailWheel = tail;
			pc.maxSteerAngle = 30;

			// Engines: a propeller at the nose, two jets at the tail or four at the wings, their thrust line he under the
			// centre of mass (the propeller or turbine stays on the centre line). A balanced airplane's propeller follows the
			// throttle slowly, so that the autopilot's throttle steps hardly move its pitch.
			float he = lift * W * cp / T;
			int n = engineCount[k];
			var em = root.AddComponent<TGEnginesManager>();
			em.engines = new TGEngine[n];
			B.Obj("pointer", t, com);
			for (int i = 0; i < n; i++)
			{
				float side = n == 1 ? 0 : (i % 2 == 0 ? -1 : 1);
				Vector3 pos = com + new Vector3(0, -he, 0) + (n == 1 ? new Vector3(0, 0, 0.42f * L) : n == 2 ? new Vector3(0.04f * side, 0, -0.42f) * L
					: new Vector3(side * (i < 2 ? 0.3f : 0.55f) * span / 2, 0, (i < 2 ? 0.06f : -0.02f) * L));
				var eo = B.Obj("Engine" + i, t, pos);
				var e = em.engines[i] = eo.AddComponent<TGEngine>();
				e.power = T / 9.81f / n; e.inertia = jet ? 1.5f : level ? 0.6f : 3; e.fuelConsumRate = 0.1f; e.PitchFactor = 0.5f;
				Sound(B.Obj("SOUND_stage1", eo.transform), jet ? "Jet_stage1" : "Prop_stage1", true);
				Sound(B.Obj("SOUND_stage2", eo.transform), jet ? "Jet_stage2" : "Prop_stage2", true);
				Sound(B.Obj("SOUND_far", eo.transform), jet ? "Jet_far" : "Prop_far", true);
				var fan = B.Obj(jet ? "Turbine" : "Propeller", eo.transform, new Vector3(0, he, 0));
				Part("Blades", fan.transform, Vector3.zero, new Vector3(jet ? 0.04f : 0.2f, jet ? 0.04f : 0.2f, 0.01f) * L);
				var tm = fan.AddComponent<TurbineManager>();
				tm.engineManager = em; tm.idTurbine = i;
				tm.starter = Sound(B.Obj("SOUND_starter", fan.transform), "Starter", false);
				tm.turningOff = Sound(B.Obj("SOUND_turningOff", fan.transform), "TurningOff", false);
				if (jet)
				{
					var exhaust = B.Obj("Exhaust", eo.transform, new Vector3(0, 0, -0.03f * L));
					var jp = tm.jetEngine = exhaust.AddComponent<JetEngineParticleSystem>();
					jp.FireBurst = B.Obj("FireBurst", exhaust.transform).AddComponent<ParticleSystem>();
					jp.FireCircle = B.Obj("FireCircle", exhaust.transform).AddComponent<ParticleSystem>();
					jp.Smoke = B.Obj("Smoke", exhaust.transform).AddComponent<ParticleSystem>();
					if (type == AircraftBuilder.AircraftPadrao.Fighter)
					{
						var fl = B.Obj("JetFlame", exhaust.transform).AddComponent<TGjetFlames>();
						fl.engineIndex = i;
						fl.particle = fl.gameObject.AddComponent<ParticleSystem>();
						fl.emitCurve = AnimationCurve.Linear(0, 0.05f, 1, 0.3f);
					}
				}
			}

			// Wheels: mains first (TGWheelsManager tells ground contact by the first two), then the steering wheel. Each
			// stands under a pivot; the suspension holds its share of the weight at 40 % compression (a nose wheel's is sized
			// for a third of the weight, so that it stays nearly as it is when power or the stick lighten it).
			var wm = root.AddComponent<TGWheelsManager>();
			wm.collisionLayers = LayerMask.GetMask("Default", "Ground");
			wm.compressionCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(0.6f, 0.6f, 1, 1), new Keyframe(1, 2, 6, 6));
			float r = 0.03f * L + 0.05f, run = 0.04f * L + 0.1f, zm = main.z, zt = third.z;
			// Each wheel's share of the weight, from the ground distances of its contact to the centre of mass as it stands.
			if (!tail) { cs = 1; sn = 0; }
			float gm = zm * cs - main.y * sn, gt = zt * cs - third.y * sn;
			float mainLoad = W * gt / (gt - gm) / 2, thirdLoad = W - 2 * mainLoad;
			wm.wheels = new TGWheel[3];
			string[] names = { "LEFT", "RIGHT", tail ? "TAIL" : "FRONT" };
			for (int i = 0; i < 3; i++)
			{
				Vector3 bottom = com + (i == 2 ? third : new Vector3(i == 0 ? -main.x : main.x, main.y, main.z));
				float load = i == 2 ? thirdLoad : mainLoad, design = i == 2 && !tail ? Mathf.Max(load, W / 3) : load;
				float dist = (1 - Compression * load / design) * (r + run);
				var pivot = B.Obj("[USIM_WHEEL_PIVOT_" + names[i] + "]", t, bottom + Vector3.up * dist);
				var w = wm.wheels[i] = B.Obj("[WHEEL_MAIN_" + names[i] + "]", pivot.transform).AddComponent<TGWheel>();
				w.suspensionAnchor = w.suspensionArm = w.transform;
				w.radius = r; w.suspensionRun = run;
				w.suspensionForce = design / (10 * Compression);
				float kSpring = 10 * w.suspensionForce / (r + run), mass = load / 9.81f;
				w.damp = 0.1f * 2 * 0.6f * Mathf.Sqrt(kSpring * mass);
				w.tireGrip = 0.9f * load; w.brakeForce = 0.05f * load; w.wheelMass = mass / 50;
				w.frictionCurve = new AnimationCurve(new Keyframe(-10, -1, 0, 0), new Keyframe(0, 0, 0.15f, 0.15f), new Keyframe(10, 1, 0, 0));
				w.tractionCurve = AnimationCurve.Linear(0, 0, 1, 1);
				Sound(w.gameObject, null, false).loop = false;
				Part("Tyre", w.transform, new Vector3(0, r - dist, 0), new Vector3(0.4f * r, 2 * r, 2 * r));
			}
			pc.steerWheel = wm.wheels[2].transform;
			info.posWheelLeft = wm.wheels[0].transform; info.posWheelRight = wm.wheels[1].transform; info.posWheelFront = wm.wheels[2].transform;

			// Control surfaces (under the model, as the builder's named parts), moved by AirplaneController.
			var ac = root.AddComponent<AirplaneController>();
			ac.aileronAxis = ac.elevatorAxis = ac.spoilersAxis = Vector3.right;
			ac.rudderAxis = Vector3.up;
			ac.surfaceMaxAngle = 20; ac.rudderMaxAngle = 25; ac.spoilerMaxAngle = 45;
			Vector3 flap = new Vector3(0.1f * span, 0.01f * L, 0.05f * L);
			ac.aileronsLeft = new[] { Surface<TGAileron>(BuilderVARIABLES.AILERON_LEFT + "]", model, com + new Vector3(-0.32f * span, 0, wz - 0.04f * L), flap) };
			ac.aileronsRight = new[] { Surface<TGAileron>(BuilderVARIABLES.AILERON_RIGHT + "]", model, com + new Vector3(0.32f * span, 0, wz - 0.04f * L), flap) };
			ac.elevatorsLeft = new[] { Surface<TGControlSurface>(BuilderVARIABLES.ELEVATOR_LEFT + "]", model, P(-0.08f, 0.02f, -0.46f), flap * 0.6f) };
			ac.elevatorsRight = new[] { Surface<TGControlSurface>(BuilderVARIABLES.ELEVATOR_RIGHT + "]", model, P(0.08f, 0.02f, -0.46f), flap * 0.6f) };
			var rudder = Surface<TGControlSurface>(BuilderVARIABLES.RUDDER, model, P(0, 0.1f, -0.47f), new Vector3(0.01f, 0.1f, 0.05f) * L);
			ac.rudders = new[] { rudder };
			Surface<TGControlSurface>(BuilderVARIABLES.FLAPS_LEFT + "]", model, com + new Vector3(-0.15f * span, 0, wz - 0.04f * L), flap);
			Surface<TGControlSurface>(BuilderVARIABLES.FLAPS_RIGHT + "]", model, com + new Vector3(0.15f * span, 0, wz - 0.04f * L), flap);
			if (info.haveSpoiler)
			{
				ac.spoilersLeft = new[] { Surface<TGControlSurface>(BuilderVARIABLES.SPOILER_LEFT + "]", model, com + new Vector3(-0.22f * span, 0.01f * L, wz), flap) };
				ac.spoilersRight = new[] { Surface<TGControlSurface>(BuilderVARIABLES.SPOILER_RIGHT + "]", model, com + new Vector3(0.22f * span, 0.01f * L, wz), flap) };
			}
			if (type == AircraftBuilder.AircraftPadrao.Fighter) root.AddComponent<TGElevatorWithAileron>();

			// The animated parts: "Take 001" holds them all, AirplaneController cuts one clip of 30 frames each; an extra
			// plays the last one (TGExtra runs it at 1 / its time).
			string extra = def.name == "fighter_15" ? "AirBrake" : def.name == "fighter_14" || def.name.StartsWith("corair") ? "Wing" : null;
			ac.animationNames = extra == null ? new[] { "Gear", "Flaps", "Reverse" } : new[] { "Gear", "Flaps", "Reverse", extra };
			ac.animationTimes = extra == null ? new[] { 1f, 1f, 1f } : new[] { 1f, 1f, 1f, 5f };
			model.GetComponent<Animation>().AddClip(new AnimationClip { name = "Take 001", length = ac.animationNames.Length + 1 }, "Take 001");
			var gear = root.AddComponent<GearManager>();
			gear.animationName = "Gear";
			gear.gearSound = Sound(B.Obj("SOUND_gear", t, com), "Gear", false);
			// (Fixed wheels: the manager stays for the tools that fold the gear of every model, switched off so `g` does nothing.)
			gear.enabled = info.haveGear;
			var wing = root.AddComponent<WingManager>();
			wing.animationName = "Flaps";
			var flaps = root.AddComponent<FlapManager>();
			flaps.controlFlaps = wing;
			if (jet) flaps.flaps = new[] { 1, 5, 15, 25, 30 };
			root.AddComponent<ReverseManager>();
			root.AddComponent<TGAutoPilot>();
			var inputs = root.AddComponent<TGInputsManager>();
			inputs.occupied = inputs.player = true;
			inputs.trimCurve = AnimationCurve.Linear(0, 0, 400, -0.3f);

			var snd = root.AddComponent<TGPlaneSoundControl>();
			var sounds = B.Obj("Sounds", t, com).transform;
			snd.Wind = Sound(B.Obj("SOUND_wind", sounds), "Wind", true);
			snd.Roll = Sound(B.Obj("SOUND_roll", sounds), "Roll", true);
			snd.Stall = Sound(B.Obj("SOUND_stall", sounds), "Stall", true);
			snd.Explosion = Sound(B.Obj("SOUND_explosion", sounds), "Explosion", false);
			snd.SeatBelt = Sound(B.Obj("SOUND_seatbelt", sounds), "SeatBelt", false);
			snd.StressSoure = rudder.GetComponent<TGControlSurface>();
			snd.stallAngle = 8;

			// Lights at the builder's LIGHT_ places (TGPlaneControl puts the smoke on the white one and the wing trails on
			// the green and red ones; the HUD's light toggles switch the blinking parts by name).
			root.AddComponent<TGLightManager>().materialAviao = model.Find("Body").GetComponent<MeshRenderer>().sharedMaterial;
			LightAt(t, BuilderVARIABLES.LIGHT_RED, com + new Vector3(-span / 2, 0, wz), false, false);
			LightAt(t, BuilderVARIABLES.LIGHT_GREEN, com + new Vector3(span / 2, 0, wz), false, false);
			LightAt(t, BuilderVARIABLES.LIGHT_WHITE, P(0, 0.08f, -0.5f), false, false);
			LightAt(t, BuilderVARIABLES.LIGHT_TRANSPONDER, P(0, 0.09f, 0), false, false);
			LightAt(t, BuilderVARIABLES.LIGHT_BLINK, P(0, -0.06f, -0.15f), true, true);
			var farol = LightAt(t, BuilderVARIABLES.LIGHT_FAROL, P(0, -0.05f, 0.4f), false, true);
			var beam = B.Obj("LandingFlare", farol.GetChild(0));
			beam.AddComponent<LightManager>().isFarol = true;
			B.Obj("LandingLight", beam.transform).AddComponent<Light>().range = 4 * L;

			var smoke = B.Obj("EngineSmokeParticle", t, P(0, 0, -0.5f));
			smoke.AddComponent<ParticleSystem>();
			smoke.AddComponent<controlSmokeEmissionRate>();
			for (int i = 1; i <= 2; i++)
			{
				var trail = B.Obj("WingTrail" + i, t);
				trail.AddComponent<TrailRenderer>().time = 0;
				trail.AddComponent<WingTrailController>();
			}
			var track = B.Obj("TrailTrack", t).AddComponent<TGTrailManager>();
			track.planeControl = pc; track.matTrail = new Material { name = "Trail" };

			// Crash triggers: the fuselage box (AirplaneCollisionTest: any touch while steep; TGPlaneControl reshapes it
			// for WW2) and the wings; DetectCollision hears both for the ground and obstacles. Clear of the ground on the wheels.
			root.AddComponent<DetectCollision>();
			var cube = B.Obj("Cube", B.Obj("Collider", t, com).transform, new Vector3(0, 0, tail ? 0 : 0.07f * L));
			cube.transform.localScale = new Vector3(0.1f, 0.08f, tail ? 0.6f : 0.75f) * L;
			cube.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Cube" };
			cube.AddComponent<MeshCollider>().isTrigger = true;
			cube.AddComponent<AirplaneCollisionTest>();
			var wings = B.Obj(BuilderVARIABLES.AIRCRAFT_COLLIDER + "_WINGS]", t, com + new Vector3(0, 0, wz)).AddComponent<BoxCollider>();
			wings.isTrigger = true; wings.size = new Vector3(0.95f * span, 0.02f * L, 0.12f * L);
			cube.layer = wings.gameObject.layer = LayerMask.NameToLayer("Aircraft");

			// The extras of the airplanes that have them.
			if (def.name == "fighter_14") root.AddComponent<TGWingAnimated>();
			if (def.name == "fighter_15") root.AddComponent<TGF15Break>();
			if (def.name.StartsWith("corair"))
			{
				root.AddComponent<TGCorsairWing>();
				B.Obj("_aerodynamics", t, com).AddComponent<TGAerodynamicElement>();
			}
			if (def.name == "richtofe_red_baron_war_1") root.AddComponent<TGRedBaron>();
		}

		static AudioSource Sound(GameObject go, string clip, bool loop)
		{
			var a = go.AddComponent<AudioSource>();
			if (clip != null) a.clip = new AudioClip { name = clip };
			a.loop = loop; a.playOnAwake = false;
			return a;
		}

		static GameObject Part(string name, Transform parent, Vector3 pos, Vector3 size)
		{
			return World.Mesh(name, parent, pos, size, name).gameObject;
		}

		static GameObject Surface<T>(string name, Transform model, Vector3 pos, Vector3 size) where T : TGControlSurface
		{
			var go = Part(name, model, pos, size);
			go.AddComponent<T>();
			return go;
		}

		/// A builder light marker ("[LIGHT_RED]") holding the blinking light the HUD switches ("LIGHT_RED"), its flare
		/// quad and its spot on the floor.
		static Transform LightAt(Transform t, string marker, Vector3 pos, bool strobe, bool floor)
		{
			var place = B.Obj(marker + "]", t, pos).transform;
			var go = Part(marker.Substring(1), place, Vector3.zero, Vector3.one * 0.1f);
			var lb = go.AddComponent<LightBlinking>();
			lb.quadLight = Part("Quad", go.transform, Vector3.zero, Vector3.one * 0.3f).transform;
			lb.floorLight = Part("Floor", go.transform, Vector3.zero, Vector3.one).transform;
			lb.isStrobe = strobe; lb.projectOnFloor = floor;
			return place;
		}
	}
}
