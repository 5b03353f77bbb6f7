// Stand-in for UnityEngine's Object, Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public int GetInstanceID() { return GetHashCode(); }

		public static void Destroy(Object o, float t = 0f) { if (o) Engine.ScheduleDestroy(o, t); }
		public static void DestroyImmediate(Object o, bool allowDestroyingAssets = false) { if (o) Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o) { Engine.KeepOnLoad(o); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, null, null, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Engine.Clone(original, null, null, parent, worldPositionStays); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation, null, false); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Engine.Clone(original, position, rotation, parent, false); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, null, null, parent, false); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation, null, false); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, position, rotation, parent, false); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.FindAll(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var l = new List<T>();
			foreach (var o in Engine.FindAll(typeof(T))) l.Add((T)o);
			return l.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var l = new List<Object>(Engine.FindAll(type));
			var a = Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Object[])a;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool awoken, started;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string t) { return m_GameObject.tag == t; }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return m_GameObject.GetComponent(t); }
		public Component GetComponent(string t) { return m_GameObject.GetComponent(t); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		// The engine calls these on every live component; engine components (animation, particles, audio, physics) override them.
		internal protected virtual void EngineUpdate(float deltaTime) { }
		internal protected virtual void EngineFixedUpdate(float fixedDeltaTime) { }
		internal virtual bool IsEnabledForUpdate { get { return true; } }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (awoken && m_GameObject != null && m_GameObject.activeInHierarchy && !destroyed)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
		internal override bool IsEnabledForUpdate { get { return m_Enabled; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float waitUntil;
		internal bool realtime, done;
		internal MonoBehaviour owner;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Invocation { public string method; public float time; public float repeat; }
		internal List<Invocation> invokes = new List<Invocation>();
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public void Invoke(string methodName, float time) { invokes.Add(new Invocation { method = methodName, time = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Invocation { method = methodName, time = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			coroutines.Add(c);
			Engine.StepCoroutine(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
		public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => { bool hit = c.stack.Contains(routine); if (hit) c.done = true; return hit; }); }
		public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// Unity's Header, Tooltip and Range attributes keep their arguments in public fields (header,
	/// tooltip, min and max), but these constructors drop them, so reflection can only tell that
	/// the attribute is present.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// The required type is discarded, unlike Unity, which keeps it and adds the required component
	/// when the script is added, so nothing here can learn which component is required.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
