using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from a clean stand-in world (the engine is one static world, so tests run one at a time).</summary>
public abstract class Zaklad : IDisposable
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "standin-tests-" + Environment.ProcessId + ".prefs");

	protected Zaklad()
	{
		Host.Echo = false;
		Host.PrefsPath = prefs;
		Host.Reset();
		Host.ServerFolder = null;
	}

	public void Dispose() { Host.Reset(); }

	/// <summary>Registers and loads a scene made by the builder, as the engine loads a saved scene.</summary>
	protected static void Scena(Action builder, string jmeno = "Test")
	{
		Host.RegisterScene(jmeno, builder);
		Host.LoadFirstScene(jmeno);
	}

	protected static T Objekt<T>(string jmeno = null, GameObject rodic = null) where T : Component
	{
		var g = new GameObject(jmeno ?? typeof(T).Name);
		if (rodic != null) g.transform.SetParent(rodic.transform);
		return g.AddComponent<T>();
	}

	protected static bool Vypsano(string cast) { return Host.Log.Exists(r => r.Contains(cast)); }
}
