// Stand-in for UnityEngine's static services: Time, Debug, Application, Screen, PlayerPrefs, Resources,
// SceneManager, LayerMask and TextAsset (engine not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		static bool inFixed;
		static float frameDelta, frameTime, fixedStepTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale { get { return scale; } set { scale = Mathf.Max(0f, value); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float time { get { return inFixed ? fixedStepTime : frameTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return frameTime; } }
		public static int frameCount { get; private set; }
		public static float fixedTime { get { return fixedStepTime; } }
		internal static void Reset() { scale = 1f; inFixed = false; frameDelta = frameTime = fixedStepTime = 0; unscaledDeltaTime = unscaledTime = 0; frameCount = 0; fixedDeltaTime = 0.02f; }
		internal static void BeginFrame(float real)
		{
			unscaledDeltaTime = real; unscaledTime += real;
			frameDelta = real * scale; frameTime += frameDelta; frameCount++;
		}
		internal static void InFixedStep(bool on) { inFixed = on; if (on) fixedStepTime += fixedDeltaTime; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception e) { Engine.LogException(e); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color)) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c = default(Color)) { }
		static void Write(LogType type, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Console.WriteLine((type == LogType.Log ? "" : type + ": ") + s);
			Application.Log(s, type);
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Log(string s, LogType t) { logMessageReceived?.Invoke(s, "", t); }
		public static int targetFrameRate = 60;
		/// <summary>
		/// Fixed values, unlike Unity, which reports the platform actually running and whether it
		/// is a mobile one.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isMobilePlatform { get { return false; } }
		public static void Quit() { Engine.QuitRequested = true; PlayerPrefs.Save(); }
		/// <summary>
		/// Only logs the address, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	/// Immediate-mode GUI: what OnGUI drew this frame is kept as text; nothing is drawn.
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static void Box(Rect position, string text) { drawn.Add(text); }
		public static void Label(Rect position, string text) { drawn.Add(text); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed numbers, unlike Unity, which reports the real screen or window size and the
		/// display's actual dpi.
		/// </summary>
		public static int width { get { return 2048; } }
		public static int height { get { return 1536; } }
		public static float dpi { get { return 264; } }
		public static int sleepTimeout;
	}

	/// Kept in a file (the host's prefs file), written by Save and at quit.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		internal static void Open(string path)
		{
			file = path;
			values = new Dictionary<string, string>();
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
			}
		}
		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var kv in values) lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(file, lines);
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string s; int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string s; float v;
			return values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return values.TryGetValue(key, out s) ? s : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		// Art the engine would import: a typed load gives a blank placeholder named after the path's last part.
		static readonly Type[] art = { typeof(Sprite), typeof(AudioClip), typeof(Material), typeof(Texture), typeof(Texture2D) };
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			var prefab = Engine.Prefab(path);
			if (prefab != null && type.IsInstanceOfType(prefab)) return prefab;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string dir = Path.GetDirectoryName(Path.Combine(Engine.ResourcesFolder ?? "", path));
				if (Directory.Exists(dir))
					foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
						return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
			}
			if (Array.IndexOf(art, type) >= 0)
			{
				var o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
				return o;
			}
			return null;
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Aircraft", "Effects", "Ground", "Obstacle" };
		public int value;
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public bool IsValid() { return name != null; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		/// <summary>
		/// Does nothing, unlike Unity, which loads the scene at that build index.
		/// </summary>
		public static void LoadScene(int index) { }
		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
	}
}
