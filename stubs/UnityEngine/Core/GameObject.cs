// Stand-in for UnityEngine's GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool inScene;
		internal int order;
		/// <summary>
		/// Unlike Unity, which throws when a tag is not defined in the tag manager, any string can
		/// be set here, and finding a tag nobody uses gives an empty array or null instead of an
		/// error.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
			m_Transform = rect ? new RectTransform() : new Transform();
			Attach(m_Transform);
			Engine.Register(this);
			if (components != null)
				foreach (var t in components)
					if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.parent)
					if (!t.gameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (before != activeInHierarchy) Engine.ActivationChanged(this, !before);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		static bool Fits(Component c, Type t) { return !c.destroyed && t.IsInstanceOfType(c); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (var c in components) if (Fits(c, t)) return c;
			return null;
		}
		public Component GetComponent(string typeName)
		{
			foreach (var c in components) if (!c.destroyed && c.GetType().Name == typeName) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in components) if (Fits(c, typeof(T))) l.Add((T)(object)c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(m_Transform, typeof(T), includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(Transform t, Type type, bool includeInactive, List<T> l)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (var c in t.gameObject.components) if (Fits(c, type)) l.Add((T)(object)c);
			foreach (var ch in t.children) Collect(ch, type, includeInactive, l);
		}
		public T GetComponentInParent<T>()
		{
			// Unity's GetComponentInParent skips game objects that are inactive in the hierarchy,
			// but this walk checks the object itself and every ancestor whatever their active
			// state.
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (var go in Engine.SceneObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				var t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			var all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var go in Engine.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}
}
