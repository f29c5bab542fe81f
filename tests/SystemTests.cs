/*
 * The code tests startup of the SYSTEM object: the graphics level KvalitaSystem picks from CPU
 * frequency, core count and RAM, the Shield and TV limits, the safe-quality fallback, the saved
 * resolution, and scene loading by NactiScenuInit and NactiScenu. Spust builds Init with SYSTEM
 * and a SystemManager, runs the test's callback on it and gives it 0.1 s to reach the next scene.
 * Results are read from PlayerPrefs grafika, the active scene name, the Host log and
 * Spolecne.Dialog. Passing restart resets the world but keeps prefs, which models a later launch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static KvalitaSystem;
using static KvalitaSystem.PozadavkyCpu;
using static KvalitaSystem.PozadavkyJadra;
using static KvalitaSystem.PozadavkyRam;

public static class Spolecne
{
	public static DialogManager Dialogy()
	{
		// The window prefab holds a DialogOkno and a Text child, so Dialog below can read the
		// message of a shown window.
		var d = new GameObject("DialogManager").AddComponent<DialogManager>();
		d.canvas = new GameObject("Canvas").transform;
		d.canvas.SetParent(d.transform);
		var o = new GameObject("Okno");
		o.AddComponent<DialogOkno>();
		new GameObject("Text").AddComponent<Text>().transform.SetParent(o.transform);
		Host.MakePrefab(o);
		d.dialogOkno = o.transform;
		return d;
	}

	/// <summary>
	/// Returns null when no DialogOkno exists, meaning no dialog was shown.
	/// </summary>
	public static string Dialog() { var o = UnityEngine.Object.FindObjectOfType<DialogOkno>(); return o ? o.GetComponentInChildren<Text>().text : null; }
	public static string Aktivni => SceneManager.GetActiveScene().name;
	public static bool[] Stav(params GameObject[] g) => g.Select(o => o.activeSelf).ToArray();
}

public class SystemTests : Zaklad
{
	static GameObject sys;
	/// <summary>
	/// Valid from inside the Init builder on, since sys is assigned before nastav runs.
	/// </summary>
	static KvalitaSystem KS => sys.GetComponent<KvalitaSystem>();

	/// <summary>
	/// nedetekuj marks a row detection does not pick. With it on the last row the result stops at
	/// 1, while on a middle row the last row's 2 is still reached.
	/// </summary>
	static DefaultniGrafika T(PozadavkyCpu c, PozadavkyJadra j, PozadavkyRam r, int g, bool n = false) =>
		new DefaultniGrafika { pozadavkyCPU = c, pozadavkyCPUJadra = j, pozadavkyRAM = r, mobilniGrafika = g, nedetekuj = n };
	static DefaultniGrafika[] Ctyri() => new[] { T(MHZ_1000, _1, MB_900, 0), T(MHZ_1400, _2, MB_1400, 1), T(MHZ_2000, _4, MB_2000, 2), T(MHZ_2400, _8, MB_2400, 3) };
	static void Hw(int cpu, int jadra, int ram) { SystemInfo.processorFrequency = cpu; SystemInfo.processorCount = jadra; SystemInfo.systemMemorySize = ram; }

	// The Init scene: the root SYSTEM; Menu, Tutorial and Benchmark registered for NactiScenuInit
	static void Spust(Action<GameObject> nastav = null, bool restart = false)
	{
		if (restart) Host.Reset(true);
		Host.RegisterScene("Init", () => { sys = new GameObject("SYSTEM"); sys.AddComponent<SystemManager>(); nastav?.Invoke(sys); });
		foreach (string s in new[] { "Menu", "Tutorial", "Benchmark" }) Host.RegisterScene(s, () => { });
		Host.LoadFirstScene("Init");
		Host.Wait(0.1f);
	}

	/// <summary>
	/// Runs a fresh first launch with the given hardware and table and returns the saved level.
	/// </summary>
	static int Stupen(int cpu, int jadra, int ram, DefaultniGrafika[] stupne)
	{
		Host.Reset();
		Spust(s => { Hw(cpu, jadra, ram); s.GetComponent<KvalitaSystem>().defaultniGrafika = stupne; });
		return PlayerPrefs.GetInt("grafika");
	}

	[Fact]
	public void SystemStart_StupenZHardwaruAMenu()
	{
		// 2400/8/4000 meets both rows, so the level is the last row's mobilniGrafika, 3, not its
		// index 1. SYSTEM still exists after Menu loads.
		Spust(s => { Hw(2400, 8, 4000); KS.defaultniGrafika = new[] { T(MHZ_1000, _1, MB_900, 0), T(MHZ_1400, _2, MB_1400, 3) }; });
		Assert.Equal(3, PlayerPrefs.GetInt("grafika"));
		Assert.Equal("Menu", Spolecne.Aktivni);
		Assert.True(sys);
		Assert.False(PlatformyManager.MamShield || PlatformyManager.MamTV);
	}

	[Fact]
	public void PrvniSpusteni_StupenDoPrvnihoNevyhovujiciho()
	{
		// Rows are tried in order, and the level is that of the last row met before the first
		// failing one. For example, 1900 MHz fails the 2000 MHz row and gives 1. A frequency of 0
		// is not checked, giving 3. In the custom table, 2000/4/4000 fails the 8-core row, so the
		// later row 2 is never reached and the result is 0.
		Assert.Equal(3, Stupen(2400, 8, 2400, Ctyri()));
		Assert.Equal(1, Stupen(1900, 8, 8000, Ctyri()));
		Assert.Equal(1, Stupen(2400, 2, 8000, Ctyri()));
		Assert.Equal(1, Stupen(2400, 8, 1500, Ctyri()));
		Assert.Equal(3, Stupen(0, 8, 8000, Ctyri()));
		Assert.Equal(0, Stupen(2000, 4, 4000, new[] { T(MHZ_1000, _1, MB_900, 0), T(MHZ_1000, _8, MB_900, 1), T(MHZ_1000, _1, MB_900, 2) }));
		Assert.Equal(2, Stupen(2000, 4, 4000, new[] { T(MHZ_1000, _1, MB_900, 0), T(MHZ_1000, _1, MB_900, 1, true), T(MHZ_1000, _1, MB_900, 2) }));
		Assert.Equal(1, Stupen(2000, 4, 4000, new[] { T(MHZ_1000, _1, MB_900, 0), T(MHZ_1000, _1, MB_900, 1), T(MHZ_1000, _1, MB_900, 2, true) }));
	}

	/// <summary>
	/// Five rows with rising CPU needs, where the device class comes from the model string or the
	/// TV flag. That class's min and max clamp the detected level, and even with the benchmark on,
	/// startup ends in Menu. Example: Shield at 2400 MHz detects 4, and max 3 lowers it to 3.
	/// </summary>
	static int Omez(bool shield, int cpu, int min, int max)
	{
		Host.Reset();
		Spust(s =>
		{
			Hw(cpu, 8, 8000);
			var k = s.GetComponent<KvalitaSystem>();
			k.defaultniGrafika = new[] { T(MHZ_1000, _1, MB_900, 0), T(MHZ_1000, _1, MB_900, 1), T(MHZ_1400, _1, MB_900, 2), T(MHZ_2000, _1, MB_900, 3), T(MHZ_2400, _1, MB_900, 4) };
			k.benchmark.aktivni = true;
			if (shield) { SystemInfo.deviceModel = "NVIDIA SHIELD Android TV"; k.minimum.shield = min; k.maximum.shield = max; }
			else { AndroidDeviceStandIn.Television = true; k.minimum.androidTV = min; k.maximum.androidTV = max; }
		});
		Assert.True(shield ? PlatformyManager.MamShield : PlatformyManager.MamTV);
		Assert.Equal("Menu", Spolecne.Aktivni);
		return PlayerPrefs.GetInt("grafika");
	}

	[Fact]
	public void PrvniSpusteni_ShieldATvOmezeniStupne()
	{
		Assert.Equal(2, Omez(true, 500, 2, 2));
		Assert.Equal(3, Omez(true, 2400, 1, 3));
		Assert.Equal(2, Omez(true, 500, 2, 4));
		Assert.Equal(4, Omez(true, 2400, 1, 4));
		// A minimum of 5 is above the table's top level, and the result is 4, the top row's level.
		Assert.Equal(4, Omez(true, 500, 5, 5));
		Assert.Equal(1, Omez(false, 2400, 1, 1));
		Assert.Equal(2, Omez(false, 1400, 1, 3));
	}

	[Fact]
	public void DalsiSpusteni_PonechaUlozenyStupen()
	{
		// The later launch keeps the saved 3, though 1000/1/900 would detect only 0.
		Spust(s => { Hw(2400, 8, 8000); KS.defaultniGrafika = Ctyri(); });
		Spust(s => { Hw(1000, 1, 900); KS.defaultniGrafika = Ctyri(); }, true);
		Assert.Equal(3, PlayerPrefs.GetInt("grafika"));
	}

	[Fact]
	public void NactiScenuInit_BenchmarkPakJednouPakNormalni()
	{
		// With the benchmark on, the first launch goes to Benchmark, the second to the
		// nactenaJednou scene Tutorial and the third to Menu, each step remembered in the kept
		// prefs.
		Action<GameObject> n = s => { KS.benchmark.aktivni = true; s.GetComponent<NactiScenuInit>().scena.nactenaJednou = "Tutorial"; };
		Spust(n);
		Assert.Equal("Benchmark", Spolecne.Aktivni);
		Spust(n, true);
		Assert.Equal("Tutorial", Spolecne.Aktivni);
		Spust(n, true);
		Assert.Equal("Menu", Spolecne.Aktivni);
	}

	static NactiScenu Nacitac(Action<NactiScenu> nastav)
	{
		NactiScenu n = null;
		// Each scene creates an object named after it plus Obj, so a load can be checked with
		// GameObject.Find.
		foreach (string s in new[] { "Menu", "Level", "HUD", "Tutorial" }) { string j = s; Host.RegisterScene(j, () => new GameObject(j + "Obj")); }
		Scena(() => { n = Objekt<NactiScenu>("Loader"); n.scenaNactena = new List<string> { "Level" }; nastav(n); }, "Start");
		return n;
	}

	/// <summary>
	/// Counts log lines containing s, which shows how many loads were actually started.
	/// </summary>
	static int Pocet(string s) => Host.Log.Count(r => r.Contains(s));

	[Fact]
	public void NactiScenu_NaStartu()
	{
		Nacitac(n => n.autoProvadeni = NactiScenu.AutoProvadeni.Start);
		Host.Wait(0.06f);
		Assert.Equal("Level", Spolecne.Aktivni);
		Assert.NotNull(GameObject.Find("LevelObj"));
	}

	[Fact]
	public void NactiScenu_JednouZaSezeniAJenKdyzChybi()
	{
		NactiScenu b = null;
		GameObject system = null;
		// With provedPouzeJednou, Level loads once however often Proved is called. The second
		// loader, set with provedPouzeKdyzChybi, does nothing while an object named SYSTEM exists.
		// Host.Step lets the deferred Destroy take effect before it tries again and loads Menu.
		var a = Nacitac(x =>
		{
			x.provedPouzeJednou = true;
			b = Objekt<NactiScenu>("Loader2");
			b.scenaNactena = new List<string> { "Menu" };
			b.provedPouzeKdyzChybi = true;
			system = new GameObject("SYSTEM");
		});
		b.Proved();
		Assert.Equal(0, Pocet("Nacitam scenu: Menu"));
		UnityEngine.Object.Destroy(system);
		Host.Step();
		b.Proved();
		Assert.Equal(1, Pocet("Nacitam scenu: Menu"));
		a.Proved();
		a.Proved();
		Assert.Equal(1, Pocet("Nacitam scenu: Level"));
	}

	[Fact]
	public void NactiScenu_DalsiPodleIndexuZPosledniDoMenu()
	{
		Host.RegisterScene("Menu", () => { });
		foreach (string s in new[] { "L1", "L2" })
			Host.RegisterScene(s, () => { var n = Objekt<NactiScenu>(); n.autoProvadeni = NactiScenu.AutoProvadeni.Start; n.nactiDalsiScenu = true; n.scenaNactena = new List<string>(); });
		Host.LoadFirstScene("L1");
		var sceny = new List<string>();
		// Each L scene's loader loads the next scene on Start, and L2 leads to Menu. Prepend adds
		// the starting L1 so the distinct sequence is complete whenever the first sample lands.
		for (int i = 0; i < 8; i++) { Host.Step(); sceny.Add(Spolecne.Aktivni); }
		Assert.Equal(new[] { "L1", "L2", "Menu" }, sceny.Prepend("L1").Distinct());
		Assert.Equal("Menu", sceny.Last());
	}

	[Fact]
	public void NactiScenu_PanelPredNactenimAPridanaScena()
	{
		GameObject panel = null;
		var n = Nacitac(x =>
		{
			x.scenaPridana = new List<string> { "HUD" };
			panel = new GameObject("Loading");
			panel.SetActive(false);
			Objekt<PanelManager>().panely = new[] { new PanelManager.Panely { panel = panel } };
			x.panel = panel;
		});
		// The panel is shown at once, before the load. One step later Level is active, with HUD
		// from scenaPridana loaded beside it.
		n.Proved();
		Assert.True(panel.activeSelf);
		Host.Step();
		Assert.Equal("Level", Spolecne.Aktivni);
		Assert.NotNull(GameObject.Find("LevelObj"));
		Assert.NotNull(GameObject.Find("HUDObj"));
	}

	[Fact]
	public void NactiScenu_SeZpozdenimVRealnemCase()
	{
		var n = Nacitac(x => { x.provedSeSpozdenim = true; x.casSpozdeni = 1f; });
		// With timeScale 0 the 1 s delay still runs out, so it is counted in real time: still
		// Start at 0.9 s, Level by 1.1 s.
		Time.timeScale = 0f;
		n.Proved();
		Host.Wait(0.9f);
		Assert.Equal("Start", Spolecne.Aktivni);
		Host.Wait(0.2f);
		Assert.Equal("Level", Spolecne.Aktivni);
	}

	[Fact]
	public void NactiScenu_TutorialJenPrvniSpusteni()
	{
		// nactiJednou sends the first launch to Tutorial. After a restart that keeps prefs, the
		// loader goes to Level.
		Action<NactiScenu> n = x => { x.nactiJednou.aktivni = true; x.autoProvadeni = NactiScenu.AutoProvadeni.Start; };
		Nacitac(n);
		Host.Wait(0.06f);
		Assert.Equal("Tutorial", Spolecne.Aktivni);
		Host.Reset(true);
		Nacitac(n);
		Host.Wait(0.06f);
		Assert.Equal("Level", Spolecne.Aktivni);
	}

	static void Bezpecna(bool restart) =>
		Spust(s => { Spolecne.Dialogy(); Hw(2400, 8, 8000); KS.defaultniGrafika = Ctyri(); KS.bezpecnaKvalita.aktivni = true; }, restart);

	[Fact]
	public void BezpecnaKvalita_NepotvrzeneSpusteniSniziJednou()
	{
		// A launch left without BezpecnaKvalitaProsla makes the next one drop grafika to 0 and
		// show the decrease dialog. After grafika is set to 2 by hand, the next unconfirmed launch
		// keeps 2 and shows no dialog.
		Bezpecna(false);
		Assert.Equal(3, PlayerPrefs.GetInt("grafika"));
		Assert.Null(Spolecne.Dialog());
		Bezpecna(true);
		Assert.Equal(0, PlayerPrefs.GetInt("grafika"));
		Assert.Equal("QUALITY HAS BEEN DECREASED DUE TO SOME ISSUES", Spolecne.Dialog());
		PlayerPrefs.SetInt("grafika", 2);
		Bezpecna(true);
		Assert.Equal(2, PlayerPrefs.GetInt("grafika"));
		Assert.Null(Spolecne.Dialog());
	}

	[Fact]
	public void BezpecnaKvalita_PotvrzeneSpusteniNechaStupen()
	{
		Bezpecna(false);
		// BezpecnaKvalitaProsla confirms the launch, so the restart keeps level 3 with no dialog.
		KS.BezpecnaKvalitaProsla();
		Bezpecna(true);
		Assert.Equal(3, PlayerPrefs.GetInt("grafika"));
		Assert.Null(Spolecne.Dialog());
	}

	[Fact]
	public void UlozeneRozliseniPriStartu()
	{
		// A saved grafikaRozliseni of -2 gives 1280x720 at start, while NastavRozliseni(0)
		// switches to 1920x1080.
		PlayerPrefs.SetInt("grafikaRozliseni", -2);
		Spust();
		Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
		KS.NastavRozliseni(0);
		Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
	}
}
