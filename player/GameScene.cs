// GameScene: cameras, terrain, the game manager and the aircraft loader.
namespace Player
{
	public static class GameScene
	{
		public static void Build() { }
	}
}
