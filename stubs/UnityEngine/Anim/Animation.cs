// Stand-in for UnityEngine's legacy Animation, AnimationState and AnimationClip (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		// Unity's length is read-only (it comes from the imported asset); the host sets it here.
		public float length { get; set; }
		public float frameRate = 30f;
		public WrapMode wrapMode;
		internal float firstFrame; // the frame of the source clip this clip starts at (AddClip of a range)
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

		public void AddClip(AnimationClip clip, string newName)
		{
			var s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip; s.wrapMode = clip.wrapMode;
		}
		/// A clip of the frames firstFrame..lastFrame of clip (at its frame rate), keeping its frame offset.
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame = false)
		{
			float frames = lastFrame - firstFrame + (addLoopFrame ? 1 : 0);
			var c = new AnimationClip { name = newName, frameRate = clip.frameRate, wrapMode = clip.wrapMode, length = frames / clip.frameRate, firstFrame = clip.firstFrame + firstFrame };
			AddClip(c, newName);
		}

		/// Plays the state without rewinding it, stopping the other states of its layer (PlayMode.StopSameLayer).
		public bool Play(string name)
		{
			var s = this[name];
			if (s == null) return false;
			foreach (var o in states) if (o != s && o.layer == s.layer && o.enabled) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			return true;
		}
		/// Stops the state and rewinds it to the start.
		public void Stop(string name)
		{
			var s = this[name];
			if (s != null) { s.enabled = false; s.time = 0f; }
		}

		protected internal override void EngineUpdate(float deltaTime)
		{
			foreach (var s in states)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (mode != WrapMode.Default && mode != WrapMode.Once) continue; // Loop, PingPong, ClampForever keep counting
				// Once: stops at the end (time back to the start) or, played backwards, at the start.
				if (s.speed >= 0f && s.time >= s.length || s.speed < 0f && s.time <= 0f) { s.enabled = false; s.time = 0f; }
			}
		}
	}
}
