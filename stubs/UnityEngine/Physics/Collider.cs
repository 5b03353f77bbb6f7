// Stand-in for UnityEngine's Collider, BoxCollider, MeshCollider and RaycastHit (engine not available here).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// World axis-aligned box around the collider's oriented box.
		public Bounds bounds
		{
			get
			{
				Box(out Vector3 c, out Quaternion r, out Vector3 h);
				return new Bounds(c, 2f * (Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z))));
			}
		}

		/// The collider's shape as an oriented box: world centre, rotation and half extents.
		internal virtual void Box(out Vector3 center, out Quaternion rotation, out Vector3 half) { LocalBox(Vector3.zero, Vector3.one, out center, out rotation, out half); }
		internal void LocalBox(Vector3 c, Vector3 size, out Vector3 center, out Quaternion rotation, out Vector3 half)
		{
			center = transform.TransformPoint(c);
			rotation = transform.rotation;
			half = Abs(Vector3.Scale(size * 0.5f, transform.lossyScale));
		}
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void Box(out Vector3 c, out Quaternion r, out Vector3 h) { LocalBox(center, size, out c, out r, out h); }
	}

	/// Its shape is the box of the object's mesh (the MeshFilter's, as the renderer draws it; else a unit box) through the transform.
	public class MeshCollider : Collider
	{
		public bool convex;
		internal override void Box(out Vector3 c, out Quaternion r, out Vector3 h)
		{
			var mf = GetComponent<MeshFilter>();
			Bounds b = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
			LocalBox(b.center, b.size, out c, out r, out h);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}
}
