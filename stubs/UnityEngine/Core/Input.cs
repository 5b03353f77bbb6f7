// Stand-in for UnityEngine's Input: keys, mouse, axes, touches and acceleration, set by the host each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Slash,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, Mouse0, Mouse1
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled = true;

		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); buttonsDown.Clear(); touchList.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; }

		// ---- host side ----
		public static void PressKey(KeyCode k) { if (held.Add(k)) down.Add(k); }
		public static void ReleaseKey(KeyCode k) { if (held.Remove(k)) up.Add(k); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void PressButton(string name) { buttonsDown.Add(name); }
		/// Puts a finger down, moves it or lifts it; phases advance by themselves each frame.
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			int i = touchList.FindIndex(t => t.fingerId == fingerId);
			var old = i >= 0 ? touchList[i] : new Touch { fingerId = fingerId, position = position };
			if (i >= 0 && old.phase == TouchPhase.Began && phase == TouchPhase.Moved) phase = TouchPhase.Began; // no frame has seen it yet
			var nt = new Touch { fingerId = fingerId, position = position, deltaPosition = position - old.position, phase = phase, tapCount = 1 };
			if (i >= 0) touchList[i] = nt; else touchList.Add(nt);
			mousePosition = position;
		}
		public static bool mouseHeld;
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); buttonsDown.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
			{
				var t = touchList[i];
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
				touchList[i] = t;
			}
		}

		// ---- game side ----
		public static KeyCode KeyFromName(string name)
		{
			if (name == "/") return KeyCode.Slash;
			if (name == " ") return KeyCode.Space;
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			KeyCode k;
			if (name.Length == 1 && Enum.TryParse(name.ToUpperInvariant(), out k)) return k;
			if (Enum.TryParse(name, true, out k)) return k;
			switch (name) { case "escape": return KeyCode.Escape; case "up": return KeyCode.UpArrow; case "down": return KeyCode.DownArrow; case "left": return KeyCode.LeftArrow; case "right": return KeyCode.RightArrow; }
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKey(string k) { return GetKey(KeyFromName(k)); }
		public static bool GetKeyDown(string k) { return GetKeyDown(KeyFromName(k)); }
		public static bool GetKeyUp(string k) { return GetKeyUp(KeyFromName(k)); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		/// <summary>
		/// Only button 0 can be true here, unlike Unity, where buttons 1 and 2 report the right and
		/// middle mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || held.Contains(KeyCode.Mouse0)); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down.Contains(KeyCode.Mouse0); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up.Contains(KeyCode.Mouse0); }
		/// <summary>
		/// Unlike Unity, which smooths Horizontal and Vertical and throws for an axis name that is
		/// not set up, a host-set value comes back as is, the two built-in axes jump straight to
		/// -1, 0 or 1 from the arrow and WASD keys, and any other name gives 0; GetAxisRaw below is
		/// therefore identical.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			if (axes.TryGetValue(name, out v)) return v;
			if (name == "Horizontal") return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
			if (name == "Vertical") return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1 : 0);
			return 0f;
		}
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
	}
}
