// Stand-in for UnityEngine's Physics: gravity, Raycast, rigidbody steps and trigger messages (engine not available here).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		class Shape
		{
			public Collider col; public Rigidbody rb; public Vector3 c, h; public Quaternion r; public Bounds bounds;
			public Vector3 Axis(int i) { return r * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward); }
		}
		class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) x, (Collider, Collider) y) { return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2); }
			public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2); }
		}
		static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

		static List<Shape> Shapes(bool withBody)
		{
			var l = new List<Shape>();
			foreach (Collider col in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!col.enabled) continue;
				var s = new Shape { col = col, rb = withBody ? col.attachedRigidbody : null };
				col.Box(out s.c, out s.r, out s.h);
				s.bounds = col.bounds;
				l.Add(s);
			}
			return l;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			if (direction.sqrMagnitude < 1e-12f) return false;
			bool hit = false;
			foreach (var s in Shapes(false))
			{
				// Triggers are never hit here, whatever the layer mask. Unity's Raycast hits
				// triggers by default, because its queriesHitTriggers setting starts on.
				if (s.col.isTrigger || (layerMask & (1 << s.col.gameObject.layer)) == 0) continue;
				Quaternion inv = Quaternion.Inverse(s.r);
				var local = new Ray(inv * (origin - s.c), inv * direction);
				// A ray starting inside a collider does not hit it, as in Unity.
				if (!new Bounds(Vector3.zero, 2f * s.h).IntersectRay(local, out float d) || d < 0f || d > maxDistance || (hit && d >= hitInfo.distance)) continue;
				Vector3 p = local.GetPoint(d), n = Vector3.zero;
				int a = 0;
				for (int i = 1; i < 3; i++) if (Mathf.Abs(p[i]) / (s.h[i] + 1e-6f) > Mathf.Abs(p[a]) / (s.h[a] + 1e-6f)) a = i;
				n[a] = p[a] >= 0f ? 1f : -1f;
				hitInfo = new RaycastHit { point = origin + direction.normalized * d, normal = s.r * n, distance = d, collider = s.col };
				hit = true;
			}
			return hit;
		}

		/// One fixed step: every body integrates, then trigger messages for the pairs that touch now.
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody))) rb.Step(dt);

			var shapes = Shapes(true);
			var live = new HashSet<Collider>();
			foreach (var s in shapes) live.Add(s.col);
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < shapes.Count; i++)
			{
				Shape a = shapes[i];
				if (a.rb == null) continue;
				for (int j = 0; j < shapes.Count; j++)
				{
					Shape b = shapes[j];
					// Pairs where neither collider is a trigger get nothing from this step. In
					// Unity such pairs collide and receive OnCollision messages instead.
					if (i == j || (b.rb != null && j < i) || ReferenceEquals(a.rb, b.rb) || !(a.col.isTrigger || b.col.isTrigger)) continue;
					if (a.bounds.Intersects(b.bounds) && Overlap(a, b)) now.Add(i < j ? (a.col, b.col) : (b.col, a.col));
				}
			}
			var before = new HashSet<(Collider, Collider)>(touching, new PairComparer());
			var after = new HashSet<(Collider, Collider)>(now, new PairComparer());
			foreach (var p in now) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			// Pairs whose collider was destroyed, disabled or deactivated are dropped without a message, as in Unity.
			foreach (var p in touching) if (!after.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)) Send(p, "OnTriggerExit");
			touching = now;
		}

		static void Send((Collider, Collider) p, string message)
		{
			Tell(p.Item1, p.Item2, message);
			Tell(p.Item2, p.Item1, message);
		}
		// The collider's object hears of the other collider, and so does its rigidbody's object.
		static void Tell(Collider self, Collider other, string message)
		{
			if (!self || !other) return;
			var rb = self.attachedRigidbody;
			foreach (var go in new[] { self.gameObject, rb != null && rb.gameObject != self.gameObject ? rb.gameObject : null })
				if (go != null)
					foreach (var c in go.GetComponents<MonoBehaviour>()) if (c) Engine.Call(c, message, other);
		}

		// Separating-axis test of two oriented boxes.
		static bool Overlap(Shape a, Shape b)
		{
			var axes = new List<Vector3>();
			for (int i = 0; i < 3; i++) { axes.Add(a.Axis(i)); axes.Add(b.Axis(i)); }
			for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) axes.Add(Vector3.Cross(a.Axis(i), b.Axis(j)));
			Vector3 t = b.c - a.c;
			foreach (var l in axes)
			{
				if (l.sqrMagnitude < 1e-8f) continue;
				float ra = 0f, rb = 0f;
				for (int i = 0; i < 3; i++) { ra += a.h[i] * Mathf.Abs(Vector3.Dot(a.Axis(i), l)); rb += b.h[i] * Mathf.Abs(Vector3.Dot(b.Axis(i), l)); }
				if (Mathf.Abs(Vector3.Dot(t, l)) > ra + rb) return false;
			}
			return true;
		}
	}
}
