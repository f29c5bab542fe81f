// Stand-in for the Unity engine's UnityEvent (stubs/): persistent listeners (the scene's saved wiring, added by the host) and run-time ones.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] List<Delegate> persistent;
		[NonSerialized] List<Delegate> calls;

		List<Delegate> PersistentList => persistent ??= new List<Delegate>();
		private protected List<Delegate> Calls => calls ??= new List<Delegate>();

		public int GetPersistentEventCount() => PersistentList.Count;
		internal void AddPersistent(Delegate action) { PersistentList.Add(action); }
		internal IEnumerable<Delegate> Persistent => PersistentList;
		internal void SetPersistent(List<Delegate> list) { persistent = new List<Delegate>(list); }
		public void RemoveAllListeners() { Calls.Clear(); }
		private protected virtual bool Typed(Delegate d, object[] args) => false;

		// Persistent listeners first, then run-time ones; an exception in a listener goes on to the caller.
		private protected void Call(object[] args)
		{
			var all = new List<Delegate>(PersistentList);
			all.AddRange(Calls);
			foreach (Delegate d in all)
			{
				if (d is UnityAction a) { a(); continue; }
				if (d is Action b) { b(); continue; }
				if (Typed(d, args)) continue;
				try { d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : args); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Calls.Add(call); }
		public void RemoveListener(UnityAction call) { Calls.Remove(call); }
		public void Invoke() { Call(new object[0]); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }
		public void Invoke(T0 arg0) { Call(new object[] { arg0 }); }
		private protected override bool Typed(Delegate d, object[] args)
		{
			if (d is UnityAction<T0> a) a((T0)args[0]);
			else if (d is Action<T0> b) b((T0)args[0]);
			else return false;
			return true;
		}
	}
}
