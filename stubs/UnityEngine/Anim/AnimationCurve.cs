// Stand-in for UnityEngine's AnimationCurve and Keyframe (engine not available here).
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] m_Keys = new Keyframe[0];
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return m_Keys.Length; } }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		/// Cubic Hermite between the two keys around time, with their tangents; held at the end keys outside them.
		public float Evaluate(float time)
		{
			int n = m_Keys.Length;
			// Unity's curve can loop or ping-pong outside its keys through preWrapMode and
			// postWrapMode. This stub has neither, so the end values always hold.
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value; // stepped
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
		}
	}
}
