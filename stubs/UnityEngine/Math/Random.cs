// Stand-in for UnityEngine's Random (engine not available here): xorshift128, seed 1 until InitState.
namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;

		static Random() { InitState(1); }

		public static void InitState(int seed)
		{
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0..1, both ends included.
		public static float value => (Next() & 0x7FFFFFu) / 8388607f;

		// min <= r <= max.
		public static float Range(float min, float max) => min + (max - min) * value;

		// min <= r < max (if max < min: max < r <= min; equal gives min).
		public static int Range(int min, int max)
		{
			if (max > min) return (int)(min + Next() % (uint)((long)max - min));
			if (max < min) return (int)(min - Next() % (uint)((long)min - max));
			return min;
		}
	}
}
