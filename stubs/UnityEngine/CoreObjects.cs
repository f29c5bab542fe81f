// Stand-in for the Unity engine's object model (stubs/): Object, components, game objects, transforms, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string jmeno;

		public virtual string name { get { return jmeno ?? ""; } set { jmeno = value; } }

		internal static bool Zije(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool za = Zije(a), zb = Zije(b);
			if (!za || !zb) return za == zb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Zije(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj, float t = 0f) { if (Zije(obj)) World.NaplanujZniceni(obj, t); }
		public static void DontDestroyOnLoad(Object obj) { World.Ponech(obj); }
		public static T Instantiate<T>(T original) where T : Object { return (T)World.Kopie(original); }
		public static T FindObjectOfType<T>() where T : Object { return World.Najdi<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return World.Najdi<T>().ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool zapnuto = true;
		public bool enabled
		{
			get { return zapnuto; }
			set { if (zapnuto == value) return; zapnuto = value; World.ZmenaEnabled(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return World.SpustKorutinu(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (!ReferenceEquals(routine, null)) routine.rutina.hotovo = true; }
		public void StopAllCoroutines() { World.ZastavKorutiny(this); }
		public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> komponenty = new List<Component>();
		internal bool aktivni = true;
		internal bool asset;
		internal bool ponechat;
		readonly RectTransform tr;

		public string tag = "Untagged";
		public Transform transform { get { return tr; } }

		public GameObject(string name)
		{
			this.name = name;
			// Every GameObject here gets a RectTransform as its transform, whereas Unity gives a
			// plain Transform and uses RectTransform only for UI objects.
			tr = new RectTransform();
			tr.go = this;
			tr.awoken = true;
			komponenty.Add(tr);
			World.Zaregistruj(this);
		}

		public bool activeSelf { get { return aktivni; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && aktivni && (ReferenceEquals(tr.rodic, null) || tr.rodic.go.activeInHierarchy); }
		}
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			if (aktivni == value) return;
			World.ZmenaAktivity(this, () => aktivni = value);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in komponenty) if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		internal Component GetComponent(Type typ)
		{
			foreach (Component c in komponenty) if (typ.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		internal T[] GetComponents<T>() { return komponenty.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var vysledek = new List<T>();
			foreach (GameObject g in World.Podstrom(this))
				if (includeInactive || g.activeInHierarchy) vysledek.AddRange(g.GetComponents<T>());
			return vysledek.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type typ) { return World.PridejKomponentu(this, typ); }

		/// <summary>
		/// The name must match exactly; Unity's GameObject.Find also accepts a slash-separated
		/// hierarchy path, which this stub does not resolve.
		/// </summary>
		public static GameObject Find(string name) { return World.AktivniObjekty().FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return World.AktivniObjekty().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return World.AktivniObjekty().Where(g => g.tag == tag).ToArray(); }
	}

	public class Transform : Component
	{
		internal Transform rodic;
		internal readonly List<Transform> deti = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return rodic; } }
		public int childCount { get { return deti.Count; } }

		/// <summary>
		/// World position is only the sum of local positions up the parent chain, so parent
		/// rotation and scale are ignored, unlike Unity; SetParent below likewise keeps only the
		/// world position.
		/// </summary>
		public Vector3 position
		{
			get { return ReferenceEquals(rodic, null) ? localPosition : rodic.position + localPosition; }
			set { localPosition = ReferenceEquals(rodic, null) ? value : value - rodic.position; }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 svet = position;
			World.ZmenaAktivity(go, () =>
			{
				if (!ReferenceEquals(rodic, null)) rodic.deti.Remove(this);
				rodic = Zije(p) ? p : null;
				if (!ReferenceEquals(rodic, null)) rodic.deti.Add(this);
			});
			if (worldPositionStays) position = svet;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}
}
