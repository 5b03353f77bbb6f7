// Stand-in for UnityEngine's Material, Shader, Texture, Texture2D, RenderTexture, TextureFormat and Sprite (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// Keeps its shader properties (colours, floats) as set.
	public class Material : Object
	{
		internal Renderer owner;
		public Shader shader;
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.clear; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	/// A real pixel array: rows from the bottom, index y * width + x; reads wrap (repeat) as Unity's default wrap mode.
	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			w = width; h = height; this.format = format;
			pixels = new Color[width * height];
		}
		static int Wrap(int i, int n) { return ((i % n) + n) % n; }
		public Color GetPixel(int x, int y) { return pixels[Wrap(y, h) * w + Wrap(x, w)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && x < w && y >= 0 && y < h) pixels[y * w + x] = color; }
		public Color[] GetPixels(int miplevel = 0) { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors, int miplevel = 0)
		{
			if (colors == null || colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, pixels, pixels.Length);
		}
		/// u, v in 0..1 over the texture, sampled between pixel centres.
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * w - 0.5f, y = v * h - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			return Color.Lerp(Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx), Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx), fy);
		}
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		/// As Unity: the new size's pixels are undefined (here cleared).
		public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[width * height]; return true; }
		/// Copies the rect of the active render texture (nothing drawn on the screen: clear when none is active).
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			var rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, rt != null ? rt.Pixel((int)source.x + x, (int)source.y + y) : Color.clear);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth, anisoLevel = 1, antiAliasing = 1;
		Color[] pixels;
		public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; pixels = new Color[width * height]; }
		internal Color Pixel(int x, int y) { return x >= 0 && x < w && y >= 0 && y < h ? pixels[y * w + x] : Color.clear; }
		internal void Fill(Color c) { for (int i = 0; i < pixels.Length; i++) pixels[i] = c; }
	}

	public class Sprite : Object { }
}
