// The prefabs the code loads with Resources.Load, registered with the engine stand-in by path.
namespace Player
{
	public static class Prefabs
	{
		public static void Register()
		{
			AircraftPrefabs.Register();
			HudPrefab.Register();
			World.Register();
		}
	}
}
