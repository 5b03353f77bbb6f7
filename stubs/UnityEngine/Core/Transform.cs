// Stand-in for UnityEngine's Transform and RectTransform (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		Vector3? eulerHint;

		public virtual Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; eulerHint = null; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles
		{
			get { return eulerHint ?? m_LocalRotation.eulerAngles; }
			set
			{
				m_LocalRotation = Quaternion.Euler(value);
				eulerHint = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f));
			}
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
		/// <summary>
		/// A transform without a parent gives 0 in this stub, unlike Unity, where a root object's
		/// sibling index is its place among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return m_Parent != null ? m_Parent.children.IndexOf(this) : 0; }
		public void SetSiblingIndex(int index)
		{
			// A transform without a parent is left where it is in this stub, unlike Unity, which
			// moves it among the scene's root objects.
			if (m_Parent == null) return;
			m_Parent.children.Remove(this);
			m_Parent.children.Insert(Mathf.Clamp(index, 0, m_Parent.children.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.ParentChanged(this, wasActive);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var m = Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale);
				return m_Parent != null ? m_Parent.localToWorldMatrix * m : m;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.localToWorldMatrix.MultiplyPoint3x4(localPosition) : localPosition; }
			set { localPosition = m_Parent != null ? m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value) : value; }
		}
		public Quaternion rotation
		{
			get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
			set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles
		{
			get { return m_Parent == null ? localEulerAngles : rotation.eulerAngles; }
			set { if (m_Parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale
		{
			get
			{
				// This stub multiplies the local scales along the parent chain component by
				// component and ignores every rotation, unlike Unity, which reads the lossy scale
				// from the world matrix, so the two differ under rotated parents with non-uniform
				// scale.
				Vector3 s = m_LocalScale;
				for (var p = m_Parent; p != null; p = p.m_Parent) s = Vector3.Scale(s, p.m_LocalScale);
				return s;
			}
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }
		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
		public Vector3 TransformVector(Vector3 v) { return localToWorldMatrix.MultiplyVector(v); }

		public void Translate(Vector3 t, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? t : TransformDirection(t);
		}
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 t, Transform relativeTo) { position += relativeTo != null ? relativeTo.TransformDirection(t) : t; }
		public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
		{
			var q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		internal virtual void CopyFrom(Transform o)
		{
			m_LocalPosition = o.m_LocalPosition; m_LocalRotation = o.m_LocalRotation; m_LocalScale = o.m_LocalScale; eulerHint = o.eulerHint;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100, 100);

		Rect ParentRect { get { var p = parent as RectTransform; return p != null ? p.rect : new Rect(0, 0, 0, 0); } }
		public Rect rect
		{
			get
			{
				Rect pr = ParentRect;
				float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * pr.width, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * pr.height;
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}
		// The point of the parent's rect the anchors refer to, with the pivot deciding between the anchors.
		Vector2 AnchorReference
		{
			get
			{
				Rect pr = ParentRect;
				return new Vector2(pr.x + pr.width * Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), pr.y + pr.height * Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
			}
		}
		public override Vector3 localPosition
		{
			get { Vector2 r = AnchorReference; return new Vector3(r.x + anchoredPosition.x, r.y + anchoredPosition.y, m_LocalPosition.z); }
			set { Vector2 r = AnchorReference; anchoredPosition = new Vector2(value.x - r.x, value.y - r.y); m_LocalPosition = new Vector3(0, 0, value.z); }
		}
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(anchoredPosition.x, anchoredPosition.y, m_LocalPosition.z); }
			set { anchoredPosition = value; m_LocalPosition.z = value.z; }
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Mul(sizeDelta, pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Mul(offset, Vector2.one - pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Mul(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Mul(offset, pivot);
			}
		}
		static Vector2 Mul(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
		public enum Axis { Horizontal, Vertical }
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Rect pr = ParentRect;
			if (axis == Axis.Horizontal) sizeDelta.x = size - (anchorMax.x - anchorMin.x) * pr.width;
			else sizeDelta.y = size - (anchorMax.y - anchorMin.y) * pr.height;
		}
		internal override void CopyFrom(Transform o)
		{
			base.CopyFrom(o);
			var r = (RectTransform)o;
			anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; anchoredPosition = r.anchoredPosition; sizeDelta = r.sizeDelta;
		}
	}
}
