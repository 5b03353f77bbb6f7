// The start: does the engine's part for the game's scripts. It builds the scenes and prefabs,
// runs frames at 60 a second and reads the commands of the README one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class Host
	{
		public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// A fresh world at SCENE: prefs in FILE (none: kept in memory), Random seeded.
		public static void Start(string scene = "MenuScene", string prefsFile = null, int seed = 1)
		{
			Engine.Reset(seed, prefsFile);
			scrolled = null;
			Engine.ResourcesFolder = FindResources();
			Engine.RegisterScene("MenuScene", MenuScene.Build);
			Engine.RegisterScene("GameScene", GameScene.Build);
			Prefabs.Register();
			Engine.LoadSceneNow(scene);
		}

		static string FindResources()
		{
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "src", "Resources");
				if (Directory.Exists(p)) return p;
			}
			return Path.Combine(Directory.GetCurrentDirectory(), "src", "Resources");
		}

		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				try { if (!Command(line, output)) break; }
				catch (Exception e) when (!(e is OutOfMemoryException)) { output.WriteLine("error: " + e.Message); }
			}
			PlayerPrefs.Save();
		}

		/// Runs one command line; false for quit.
		public static bool Command(string line, TextWriter output)
		{
			string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (a[0])
			{
				case "wait": Engine.Wait(float.Parse(a[1], Inv)); break;
				case "frames": Engine.Frames(int.Parse(a[1], Inv)); break;
				case "click": Click(line.Substring(6).Trim()); break;
				case "slide": Slide(a[1], float.Parse(a[2], Inv)); break;
				case "key": Input.PressKey(Input.KeyFromName(a[1])); Engine.Frame(); Input.ReleaseKey(Input.KeyFromName(a[1])); break;
				case "hold": Input.PressKey(Input.KeyFromName(a[1])); break;
				case "release": Input.ReleaseKey(Input.KeyFromName(a[1])); break;
				case "touch": Touch(a, TouchPhase.Began); Input.PressKey(KeyCode.Mouse0); scrolled = ScrollAt(Input.mousePosition); break;
				case "drag": Vector2 from = Input.mousePosition; Touch(a, TouchPhase.Moved); if (scrolled != null) scrolled.Drag((Vector2)Input.mousePosition - from); break;
				case "lift": Input.SetTouch(0, Input.mousePosition, TouchPhase.Ended); Input.ReleaseKey(KeyCode.Mouse0); scrolled = null; break;
				case "focus": Engine.Focus(a[1] != "0"); break;
				case "screen": output.Write(ScreenText()); break;
				case "world": output.Write(WorldText()); break;
				case "quit": Application.Quit(); return false;
				default: throw new ArgumentException("unknown command " + a[0]);
			}
			return !Engine.QuitRequested;
		}

		static ScrollRect scrolled;

		/// The scroll list under the screen point P (UI positions are screen pixels), if any.
		static ScrollRect ScrollAt(Vector2 p)
		{
			ScrollRect hit = null;
			foreach (var s in UnityEngine.Object.FindObjectsOfType<ScrollRect>())
			{
				var rt = (RectTransform)s.transform;
				if (s.enabled && rt.rect.Contains(rt.InverseTransformPoint(p))) hit = s;
			}
			return hit;
		}

		static void Touch(string[] a, TouchPhase phase)
		{
			Input.SetTouch(0, new Vector2(float.Parse(a[1], Inv), float.Parse(a[2], Inv)), phase);
		}

		/// The active object named NAME (or ending in the path a/b/c) that has a T.
		public static T FindActive<T>(string name) where T : Component
		{
			foreach (var c in UnityEngine.Object.FindObjectsOfType<T>())
				if (c.gameObject.name == name || PathOf(c.transform).EndsWith("/" + name)) return c;
			return null;
		}

		public static void Click(string name)
		{
			var toggle = FindActive<Toggle>(name);
			var button = FindActive<Button>(name);
			if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
			else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
			else throw new ArgumentException("no active button or toggle named " + name);
		}

		public static void Slide(string name, float value)
		{
			var s = FindActive<Slider>(name);
			if (s == null) throw new ArgumentException("no active slider named " + name);
			s.value = value;
		}

		public static string PathOf(Transform t)
		{
			string p = t.name;
			for (var q = t.parent; q != null; q = q.parent) p = q.name + "/" + p;
			return p;
		}

		static string V(Vector3 v) { return string.Format(Inv, "({0:F1}, {1:F1}, {2:F1})", v.x, v.y, v.z); }

		public static string ScreenText()
		{
			var sb = new StringBuilder("scene " + Engine.ActiveScene + "\n");
			foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
				if (canvas.transform.parent == null || canvas.transform.parent.GetComponentInParent<Canvas>() == null) UiLines(canvas.transform, 0, sb);
			return sb.ToString();
		}
		static void UiLines(Transform t, int depth, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf) return;
			var parts = new List<string>();
			var txt = t.GetComponent<Text>();
			if (txt != null && txt.enabled) parts.Add("\"" + txt.text + "\"");
			var tmp = t.GetComponent<TextMeshProUGUI>();
			if (tmp != null && tmp.enabled) parts.Add("\"" + tmp.text + "\"");
			var img = t.GetComponent<Image>();
			if (img != null && img.enabled && img.sprite != null) parts.Add("image " + img.sprite.name);
			var raw = t.GetComponent<RawImage>();
			if (raw != null && raw.enabled && raw.texture != null) parts.Add("image " + raw.texture.name);
			var b = t.GetComponent<Button>();
			if (b != null) parts.Add(b.enabled && b.interactable ? "[button]" : "[button disabled]");
			var tg = t.GetComponent<Toggle>();
			if (tg != null) parts.Add(tg.isOn ? "[toggle on]" : "[toggle off]");
			var sl = t.GetComponent<Slider>();
			if (sl != null) parts.Add("[slider " + sl.value.ToString("0.##", Inv) + "]");
			if (img != null && img.enabled && img.sprite != null || raw != null && raw.enabled && raw.texture != null) parts.Add(Size((RectTransform)t));
			if (parts.Count > 0 || t.childCount > 0)
				sb.Append(new string(' ', depth * 2)).Append(t.name).Append(parts.Count > 0 ? " " + string.Join(" ", parts) : "").Append('\n');
			foreach (Transform c in t) UiLines(c, depth + 1, sb);
		}

		/// An image's drawn size (scaled) and, when turned, its z rotation.
		static string Size(RectTransform t)
		{
			Rect r = t.rect;
			Vector3 sc = t.lossyScale;
			float z = Mathf.DeltaAngle(0, t.eulerAngles.z);
			return string.Format(Inv, "size {0:0.#}x{1:0.#}", r.width * sc.x, r.height * sc.y) + (z != 0 ? string.Format(Inv, " rot {0:0.#}", z) : "");
		}

		public static string WorldText()
		{
			var sb = new StringBuilder("scene " + Engine.ActiveScene + "\n");
			foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			{
				var what = new List<string>();
				var r = go.GetComponent<Renderer>();
				if (r != null && r.enabled) what.Add(r.GetType().Name);
				var tm = go.GetComponent<TextMesh>();
				if (tm != null && r != null && r.enabled) what.Add("\"" + tm.text + "\"");
				var ps = go.GetComponent<ParticleSystem>();
				if (ps != null && ps.isEmitting) what.Add("particles");
				var cam = go.GetComponent<Camera>();
				if (cam != null && cam.enabled) what.Add("camera");
				var l = go.GetComponent<Light>();
				if (l != null && l.enabled) what.Add("light");
				foreach (var au in go.GetComponents<AudioSource>())
					if (au.enabled && au.isPlaying) what.Add(string.Format(Inv, "audio {0} volume {1:0.##} pitch {2:0.##}", au.clip != null ? au.clip.name : "", au.volume, au.pitch));
				if (what.Count == 0) continue;
				sb.Append(PathOf(go.transform)).Append(" [").Append(string.Join(", ", what)).Append("] pos ")
					.Append(V(go.transform.position)).Append(" rot ").Append(V(go.transform.eulerAngles)).Append('\n');
			}
			return sb.ToString();
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "MenuScene", prefs = "player.prefs";
			int seed = 1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--prefs") prefs = args[++i];
				else if (args[i] == "--seed") seed = int.Parse(args[++i], Host.Inv);
				else scene = args[i];
			}
			Host.Start(scene, prefs, seed);
			Host.Run(Console.In, Console.Out);
			return 0;
		}
	}
}
