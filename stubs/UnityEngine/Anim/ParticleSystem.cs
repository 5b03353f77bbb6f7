// Stand-in for UnityEngine's ParticleSystem (engine not available here): keeps its module values, draws nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		float m_StartLifetime = 5f, m_RateOverTime = 10f;
		bool m_EmissionEnabled = true;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public bool isEmitting { get { return m_EmissionEnabled && m_RateOverTime > 0; } }

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		// Modules are handles: a copy writes through to its particle system, as in Unity.
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxCurve startLifetime { get { return ps.m_StartLifetime; } set { ps.m_StartLifetime = value.constant; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.m_EmissionEnabled; } set { ps.m_EmissionEnabled = value; } }
			public MinMaxCurve rateOverTime { get { return ps.m_RateOverTime; } set { ps.m_RateOverTime = value.constant; } }
		}
	}
}
