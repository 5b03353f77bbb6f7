using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// Drives the game as a player does: a fresh world at a scene, with its own prefs file, fed commands.
	public class Play : IDisposable
	{
		public readonly string Prefs = Path.GetTempFileName();
		public readonly StringWriter Log = new StringWriter();

		/// A new run at SCENE with the prefs lines KEY=VALUE: the game's statics as a start leaves them, billing
		/// BILLING (none: unpaid), the aircraft AIRPLANE chosen (none: the default one).
		public Play(string scene, string[] prefs, TGBilling billing = null, string airplane = null)
		{
			TGGameManager.currentMission = null;
			TGGameManager.currentAirplane = null;
			AircraftsPrefab.selectedAircraft = airplane;
			CampaignMission.currentCity = "bargteheide";
			PauseScript.missionCompleted = false;
			HUDAutoPilot.autoPilotOn = false;
			TGTools.Billing = billing ?? new TGBilling();
			TGTools.Ads = new TGAds();
			TGTools.Social = new TGSocial();
			LocalNotification.scheduled.Clear();
			File.WriteAllLines(Prefs, prefs);
			Application.logMessageReceived += OnLog;
			Host.Start(scene, Prefs);
		}

		void OnLog(string condition, string stack, LogType type) { Log.WriteLine(condition); }

		/// Runs command lines (the README's commands) and gives what they printed.
		public string Do(params string[] lines)
		{
			var o = new StringWriter();
			foreach (var l in lines) Host.Command(l, o);
			return o.ToString();
		}

		public void Dispose()
		{
			Application.logMessageReceived -= OnLog;
			File.Delete(Prefs);
		}
	}
}
