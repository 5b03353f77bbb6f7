// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener (engine not available here): state only, no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Unity's length is read-only (it comes from the imported asset); the host may set it. A blank clip lasts 1 s.
		public float length { get; set; } = 1f;
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float pitch = 1f, spatialBlend, time;
		float m_Volume = 1f, m_Pan;
		bool m_Playing, m_Touched;
		int m_LastFrame = -2;

		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float panStereo { get { return m_Pan; } set { m_Pan = Mathf.Clamp(value, -1f, 1f); } }
		/// Playing sources stop when disabled or deactivated, as in Unity.
		public bool isPlaying { get { return m_Playing && isActiveAndEnabled; } }

		/// Plays the clip from its start (nothing plays without a clip or on a disabled source).
		public void Play() { m_Touched = true; time = 0f; m_Playing = clip != null && isActiveAndEnabled; }
		public void Stop() { m_Touched = true; time = 0f; m_Playing = false; }

		// Audio runs on real time: the time scale does not slow it, AudioListener.pause holds it.
		protected internal override void EngineUpdate(float deltaTime)
		{
			if (m_LastFrame != Time.frameCount - 1 && !m_Touched)
			{
				// First frame after coming alive or being re-enabled: Unity's OnEnable stops it and plays on awake.
				m_Playing = false; time = 0f;
				if (playOnAwake) Play();
			}
			m_LastFrame = Time.frameCount;
			m_Touched = false;
			if (!m_Playing || AudioListener.pause || clip == null) return;
			time += Time.unscaledDeltaTime * Mathf.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else { m_Playing = false; time = 0f; }
		}
	}
}
