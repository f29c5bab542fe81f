// Stand-in for the Unity engine's player loop (stubs/): lifecycle messages, coroutines, Invoke, destroy, scenes and
// serialised values, stepped by the host with simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float sekundy;
		public WaitForSeconds(float seconds) { sekundy = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal World.Rutina rutina;
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float konec;
		public WaitForSecondsRealtime(float time) { konec = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < konec; } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> podminka;
		public WaitWhile(Func<bool> predicate) { podminka = predicate; }
		public override bool keepWaiting { get { return podminka(); } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> podminka;
		public WaitUntil(Func<bool> predicate) { podminka = predicate; }
		public override bool keepWaiting { get { return !podminka(); } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// This advances by the simulated step length passed to Krok, not by wall-clock time as in
		/// Unity, so WaitForSecondsRealtime also waits in simulated steps.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	internal static class World
	{
		internal sealed class Rutina
		{
			public MonoBehaviour vlastnik;
			public IEnumerator it;
			public object cekani;
			public int snimek;
			public float doCasu;
			public int konecSnimku;
			public bool hotovo;
		}
		sealed class Odlozene { public Object obj; public float cas; }
		sealed class Volani { public MonoBehaviour vlastnik; public string metoda; public float cas; }
		internal sealed class SceneDef { public string jmeno; public int index; public Action builder; }

		internal static readonly List<GameObject> objekty = new List<GameObject>();
		static readonly List<Rutina> rutiny = new List<Rutina>();
		static readonly List<Odlozene> niceni = new List<Odlozene>();
		static readonly List<Volani> volani = new List<Volani>();
		static readonly List<KeyValuePair<int, Action>> pozdeji = new List<KeyValuePair<int, Action>>();
		internal static readonly List<SceneDef> sceny = new List<SceneDef>();
		static readonly List<KeyValuePair<SceneDef, LoadSceneMode>> nacteni = new List<KeyValuePair<SceneDef, LoadSceneMode>>();
		internal static Scene aktivniScena;
		internal static int snimek, faze;
		static int stavba;
		static bool nactenaPrvni;

		// ---------------- objekty

		internal static void Zaregistruj(GameObject g) { objekty.Add(g); }

		internal static IEnumerable<GameObject> AktivniObjekty()
		{
			return objekty.Where(g => !g.asset && g.activeInHierarchy).ToList();
		}

		internal static IEnumerable<T> Najdi<T>()
		{
			var vysledek = new List<T>();
			foreach (GameObject g in AktivniObjekty()) vysledek.AddRange(g.GetComponents<T>());
			return vysledek;
		}

		internal static List<GameObject> Podstrom(GameObject g)
		{
			var vysledek = new List<GameObject> { g };
			foreach (Transform d in g.transform.deti) vysledek.AddRange(Podstrom(d.go));
			return vysledek;
		}

		static IEnumerable<MonoBehaviour> Skripty()
		{
			var vysledek = new List<MonoBehaviour>();
			foreach (GameObject g in objekty.ToList())
				if (!g.asset && g.activeInHierarchy)
					vysledek.AddRange(g.komponenty.OfType<MonoBehaviour>());
			return vysledek;
		}

		internal static Component PridejKomponentu(GameObject g, Type typ)
		{
			var c = (Component)Activator.CreateInstance(typ, true);
			c.go = g;
			g.komponenty.Add(c);
			Vypln(c, 0);
			foreach (Attribute a in typ.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type pozadovany in TypyAtributu(a))
					if (g.GetComponent(pozadovany) == null) PridejKomponentu(g, pozadovany);
			if (stavba == 0 && !g.asset && g.activeInHierarchy) Probud(c);
			return c;
		}

		static IEnumerable<Type> TypyAtributu(Attribute a)
		{
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (FieldInfo fi in a.GetType().GetFields(f))
				if (fi.FieldType == typeof(Type) && fi.GetValue(a) is Type t) yield return t;
			foreach (PropertyInfo pi in a.GetType().GetProperties(f))
				if (pi.PropertyType == typeof(Type) && pi.GetIndexParameters().Length == 0 && pi.GetValue(a) is Type t) yield return t;
		}

		// ---------------- zpravy

		static readonly Dictionary<string, MethodInfo> metody = new Dictionary<string, MethodInfo>();

		static MethodInfo NajdiMetodu(Type typ, string jmeno, int pocet)
		{
			string klic = typ.FullName + ":" + jmeno + ":" + pocet;
			if (metody.TryGetValue(klic, out MethodInfo m)) return m;
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = typ; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(f).FirstOrDefault(x => x.Name == jmeno && x.GetParameters().Length == pocet);
			metody[klic] = m;
			return m;
		}

		internal static void Posli(MonoBehaviour mb, string zprava, params object[] args)
		{
			MethodInfo m = NajdiMetodu(mb.GetType(), zprava, args.Length);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e) SpustKorutinu(mb, e);
			}
			catch (TargetInvocationException ex) { Vyjimka(ex.InnerException ?? ex); }
		}

		/// <summary>
		/// Only the exception type, the message and the first stack line are printed, whereas Unity
		/// logs the exception with its full stack trace.
		/// </summary>
		internal static void Vyjimka(Exception e)
		{
			string misto = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim() ?? "";
			Host.Print(e.GetType().FullName + ": " + e.Message + " " + misto);
		}

		internal static void Probud(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Vypln(c, 0);
			if (c is MonoBehaviour mb)
			{
				Posli(mb, "Awake");
				if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Posli(mb, "OnEnable");
			}
		}

		internal static void ZmenaEnabled(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
			Posli(mb, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ZmenaAktivity(GameObject g, Action zmena)
		{
			List<GameObject> strom = Podstrom(g);
			var pred = strom.Select(x => x.activeInHierarchy).ToList();
			zmena();
			for (int i = 0; i < strom.Count; i++)
			{
				GameObject x = strom[i];
				bool ted = x.activeInHierarchy;
				if (pred[i] == ted || x.asset) continue;
				foreach (Component c in x.komponenty.ToList())
				{
					if (ted)
					{
						if (stavba > 0) continue;
						if (!c.awoken) Probud(c);
						else if (c is MonoBehaviour mb && mb.enabled) Posli(mb, "OnEnable");
					}
					else if (c is MonoBehaviour mb)
					{
						if (mb.awoken && mb.enabled) Posli(mb, "OnDisable");
						ZastavKorutiny(mb);
					}
				}
			}
		}

		internal static void Ponech(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.go;
			if (ReferenceEquals(g, null)) return;
			if (!ReferenceEquals(g.transform.parent, null)) { Host.Print("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			g.ponechat = true;
		}

		// ---------------- niceni

		internal static void NaplanujZniceni(Object obj, float t)
		{
			niceni.Add(new Odlozene { obj = obj, cas = Time.time + t });
		}

		internal static void Znic(Object obj)
		{
			if (!Object.Zije(obj)) return;
			if (obj is GameObject g)
			{
				List<GameObject> strom = Podstrom(g);
				var aktivni = strom.Select(x => x.activeInHierarchy).ToList();
				for (int i = 0; i < strom.Count; i++)
					foreach (Component c in strom[i].komponenty.ToList()) ZnicKomponentu(c, aktivni[i]);
				foreach (GameObject x in strom) { x.destroyed = true; objekty.Remove(x); }
				if (!ReferenceEquals(g.transform.rodic, null)) g.transform.rodic.deti.Remove(g.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				ZnicKomponentu(c, c.go.activeInHierarchy);
				c.go.komponenty.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void ZnicKomponentu(Component c, bool aktivni)
		{
			if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
			{
				if (aktivni && mb.enabled) Posli(mb, "OnDisable");
				Posli(mb, "OnDestroy");
				ZastavKorutiny(mb);
				ZrusInvoke(mb);
			}
			c.destroyed = true;
		}

		// ---------------- korutiny a invoke

		internal static Coroutine SpustKorutinu(MonoBehaviour mb, IEnumerator it)
		{
			if (it == null) return null;
			if (!mb.go.activeInHierarchy)
			{
				Host.Print("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var r = new Rutina { vlastnik = mb, it = it };
			rutiny.Add(r);
			Posun(r);
			return new Coroutine { rutina = r };
		}

		static void Posun(Rutina r)
		{
			try
			{
				if (!r.it.MoveNext()) { r.hotovo = true; return; }
			}
			catch (Exception e) { r.hotovo = true; Vyjimka(e); return; }
			r.cekani = r.it.Current;
			r.snimek = snimek;
			if (r.cekani is WaitForSeconds w) r.doCasu = Time.time + w.sekundy;
			if (r.cekani is WaitForEndOfFrame) r.konecSnimku = faze < 5 ? snimek : snimek + 1;
		}

		static bool Pripravena(Rutina r)
		{
			if (r.hotovo || snimek <= r.snimek) return false;
			switch (r.cekani)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.time >= r.doCasu;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case Coroutine k: return ReferenceEquals(k.rutina, null) || k.rutina.hotovo;
				// A yielded plain IEnumerator falls here and simply resumes the outer routine on
				// the next frame without running the nested one, whereas Unity runs a yielded
				// IEnumerator as a nested coroutine and waits for it to finish.
				default: return true;
			}
		}

		internal static void ZastavKorutiny(MonoBehaviour mb)
		{
			foreach (Rutina r in rutiny) if (r.vlastnik == (object)mb) r.hotovo = true;
		}

		internal static void Invoke(MonoBehaviour mb, string metoda, float t)
		{
			volani.Add(new Volani { vlastnik = mb, metoda = metoda, cas = Time.time + t });
		}

		internal static void ZrusInvoke(MonoBehaviour mb) { volani.RemoveAll(v => v.vlastnik == (object)mb); }

		internal static void Pozdeji(int snimku, Action a) { pozdeji.Add(new KeyValuePair<int, Action>(snimek + Math.Max(1, snimku), a)); }

		// ---------------- snimek

		internal static void Krok(float dt)
		{
			snimek++;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			faze = 1;
			var cekajici = nacteni.ToList();
			nacteni.Clear();
			foreach (var n in cekajici) Nacti(n.Key, n.Value);

			// Only Start and Update are sent each step; FixedUpdate, LateUpdate, OnGUI and
			// rendering callbacks, which Unity calls every frame, are never sent by this stub.
			faze = 2;
			foreach (MonoBehaviour mb in Skripty())
				if (mb.awoken && !mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
				{
					mb.started = true;
					Posli(mb, "Start");
				}

			faze = 3;
			foreach (MonoBehaviour mb in Skripty())
				if (mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Posli(mb, "Update");

			faze = 4;
			foreach (Rutina r in rutiny.ToList())
				if (Pripravena(r)) Posun(r);
			foreach (Volani v in volani.Where(v => Time.time >= v.cas).ToList())
			{
				volani.Remove(v);
				if (!v.vlastnik.destroyed) Posli(v.vlastnik, v.metoda);
			}
			foreach (var p in pozdeji.Where(p => p.Key <= snimek).ToList())
			{
				pozdeji.Remove(p);
				try { p.Value(); } catch (Exception e) { Vyjimka(e); }
			}

			faze = 5;
			foreach (Rutina r in rutiny.ToList())
				if (!r.hotovo && r.cekani is WaitForEndOfFrame && r.konecSnimku <= snimek) Posun(r);
			foreach (Odlozene o in niceni.Where(o => Time.time >= o.cas).ToList())
			{
				niceni.Remove(o);
				Znic(o.obj);
			}
			rutiny.RemoveAll(r => r.hotovo || r.vlastnik.destroyed);
			Host.EndFrameInput();
			faze = 0;
		}

		// ---------------- sceny

		internal static void PozadejNacteni(SceneDef s, LoadSceneMode mode)
		{
			nacteni.Add(new KeyValuePair<SceneDef, LoadSceneMode>(s, mode));
		}

		internal static SceneDef Scena(string jmeno, int index)
		{
			SceneDef s = jmeno != null ? sceny.FirstOrDefault(x => x.jmeno == jmeno) : (index >= 0 && index < sceny.Count ? sceny[index] : null);
			if (s == null)
				Host.Print("Scene '" + (jmeno ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
			return s;
		}

		internal static void Nacti(SceneDef s, LoadSceneMode mode)
		{
			bool prvni = !nactenaPrvni;
			nactenaPrvni = true;
			var scena = new Scene(s.jmeno, s.index);
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject g in objekty.Where(g => !g.asset && !g.ponechat && ReferenceEquals(g.transform.parent, null)).ToList())
					Znic(g);
				aktivniScena = scena;
			}
			int zacatek = objekty.Count;
			Scene predchozi = aktivniScena;
			aktivniScena = scena;
			stavba++;
			try { s.builder(); }
			catch (Exception e) { Vyjimka(e); }
			finally { stavba--; }
			if (mode == LoadSceneMode.Additive) aktivniScena = predchozi;
			foreach (GameObject g in objekty.Skip(zacatek).ToList())
				if (!g.asset && g.activeInHierarchy)
					foreach (Component c in g.komponenty.ToList()) Probud(c);
			SceneManager.Nacteno(scena, mode);
			if (mode == LoadSceneMode.Single && !prvni)
				foreach (MonoBehaviour mb in Skripty())
					if (mb.awoken && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Posli(mb, "OnLevelWasLoaded");
		}

		internal static void Vycisti()
		{
			foreach (GameObject g in objekty) g.destroyed = true;
			objekty.Clear(); rutiny.Clear(); niceni.Clear(); volani.Clear(); pozdeji.Clear(); sceny.Clear(); nacteni.Clear();
			aktivniScena = default(Scene);
			snimek = 0; faze = 0; stavba = 0; nactenaPrvni = false;
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.deltaTime = 0; Time.timeScale = 1;
		}

		// ---------------- serializovane hodnoty

		internal static bool Serializovatelny(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
			if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
			// Jagged arrays and lists of lists pass here, because only the element type is
			// checked; Unity's serializer does not store such nested collections.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializovatelny(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializovatelny(t.GetGenericArguments()[0]);
			// Any struct counts as serializable here, whereas Unity serializes a custom struct
			// only when it is marked Serializable.
			if (t.IsValueType) return true;
			return TridaSerializovatelna(t);
		}

		static bool TridaSerializovatelna(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static IEnumerable<FieldInfo> SerializovanaPole(Type typ, bool vsechnaPoleStandIn)
		{
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = typ; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(World).Assembly;
				foreach (FieldInfo fi in t.GetFields(f))
				{
					if (fi.IsLiteral || fi.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (standIn ? vsechnaPoleStandIn : (!fi.IsInitOnly && (fi.IsPublic || fi.IsDefined(typeof(SerializeField), false)) && Serializovatelny(fi.FieldType)))
						yield return fi;
				}
			}
		}

		internal static void Vypln(object cil, int hloubka)
		{
			// Nested serializable classes are filled down to depth 7 and no deeper, while Unity's
			// serializer allows a depth of 10.
			if (hloubka > 7 || cil == null) return;
			foreach (FieldInfo fi in SerializovanaPole(cil.GetType(), false))
			{
				Type t = fi.FieldType;
				object v = fi.GetValue(cil);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
					else if (typeof(UnityEventBase).IsAssignableFrom(t) || TridaSerializovatelna(t)) v = Activator.CreateInstance(t, true);
					else continue;
					fi.SetValue(cil, v);
				}
				VyplnObsah(v, hloubka);
			}
		}

		static void VyplnObsah(object v, int hloubka)
		{
			if (v is IList seznam && !(v is string))
			{
				Type prvek = v.GetType().IsArray ? v.GetType().GetElementType() : v.GetType().GetGenericArguments().FirstOrDefault();
				if (prvek == null || !TridaSerializovatelna(prvek)) return;
				for (int i = 0; i < seznam.Count; i++)
				{
					if (seznam[i] == null) seznam[i] = Activator.CreateInstance(prvek, true);
					Vypln(seznam[i], hloubka + 1);
				}
			}
			else if (v != null && TridaSerializovatelna(v.GetType())) Vypln(v, hloubka + 1);
		}

		// ---------------- Instantiate

		internal static Object Kopie(Object original)
		{
			if (!Object.Zije(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject zdroj = original as GameObject ?? (original as Component)?.go;
			if (ReferenceEquals(zdroj, null))
			{
				var k = (Object)Activator.CreateInstance(original.GetType(), true);
				// Field values are assigned as they stand, so arrays and lists are shared with the
				// original, whereas Unity builds the clone through serialization and gives it its
				// own arrays and lists.
				foreach (FieldInfo fi in SerializovanaPole(original.GetType(), true)) fi.SetValue(k, fi.GetValue(original));
				k.name = original.name + "(Clone)";
				return k;
			}
			var mapa = new Dictionary<Object, Object>();
			var dvojice = new List<KeyValuePair<Component, Component>>();
			stavba++;
			GameObject koren;
			try
			{
				koren = KopieObjektu(zdroj, null, mapa, dvojice);
				koren.name = zdroj.name + "(Clone)";
				foreach (var d in dvojice)
				{
					if (d.Key is Behaviour b) ((Behaviour)d.Value).enabled = b.enabled;
					if (d.Key is Transform tz)
					{
						var tk = (Transform)d.Value;
						tk.localPosition = tz.localPosition; tk.localScale = tz.localScale;
						if (tz is RectTransform rz) ((RectTransform)tk).sizeDelta = rz.sizeDelta;
						continue;
					}
					foreach (FieldInfo fi in SerializovanaPole(d.Key.GetType(), true))
						fi.SetValue(d.Value, KopieHodnoty(fi.GetValue(d.Key), mapa));
					Vypln(d.Value, 0);
				}
			}
			finally { stavba--; }
			if (stavba == 0 && koren.activeInHierarchy)
				foreach (GameObject g in Podstrom(koren))
					if (g.activeInHierarchy) foreach (Component c in g.komponenty.ToList()) Probud(c);
			return mapa[original];
		}

		static GameObject KopieObjektu(GameObject z, Transform rodic, Dictionary<Object, Object> mapa, List<KeyValuePair<Component, Component>> dvojice)
		{
			var k = new GameObject(z.name) { tag = z.tag };
			k.aktivni = z.aktivni;
			if (!ReferenceEquals(rodic, null)) { k.transform.rodic = rodic; rodic.deti.Add(k.transform); }
			mapa[z] = k;
			mapa[z.transform] = k.transform;
			dvojice.Add(new KeyValuePair<Component, Component>(z.transform, k.transform));
			foreach (Component c in z.komponenty)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = k;
				k.komponenty.Add(n);
				mapa[c] = n;
				dvojice.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform d in z.transform.deti) KopieObjektu(d.go, k.transform, mapa, dvojice);
			return k;
		}

		static object KopieHodnoty(object v, Dictionary<Object, Object> mapa)
		{
			switch (v)
			{
				case null: return null;
				case string _: return v;
				case Object o: return mapa.TryGetValue(o, out Object n) ? n : o;
				case UnityEventBase e:
					var ke = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
					ke.SetPersistent(e.Persistent.Select(d => d.Target is Object t && mapa.TryGetValue(t, out Object nt)
						? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d).ToList());
					return ke;
				case Array a:
					Array ka = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) ka.SetValue(KopieHodnoty(a.GetValue(i), mapa), i);
					return ka;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var kl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) kl.Add(KopieHodnoty(x, mapa));
					return kl;
			}
			Type t = v.GetType();
			if (t.IsValueType || !TridaSerializovatelna(t)) return v;
			object k = Activator.CreateInstance(t, true);
			foreach (FieldInfo fi in SerializovanaPole(t, true)) fi.SetValue(k, KopieHodnoty(fi.GetValue(v), mapa));
			return k;
		}
	}
}
