// Stand-in for the Unity engine's UnityEvent (stubs/): persistent listeners (the scene's saved wiring, added by the host) and run-time ones.
using System;
using System.Collections.Generic;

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
		private protected virtual void Typed(Delegate d, object[] args) { }

		// Persistent listeners first, then run-time ones; an exception in a listener goes on to the caller.
		private protected void Call(object[] args)
		{
			var all = new List<Delegate>(PersistentList);
			all.AddRange(Calls);
			foreach (Delegate d in all)
			{
				if (d is UnityAction a) { a(); continue; }
				Typed(d, args);
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Calls.Add(call); }
		public void Invoke() { Call(new object[0]); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0) { Call(new object[] { arg0 }); }
		private protected override void Typed(Delegate d, object[] args)
		{
			if (d is UnityAction<T0> a) a((T0)args[0]);
		}
	}
}
