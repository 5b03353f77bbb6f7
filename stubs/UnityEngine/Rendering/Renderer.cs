// Stand-in for UnityEngine's renderers, meshes, TextMesh, ReflectionProbe and UnityEngine.Rendering's ShadowCastingMode (engine not available here).
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true, receiveShadows = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
		/// This renderer's own copy of its first material (made on first use, as Unity does; a default one when it has none).
		public Material material
		{
			get
			{
				if (sharedMaterial == null) sharedMaterial = new Material { name = "Default-Material" };
				return Own(0);
			}
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { for (int i = 0; i < m_Materials.Length; i++) Own(i); return sharedMaterials; }
			set { sharedMaterials = value; }
		}
		Material Own(int i)
		{
			var m = m_Materials[i];
			if (m != null && m.owner != this) m_Materials[i] = m = new Material(m) { name = m.name + " (Instance)", owner = this };
			return m;
		}

		/// World-space box of the mesh (the MeshFilter's, else a unit cube) through the object's position, rotation and scale.
		public Bounds bounds
		{
			get
			{
				var mf = GetComponent<MeshFilter>();
				var b = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				var m = transform.localToWorldMatrix;
				Vector3 e = b.extents;
				var ext = new Vector3(
					Mathf.Abs(m.m00) * e.x + Mathf.Abs(m.m01) * e.y + Mathf.Abs(m.m02) * e.z,
					Mathf.Abs(m.m10) * e.x + Mathf.Abs(m.m11) * e.y + Mathf.Abs(m.m12) * e.z,
					Mathf.Abs(m.m20) * e.x + Mathf.Abs(m.m21) * e.y + Mathf.Abs(m.m22) * e.z);
				return new Bounds(m.MultiplyPoint3x4(b.center), ext * 2f);
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public bool emitting = true;
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class ReflectionProbe : Behaviour
	{
		int renders;
		/// Nothing is drawn; returns the render's id.
		public int RenderProbe(RenderTexture targetTexture = null) { return ++renders; }
	}
}
