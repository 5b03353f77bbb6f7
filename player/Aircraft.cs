// The aircraft prefabs (Aircrafts/NAME), their common items and the skyboxes.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class AircraftPrefabs
	{
		// Length in metres and the model scale's denominator ("1:N") of each airplane.
		static readonly Dictionary<string, (float size, int scale)> sizes = new Dictionary<string, (float, int)>
		{
			{ "ailerontrainner", (7.2f, 6) }, { "cezna_172", (8.3f, 7) }, { "cezna_182", (8.8f, 7) },
			{ "mc_300_bloodhorse", (7f, 6) }, { "foker_dreidcke_1", (5.8f, 5) }, { "richtofe_red_baron_war_1", (7.3f, 6) },
			{ "spitfire_super_world_war_2", (9.1f, 7) }, { "zero_a6_mitshu", (9.1f, 7) },
			{ "corair_fu41_after_world_war", (10.2f, 8) }, { "corair_fu41_world_war_2", (10.2f, 8) },
			{ "fighter_14", (19.1f, 15) }, { "fighter_15", (19.4f, 15) }, { "fighter_22", (18.9f, 15) },
			{ "arbus_380_neo_emarites", (72.7f, 50) }, { "boing_747_8i_lifthanza", (76.3f, 50) },
		};

		/// One prefab per airplane of the data files.
		public static void Register()
		{
			foreach (var a in Airplanes())
			{
				var def = a;
				Engine.RegisterPrefab("Aircrafts/" + def.name, () => Build(def));
			}
		}

		public static List<DefinitionAirplane> Airplanes()
		{
			var groups = new List<DefinitionAirplaneGroup>();
			ObjectDefinition.LoadXmlIntoList(Resources.Load<TextAsset>("Menu/Data/Airplanes/Airplane_Groups").text, groups);
			var planes = new List<DefinitionAirplane>();
			foreach (var g in groups)
				ObjectDefinition.LoadXmlIntoList(Resources.Load<TextAsset>("Menu/Data/Airplanes/" + g.name.ToLower() + "_airplanes").text, planes);
			return planes;
		}

		/// The root named after the airplane, with its creator and info, and the model under "_model".
		static GameObject Build(DefinitionAirplane def)
		{
			var root = B.Obj(def.name);
			var info = Info(root, def);
			var model = B.Obj("_model", root.transform);
			model.AddComponent<Animation>();
			Body(model.transform, info.aircraftSize);
			Cockpit(model.transform);
			Engines(model.transform, def.airplaneType);
			root.AddComponent<TGAircraftCreator>();
			Flight(root, info, def);
			return root;
		}

		static AircraftInfo Info(GameObject root, DefinitionAirplane def)
		{
			var info = root.AddComponent<AircraftInfo>();
			(float size, int scale) s;
			if (!sizes.TryGetValue(def.name, out s)) s = (10f, 8);
			var type = def.airplaneType;
			info.aircraftName = def.name;
			info.aircraftType = type;
			info.aircraftSize = s.size;
			info.scales = new[] { "1", s.scale.ToString() };
			info.cockpitType = def.name.StartsWith("arbus") ? JoystickCockpit.JOYSTICK_AIRBUS : def.name.StartsWith("boing") ? JoystickCockpit.JOYSTICK_BOEING : 0;
			info.haveGear = type != AircraftBuilder.AircraftPadrao.Cessna && type != AircraftBuilder.AircraftPadrao.WW1;
			info.haveSpoiler = type == AircraftBuilder.AircraftPadrao.Jato || type == AircraftBuilder.AircraftPadrao.CARGUEIRO;
			return info;
		}

		/// The fuselage and wings as one mesh the size of the airplane (length along z).
		static void Body(Transform model, float size)
		{
			var body = B.Obj("Body", model);
			body.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Body", bounds = new Bounds(Vector3.zero, new Vector3(size * 0.9f, size * 0.3f, size)) };
			body.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = model.parent.name };
		}

		/// The cockpit levers (the menu preview removes their scripts).
		static void Cockpit(Transform model)
		{
			var cockpit = B.Obj("Cockpit", model);
			B.Obj(BuilderVARIABLES.LEVER_THROTTLE, cockpit.transform).AddComponent<LEVERThrottle>();
			B.Obj(BuilderVARIABLES.LEVER_GEAR, cockpit.transform).AddComponent<LEVERGear>();
			B.Obj(BuilderVARIABLES.LEVER_FLAP, cockpit.transform).AddComponent<LEVERFlap>();
			B.Obj(BuilderVARIABLES.LEVER_SPEED_BREAK, cockpit.transform).AddComponent<LEVERSpeedBreak>();
		}

		/// Engine places: one for propeller airplanes, a left and a right one for jets.
		static void Engines(Transform model, AircraftBuilder.AircraftPadrao type)
		{
			B.Obj("[ENGINE_LEFT_0]", model);
			if (type == AircraftBuilder.AircraftPadrao.Fighter || type == AircraftBuilder.AircraftPadrao.Jato || type == AircraftBuilder.AircraftPadrao.CARGUEIRO)
				B.Obj("[ENGINE_RIGHT_0]", model);
		}
	}
}
