// GameScene: the sun, the ground of the cities (terrain and its ground materials), the game manager, the aircraft
// loader (which brings the HUD, the city's sky and the aircraft with its cameras), the manoeuvre checker and the
// airport's finish area with its control tower (an obstacle).
using UnityEngine;

namespace Player
{
	public static class GameScene
	{
		/// The ground's surface: the height of the cities' start points (LoadAircraftOfMenu.initpos), where the aircraft stands.
		public const float GroundY = -0.1f;
		const int GroundLayer = 10;

		public static void Build()
		{
			var sun = B.Obj("Directional Light").AddComponent<Light>();
			sun.transform.eulerAngles = new Vector3(50, -30, 0);
			B.Obj("ReflectionProbe", null, new Vector3(0, 10, 0)).AddComponent<ReflectionProbe>().gameObject.AddComponent<ReflectionProbeUpdate>();

			// The ground: one big flat collider tagged "Ground" on the ground layer, its top at GroundY; its meshes take the city's material.
			var terrain = World.Mesh("Terrain", null, new Vector3(0, GroundY, 0), new Vector3(4000, 0, 4000), "Ground").gameObject;
			terrain.AddComponent<TerrainScript>();
			terrain.tag = "Ground"; terrain.layer = GroundLayer;
			var box = terrain.AddComponent<BoxCollider>();
			box.center = new Vector3(0, -5, 0); box.size = new Vector3(40000, 10, 40000);
			World.Mesh("Surroundings", terrain.transform, Vector3.zero, new Vector3(40000, 0, 40000), "Ground");

			B.Obj("GameManager").AddComponent<TGGameManager>();
			var load = B.Obj("LoadAircraft").AddComponent<LoadAircraftOfMenu>();
			load.groundMats = World.Cities().ConvertAll(c => new Material { name = "Ground_" + c }).ToArray();
			B.Obj("Manouver").AddComponent<TGManouver>().manouverText = HudPrefab.ManouverText();

			// The airport where a landing ends the flight, away from the start points.
			var airport = World.Mesh("AirportFinishArea", null, new Vector3(-1200, GroundY + 5, 0), new Vector3(100, 10, 600), "FinishArea").gameObject;
			var area = airport.AddComponent<BoxCollider>();
			area.isTrigger = true; area.size = new Vector3(100, 10, 600);
			// An airport: staying in it sends the radio's mission-complete message and finishes 15 s later.
			airport.AddComponent<FinishMissionCollider>().airport = true;
			// Its control tower: an obstacle an aircraft crashes into (DetectCollision).
			var tower = World.Mesh("ControlTower", null, new Vector3(-1200, GroundY + 15, 400), new Vector3(10, 30, 10), "Tower").gameObject;
			tower.tag = "Obstacle";
			tower.AddComponent<BoxCollider>().size = new Vector3(10, 30, 10);
		}
	}
}
