// Stand-in for UnityEngine's Rect (engine not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		float m_X, m_Y, m_Width, m_Height;

		public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		public float x { get => m_X; set => m_X = value; }
		public float y { get => m_Y; set => m_Y = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public Vector2 position { get => new Vector2(m_X, m_Y); set { m_X = value.x; m_Y = value.y; } }
		public Vector2 size { get => new Vector2(m_Width, m_Height); set { m_Width = value.x; m_Height = value.y; } }
		/// <summary>
		/// Read-only here. Unity's Rect.center also has a setter, which moves x and y so the centre
		/// lands on the value while width and height stay.
		/// </summary>
		public Vector2 center => new Vector2(m_X + m_Width / 2f, m_Y + m_Height / 2f);
		public float xMin { get => m_X; set { float xm = xMax; m_X = value; m_Width = xm - m_X; } }
		public float yMin { get => m_Y; set { float ym = yMax; m_Y = value; m_Height = ym - m_Y; } }
		public float xMax { get => m_X + m_Width; set => m_Width = value - m_X; }
		public float yMax { get => m_Y + m_Height; set => m_Height = value - m_Y; }

		// Like Unity: the max edges are outside.
		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public bool Contains(Vector3 p) => Contains((Vector2)p);

		public static bool operator ==(Rect a, Rect b) => a.Equals(b);
		public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
		public bool Equals(Rect o) => m_X.Equals(o.m_X) && m_Y.Equals(o.m_Y) && m_Width.Equals(o.m_Width) && m_Height.Equals(o.m_Height);
		public override bool Equals(object o) => o is Rect r && Equals(r);
		public override int GetHashCode() => m_X.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_Y.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_X, m_Y, m_Width, m_Height);
	}
}
