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

		public Play(string scene = "MenuScene", Action<Play> beforeStart = null)
		{
			File.WriteAllText(Prefs, "");
			Application.logMessageReceived += OnLog;
			if (beforeStart != null) beforeStart(this);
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
