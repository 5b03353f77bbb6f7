// Stand-in for UnityEngine.Events' UnityEvent and UnityAction (engine not available here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners are kept as plain delegates in a List, so Instantiate rebinds those aimed at the cloned hierarchy.
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		List<UnityAction> voidCalls = new List<UnityAction>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		/// A method with no argument, as a scene wires one to the event.
		public void AddVoidPersistentListener(UnityAction call) { voidCalls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0)
		{
			foreach (var c in calls.ToArray()) c(arg0);
			foreach (var c in voidCalls.ToArray()) c();
		}
	}
}
