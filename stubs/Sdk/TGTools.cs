// Stand-in for the maker's SDK tools class (scene loading, pause, audio, platform, and its billing, ads and social services).
using UnityEngine;
using UnityEngine.SceneManagement;

public static class TGTools
{
	// Replaceable: a test may put in its own double (a subclass).
	public static TGBilling Billing = new TGBilling();
	public static TGAds Ads = new TGAds();
	public static TGSocial Social = new TGSocial();

	public static void LoadScene(string name) => SceneManager.LoadScene(name);

	public static void PauseGame(bool pause) => Time.timeScale = pause ? 0f : 1f;

	public static void MuteAudio(bool mute) => AudioListener.pause = mute;

	public static bool isMobilePlatform() => false;
}
