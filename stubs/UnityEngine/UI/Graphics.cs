// Stand-in for the engine's UI graphics: Canvas, CanvasScaler, Graphic, Image, RawImage, Text, TextMeshProUGUI, HorizontalLayoutGroup, EventSystem (engine not available here).
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : Behaviour { }
	public class EventSystem : UIBehaviour { }
}

namespace UnityEngine
{
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	// UI components keep their values only; nothing is drawn.
	public class CanvasScaler : EventSystems.UIBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800, 600);
	}

	public class HorizontalLayoutGroup : EventSystems.UIBehaviour
	{
		public float spacing;
	}

	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		// Art carries no pixel size here, so the image keeps the size it has.
		public void SetNativeSize() { }
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}

	public class Text : Graphic
	{
		string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
		public string text = "";
	}
}
