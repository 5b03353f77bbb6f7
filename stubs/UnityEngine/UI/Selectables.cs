// Stand-in for the engine's UI controls: Selectable, Button, Toggle, ToggleGroup, Slider, ScrollRect (engine not available here).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;
		ToggleGroup m_Group;

		public ToggleGroup group
		{
			get { return m_Group; }
			set { m_Group = value; if (m_Group != null && m_IsOn && isActiveAndEnabled) m_Group.NotifyToggleOn(this); }
		}
		// As in the engine: turning one on turns its group's others off; the last one on stays on unless the group allows switching off.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
				onValueChanged.Invoke(m_IsOn);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;
		// The group's members are the active, enabled toggles that name it (as toggles register themselves when enabled).
		IEnumerable<Toggle> Members { get { return FindObjectsOfType<Toggle>().Where(t => t.group == this && t.isActiveAndEnabled); } }
		internal void NotifyToggleOn(Toggle on) { foreach (var t in Members.ToArray()) if (t != on) t.isOn = false; }
		public bool AnyTogglesOn() { return Members.Any(t => t.isOn); }
		public IEnumerable<Toggle> ActiveToggles() { return Members.Where(t => t.isOn); }
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float m_MinValue, m_MaxValue = 1, m_Value;

		public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }
		public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }
		public float value { get { return m_Value; } set { Set(value); } }
		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value == v) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true, vertical = true;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }
		public Vector2 normalizedPosition { get { return new Vector2(GetNormalized(0), GetNormalized(1)); } }
		Vector2 prevPosition;

		// As the engine does, a moved content (dragged or set by code) is told once a frame.
		protected internal override void EngineUpdate(float deltaTime)
		{
			if (content == null || content.anchoredPosition == prevPosition) return;
			prevPosition = content.anchoredPosition;
			onValueChanged.Invoke(normalizedPosition);
		}

		/// A finger dragged DELTA pixels over the view: the content follows along the scrolling axes, within its ends.
		public void Drag(Vector2 delta)
		{
			if (!isActiveAndEnabled || content == null) return;
			for (int axis = 0; axis < 2; axis++)
			{
				if (!(axis == 0 ? horizontal : vertical) || delta[axis] == 0) continue;
				float cMin, cMax, vMin, vMax;
				Bounds(axis, out cMin, out cMax, out vMin, out vMax);
				float hidden = (cMax - cMin) - (vMax - vMin);
				if (hidden > 0) SetNormalized(Mathf.Clamp01(GetNormalized(axis) - delta[axis] / hidden), axis);
			}
		}

		RectTransform View { get { return viewport != null ? viewport : transform as RectTransform; } }
		// The content's and the view's extent along an axis, in the view's space.
		void Bounds(int axis, out float cMin, out float cMax, out float vMin, out float vMax)
		{
			var view = View;
			Rect vr = view.rect, cr = content.rect;
			Vector3 a = view.InverseTransformPoint(content.TransformPoint(new Vector3(cr.xMin, cr.yMin, 0)));
			Vector3 b = view.InverseTransformPoint(content.TransformPoint(new Vector3(cr.xMax, cr.yMax, 0)));
			cMin = Mathf.Min(a[axis], b[axis]); cMax = Mathf.Max(a[axis], b[axis]);
			vMin = axis == 0 ? vr.xMin : vr.yMin; vMax = axis == 0 ? vr.xMax : vr.yMax;
		}
		float GetNormalized(int axis)
		{
			if (content == null) return 0;
			float cMin, cMax, vMin, vMax;
			Bounds(axis, out cMin, out cMax, out vMin, out vMax);
			float hidden = (cMax - cMin) - (vMax - vMin);
			if (hidden <= 0) return vMin > cMin ? 1 : 0;
			return (vMin - cMin) / hidden;
		}
		void SetNormalized(float value, int axis)
		{
			if (content == null) return;
			float cMin, cMax, vMin, vMax;
			Bounds(axis, out cMin, out cMax, out vMin, out vMax);
			float hidden = (cMax - cMin) - (vMax - vMin);
			float delta = (vMin - value * hidden) - cMin;
			if (Mathf.Abs(delta) < 0.01f) return;
			Vector2 p = content.anchoredPosition;
			if (axis == 0) p.x += delta; else p.y += delta;
			content.anchoredPosition = p;
		}
	}
}
