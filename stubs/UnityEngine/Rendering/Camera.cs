// Stand-in for UnityEngine's Camera and Light (engine not available here): settings kept, screen <-> world maths real, nothing drawn.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic, clearStencilAfterLightingPass;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		/// Viewport rect, normalised to the target (the screen, or targetTexture when set).
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		/// The enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var c in FindObjectsOfType<Camera>())
					if (c.enabled)
					{
						if (c.CompareTag("MainCamera")) return c;
						if (first == null) first = c;
					}
				return first;
			}
		}

		float TargetW { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float TargetH { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public Rect pixelRect
		{
			get { return new Rect(rect.x * TargetW, rect.y * TargetH, rect.width * TargetW, rect.height * TargetH); }
			set { rect = new Rect(value.x / TargetW, value.y / TargetH, value.width / TargetW, value.height / TargetH); }
		}
		public float aspect { get { var p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; } }

		/// Draws nothing; a target texture is cleared to the background colour when the camera clears colour.
		public void Render()
		{
			if (targetTexture != null && (clearFlags == CameraClearFlags.Skybox || clearFlags == CameraClearFlags.SolidColor)) targetTexture.Fill(backgroundColor);
		}

		// The view looks along the camera's +Z; half extents of the view at depth z.
		Vector2 Half(float z)
		{
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}
		Vector3 ViewportToWorld(Vector3 v)
		{
			var h = Half(v.z);
			return transform.position + transform.rotation * new Vector3((2f * v.x - 1f) * h.x, (2f * v.y - 1f) * h.y, v.z);
		}
		Vector3 WorldToViewport(Vector3 w)
		{
			var v = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			var h = Half(v.z);
			return new Vector3((v.x / h.x + 1f) * 0.5f, (v.y / h.y + 1f) * 0.5f, v.z);
		}
		/// Screen pixels (0,0 bottom-left); z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var r = pixelRect;
			return ViewportToWorld(new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var v = WorldToViewport(w);
			var r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		/// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 p)
		{
			var a = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(a, ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f)) - a);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f;
		public Color color = Color.white;
	}
}
