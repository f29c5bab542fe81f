// Stand-in for the Unity engine's scene manager (stubs/): scenes registered by the host in build order, loaded at
// the start of the next frame.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly string jmeno;
		readonly int index;
		internal Scene(string name, int buildIndex) { jmeno = name; index = buildIndex; }
		public string name { get { return jmeno ?? ""; } }
		public int buildIndex { get { return jmeno == null ? -1 : index; } }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCountInBuildSettings { get { return World.sceny.Count; } }
		public static Scene GetActiveScene() { return World.aktivniScena; }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Pozadej(World.Scena(sceneName, -1), mode); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Pozadej(World.Scena(null, sceneBuildIndex), mode); }

		/// <summary>
		/// An unknown scene name or index is ignored here without a message, whereas Unity logs an
		/// error that the scene cannot be loaded.
		/// </summary>
		static void Pozadej(World.SceneDef s, LoadSceneMode mode) { if (s != null) World.PozadejNacteni(s, mode); }

		internal static void Nacteno(Scene s, LoadSceneMode mode)
		{
			if (sceneLoaded == null) return;
			foreach (UnityAction<Scene, LoadSceneMode> a in sceneLoaded.GetInvocationList())
			{
				try { a(s, mode); } catch (System.Exception e) { World.Vyjimka(e); }
			}
		}

		internal static void Vycisti() { sceneLoaded = null; }
	}
}
