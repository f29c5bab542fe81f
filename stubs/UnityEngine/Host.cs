// Stand-in host (stubs/): the part of the engine's player that loads scenes and steps frames, used by the example
// and the tests to play the game on this machine. src/ never calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class Host
	{
		public static bool Echo = true;
		public static readonly List<string> Log = new List<string>();
		static int precteno;

		internal static event Action Resetting;

		public static bool HasQuit { get; private set; }

		public static void RegisterScene(string name, Action builder)
		{
			World.sceny.Add(new World.SceneDef { jmeno = name, index = World.sceny.Count, builder = builder });
		}

		public static void LoadFirstScene(string name)
		{
			World.SceneDef s = World.Scena(name, -1);
			if (s != null) World.Nacti(s, LoadSceneMode.Single);
		}

		public static void Step(float dt = 0.02f) { World.Krok(dt); }

		public static void Wait(float seconds, float dt = 0.02f)
		{
			for (int i = 0, n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4)); i < n; i++) World.Krok(dt);
		}

		public static void Print(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static List<string> TakeLog()
		{
			var nove = Log.Skip(precteno).ToList();
			precteno = Log.Count;
			return nove;
		}

		public static bool Press(UI.Button button)
		{
			if (!button || !button.gameObject.activeInHierarchy || !button.interactable) return false;
			try { button.onClick.Invoke(); }
			catch (Exception e) { World.Vyjimka(e); }
			return true;
		}

		public static void AddPersistentListener(UnityEventBase ev, Delegate action) { ev.AddPersistent(action); }

		public static void MakePrefab(GameObject go)
		{
			foreach (GameObject g in World.Podstrom(go)) g.asset = true;
		}

		internal static void SendToAll(string message, params object[] args)
		{
			foreach (GameObject g in World.objekty.ToList())
				if (!g.asset && g.activeInHierarchy)
					foreach (MonoBehaviour mb in g.komponenty.OfType<MonoBehaviour>().ToList())
						if (mb.awoken && mb.enabled && !mb.destroyed) World.Posli(mb, message, args);
		}

		static void SpustInicializator(Type t)
		{
			// The runtime runs a static constructor once; a new start runs it again, so it is called directly.
			var m = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = m.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			m.Invoke(null, null);
		}

		internal static void AfterFrames(int frames, Action a) { World.Pozdeji(frames, a); }
		internal static void QuitRequested() { HasQuit = true; }

		/// <summary>A clean world, as a new start of the app: objects, scenes, time, the game's static state, device values;
		/// prefs cleared, or with keepPrefs read again from their file.</summary>
		public static void Reset(bool keepPrefs = false)
		{
			World.Vycisti();
			SceneManager.Vycisti();
			HasQuit = false;
			Log.Clear();
			precteno = 0;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp"))
				foreach (Type t in a.GetTypes().Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute), false) && !t.IsGenericTypeDefinition))
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					if (t.TypeInitializer != null) SpustInicializator(t);
				}
			ResetDevice(keepPrefs);
			Resetting?.Invoke();
		}
	}
}
