/*
 * The code tests HerniSluzbyManager, AchievementyManager, AchievementySplneny and PlatformyManager
 * in scenes built in code through Zaklad.Scena or Host.RegisterScene, with time moved on by
 * Host.Step and Host.Wait. Helpers create each manager with the objects it needs, so a test only
 * sets flags on GameServicesStandIn, Application or SystemInfo before the scene starts. Tests then
 * assert on HerniSluzbyManager.prihlasen, the Host log, PlayerPrefs, Analytics.Recorded events and
 * the progress recorded by GameServicesStandIn. Host.Reset(keepPrefs: true) starts a new run that
 * keeps saved prefs, which is how behaviour across launches is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class SluzbyTests : Zaklad
{
	/// <summary>
	/// The Host.Step after LoadScene lets the load finish and the new scene's objects start before
	/// the caller asserts. Platformy_ZahrnuteAVylouceneSceny relies on this to count one analytics
	/// event per load.
	/// </summary>
	internal static void Nacti(string scena) { SceneManager.LoadScene(scena); Host.Step(); }
	static bool Prihlasen { get { return HerniSluzbyManager.prihlasen; } }

	/// <summary>
	/// GUILokalizaceManager is created before HerniSluzbyManager, so lok configures localisation
	/// before the services manager exists. nastav runs on the new manager inside the builder,
	/// before the scene starts it. The 0.1 s wait gives the automatic sign-in time to finish, so
	/// callers can assert on Prihlasen right away.
	/// </summary>
	static HerniSluzbyManager Sluzby(string scena = "Menu", Action<HerniSluzbyManager> nastav = null, Action<GUILokalizaceManager> lok = null)
	{
		HerniSluzbyManager hs = null;
		Scena(() =>
		{
			var l = Objekt<GUILokalizaceManager>();
			if (lok != null) lok(l);
			hs = Objekt<HerniSluzbyManager>();
			if (nastav != null) nastav(hs);
		}, scena);
		Host.Wait(0.1f);
		return hs;
	}

	/// <summary>
	/// prvni has its own completion clip and druhy has none, so a test can tell the common clip
	/// from a per-achievement one. The Oznameni object with a Text child becomes a prefab, and each
	/// completion shows up as a copy under canvasAchievementu.
	/// </summary>
	static AchievementyManager Achievementy()
	{
		var am = Objekt<AchievementyManager>();
		am.audioSource = am.gameObject.AddComponent<AudioSource>();
		am.zvukObecnyAchievmentu = new AudioClip { name = "obecny" };
		am.achievement = new[]
		{
			new AchievementyManager.Achievement { nazev = "prvni", androidId = "CgkI_prvni", zvukSplneni = new AudioClip { name = "prvni" } },
			new AchievementyManager.Achievement { nazev = "druhy", androidId = "CgkI_druhy" }
		};
		am.canvasAchievementu = new GameObject("Canvas").transform;
		am.canvasAchievementu.SetParent(am.transform);
		var gui = new GameObject("Oznameni");
		Objekt<Text>("Text", gui);
		Host.MakePrefab(gui);
		am.instancovaneGUI = gui.transform;
		return am;
	}

	/// <summary>
	/// Returns null when nothing was ever reported for the id, which the tests use to show that an
	/// achievement was not sent.
	/// </summary>
	static double? Postup(string id) { return GameServicesStandIn.Progress("player1", id); }

	[Fact]
	public void Prihlaseni_AutomatickyVMenu()
	{
		GameServicesStandIn.PlayerName = "Pavel";
		HerniSluzbyManager hs = null;
		Scena(() => { Objekt<GUILokalizaceManager>(); hs = Objekt<HerniSluzbyManager>(); }, "Menu");
		// Before any frame runs, the name is still the default Player. Only after the wait does it
		// become GameServicesStandIn.PlayerName, and autologinGPlus is set to 1.
		Assert.Equal("Player", hs.JmenoHrace);
		Host.Wait(0.1f);
		Assert.True(Prihlasen);
		Assert.Equal("Pavel", hs.JmenoHrace);
		Assert.NotNull(hs.AvatarHrace);
		Assert.Equal(1, PlayerPrefs.GetInt("autologinGPlus"));
	}

	[Fact]
	public void Prihlaseni_JenVUvedenychScenachSInternetem()
	{
		var hs = Sluzby("Init");
		Assert.False(Prihlasen);
		hs.autoPrihlaseni.scena = new[] { "Jina", "Init" };
		// With no internet, the attempt in a listed scene is logged and abandoned, and
		// prvniloginGPlus is not written. Once a carrier network is reachable, the same call signs
		// in.
		Application.internetReachability = NetworkReachability.NotReachable;
		hs.AutomatickePrihlaseni();
		Host.Wait(0.1f);
		Assert.False(Prihlasen);
		Assert.True(Vypsano("SM: Internet neni dostupny"));
		Assert.False(PlayerPrefs.HasKey("prvniloginGPlus"));
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		hs.AutomatickePrihlaseni();
		Host.Wait(0.1f);
		Assert.True(Prihlasen);
	}

	[Fact]
	public void Prihlaseni_Android_PrvniPokusJednou_PakAzPoUspechu()
	{
		// First run: sign-in is refused, but prvniloginGPlus becomes 1. The second run makes no
		// automatic attempt (no SM Android log) until Prihlaseni is called. After that success,
		// the third run signs in automatically.
		GameServicesStandIn.RefuseSignIn = true;
		Sluzby();
		Assert.False(Prihlasen);
		Assert.Equal(1, PlayerPrefs.GetInt("prvniloginGPlus"));

		Host.Reset(keepPrefs: true);
		var hs = Sluzby();
		Assert.False(Prihlasen);
		Assert.False(Vypsano("SM Android"));
		hs.Prihlaseni();
		Host.Wait(0.1f);
		Assert.True(Prihlasen);

		Host.Reset(keepPrefs: true);
		Sluzby();
		Assert.True(Prihlasen);
		Assert.True(Vypsano("SM Android: Automaticke prihlaseni"));
	}

	[Fact]
	public void Prihlaseni_PoprveManualne_CekaNaTlacitkoSluzeb()
	{
		// With poprveManualne.android set, the first start neither signs in nor writes
		// prvniloginGPlus. The leaderboard-list button's Proved starts the sign-in, and after it
		// succeeds the next run signs in on its own despite the same setting.
		Action<HerniSluzbyManager> manualne = h => h.autoPrihlaseni.poprveManualne.android = true;
		Sluzby(nastav: manualne);
		Assert.False(Prihlasen);
		Assert.False(PlayerPrefs.HasKey("prvniloginGPlus"));
		var t = Objekt<HerniSluzbyTlacitko>();
		t.tabulka = HerniSluzbyTlacitko.Tabulka.SkoreSeznam;
		t.Proved();
		Host.Wait(1f);
		Assert.True(Prihlasen);

		Host.Reset(keepPrefs: true);
		Sluzby(nastav: manualne);
		Assert.True(Prihlasen);
	}

	[Fact]
	public void Prihlaseni_Editor_JenSimulovane_JmenoLokalizovane()
	{
		// On an editor platform Prihlasen becomes true while Social.localUser.authenticated stays
		// false. The name is the Czech default set up through lok rather than Player.
		Application.platform = RuntimePlatform.LinuxEditor;
		var hs = Sluzby(lok: l => { l.systemovyJazyk = new[] { SystemLanguage.Czech }; l.debugJazyk = SystemLanguage.Czech; });
		Assert.True(Prihlasen);
		Assert.False(Social.localUser.authenticated);
		Assert.Equal("Hrac", hs.JmenoHrace);
	}

	[Fact]
	public void Achievement_JednouAPoslanPredZobrazenim()
	{
		AchievementyManager am = null;
		// With autoPrihlaseni.aktivni off, nothing signs in by itself. The extra Host.Step lets
		// the managers start before AchievementSplnen is called.
		Scena(() => { Objekt<GUILokalizaceManager>(); am = Achievementy(); Objekt<HerniSluzbyManager>().autoPrihlaseni.aktivni = false; }, "Menu");
		Host.Step();
		// PRVNI matches the entry named prvni, so the name lookup ignores case. Meeting it again
		// returns false, and an unknown name returns false and is logged. Completion plays the
		// common clip, then the achievement's own clip, and spawns one notification whose text is
		// the name.
		Assert.True(am.AchievementSplnen("PRVNI"));
		Assert.False(am.AchievementSplnen("prvni"));
		Assert.False(am.AchievementSplnen("treti"));
		Assert.True(Vypsano("AchManager: Nebyl nalezen achievement: treti"));
		Assert.Equal(new[] { "obecny", "prvni" }, am.audioSource.played);
		Assert.Equal(1, am.canvasAchievementu.childCount);
		Assert.Equal("prvni", am.canvasAchievementu.GetComponentInChildren<Text>().text);
		// ZobrazAchievementy gets the met achievement reported at 100 percent under its androidId.
		// druhy was never met, so nothing is recorded for it.
		am.ZobrazAchievementy();
		Host.Wait(1f);
		Assert.Equal(100.0, Postup("CgkI_prvni"));
		Assert.Null(Postup("CgkI_druhy"));
		Assert.True(Vypsano("Game services achievements (Tapper): CgkI_prvni 100%"));
	}

	[Fact]
	public void Achievementy_BezPrihlaseniPoCaseVzda()
	{
		// With sign-in refused, ZobrazAchievementy keeps waiting. It has not given up at 19.5 s
		// but has logged giving up by 20.5 s, and no progress is recorded.
		GameServicesStandIn.RefuseSignIn = true;
		AchievementyManager am = null;
		Scena(() => { Objekt<GUILokalizaceManager>(); am = Achievementy(); Objekt<HerniSluzbyManager>().autoPrihlaseni.aktivni = false; });
		am.AchievementSplnen("prvni");
		am.ZobrazAchievementy();
		Host.Wait(19.5f);
		Assert.False(Vypsano("prerusuji"));
		Host.Wait(1f);
		Assert.True(Vypsano("AM: Nemohl jsem se dlouho prihlasit, prerusuji ..."));
		Assert.False(Vypsano("Game services"));
		Assert.Null(Postup("CgkI_prvni"));
	}

	[Fact]
	public void Achievement_ZustavaSplnenPoRestartu()
	{
		AchievementyManager am = null;
		Scena(() => am = Achievementy());
		// druhy, met before the restart, is logged as met earlier. It cannot be met again under
		// any case and plays no sound, while prvni is still open.
		am.AchievementSplnen("druhy");
		Host.Reset(keepPrefs: true);
		Scena(() => am = Achievementy());
		Assert.True(Vypsano("AM: Achievement druhy splnen drive"));
		Assert.False(am.AchievementSplnen("Druhy"));
		Assert.Empty(am.audioSource.played);
		Assert.True(am.AchievementSplnen("prvni"));
	}

	[Fact]
	public void Achievementy_AutomatickyPoNacteniUvedeneScenyPoPrihlaseni()
	{
		AchievementyManager am = null;
		HerniSluzbyManager hs = null;
		// Only Init creates the managers, and Jina and Menu are empty. The test keeps using am and
		// hs after other scenes load.
		Host.RegisterScene("Init", () => { Objekt<GUILokalizaceManager>(); am = Achievementy(); hs = Objekt<HerniSluzbyManager>(); hs.autoPrihlaseni.aktivni = false; });
		Host.RegisterScene("Jina", () => { });
		Host.RegisterScene("Menu", () => { });
		Host.LoadFirstScene("Init");
		Host.Step();
		am.AchievementSplnen("prvni");
		// Loading Menu before sign-in sends nothing. After Prihlaseni, prvni is sent and stored as
		// 1 under its androidId in EncryptedPlayerPrefs. Later, loading Jina does not send druhy
		// but loading Menu does, and prvni is only logged as sent earlier.
		Nacti("Menu");
		Host.Wait(2f);
		Assert.Null(Postup("CgkI_prvni"));
		hs.Prihlaseni();
		Host.Wait(1f);
		Assert.Equal(100.0, Postup("CgkI_prvni"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("CgkI_prvni"));
		am.AchievementSplnen("druhy");
		Nacti("Jina");
		Host.Wait(1f);
		Assert.Null(Postup("CgkI_druhy"));
		Nacti("Menu");
		Host.Wait(1f);
		Assert.Equal(100.0, Postup("CgkI_druhy"));
		Assert.True(Vypsano("AM: Achievement CgkI_prvni poslan na server drive"));
	}

	[Fact]
	public void AchievementySplneny_TestujePrahyPoCase()
	{
		Scena(() =>
		{
			Achievementy();
			var s = Objekt<AchievementySplneny>();
			// The value 100 is checked every 1 s. At 0.9 s nothing is saved. By 1.1 s prvni (100
			// >= 100) is saved as PRVNI = 1, while druhy (100 <= 99 fails) stays 0.
			s.hodnota = 100;
			s.jakCastoTestovat = 1;
			s.achievementy = new[]
			{
				new AchievementySplneny.Achievement { nazev = "prvni", testHodnoty = AchievementySplneny.TestHodnoty.VetsiRovno, testovanaHodnota = 100 },
				new AchievementySplneny.Achievement { nazev = "druhy", testHodnoty = AchievementySplneny.TestHodnoty.MensiRovno, testovanaHodnota = 99 }
			};
		});
		Host.Wait(0.9f);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("PRVNI"));
		Host.Wait(0.2f);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("PRVNI"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("DRUHY"));
	}

	/// <summary>
	/// PlatformyManager is taken from SYSTEM after SystemManager is added, so nastav configures it
	/// before it starts. Empty Menu and Level exist so Init can move on, and the 0.2 s wait lets it
	/// reach Menu.
	/// </summary>
	static PlatformyManager Platformy(Action<PlatformyManager> nastav = null)
	{
		PlatformyManager pm = null;
		Host.RegisterScene("Init", () =>
		{
			pm = Objekt<SystemManager>("SYSTEM").GetComponent<PlatformyManager>();
			if (nastav != null) nastav(pm);
			Objekt<UnityAnalyticsManager>();
		});
		Host.RegisterScene("Menu", () => { });
		Host.RegisterScene("Level", () => { });
		Host.LoadFirstScene("Init");
		Host.Wait(0.2f);
		return pm;
	}

	/// <summary>
	/// Its length is the number of Platforma events recorded, in order.
	/// </summary>
	static string[] Typy() { return Analytics.Recorded.Where(e => e.Key == "Platforma").Select(e => (string)e.Value["Typ"]).ToArray(); }

	[Fact]
	public void Platformy_StatistikaPoNacteniMenu()
	{
		var pm = Platformy(p => p.webPlatforma = PlatformyManager.WebPlatforma.IDNet);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		// Reaching Menu sends one event, of type Normal. TestPlatformy matches only the configured
		// web platform.
		Assert.Equal(new[] { "Normal" }, Typy());
		Assert.True(pm.TestPlatformy(PlatformyManager.WebPlatforma.IDNet));
		Assert.False(pm.TestPlatformy(PlatformyManager.WebPlatforma.Kongregate));
	}

	[Fact]
	public void Platformy_TVShieldAWebGL()
	{
		// A TV device with the Shield model sets MamShield and sends type TV. After the reset, on
		// WebGL the same model name sets neither flag, the type is WebGL and the model is logged.
		AndroidDeviceStandIn.Television = true;
		SystemInfo.deviceModel = "NVIDIA SHIELD Android TV";
		Platformy();
		Assert.True(PlatformyManager.MamShield);
		Assert.Equal(new[] { "TV" }, Typy());

		Host.Reset();
		Application.platform = RuntimePlatform.WebGLPlayer;
		SystemInfo.deviceModel = "Shield";
		Platformy();
		Assert.False(PlatformyManager.MamShield);
		Assert.False(PlatformyManager.MamTV);
		Assert.Equal(new[] { "WebGL" }, Typy());
		Assert.True(Vypsano("[Device Model] Shield"));
	}

	[Fact]
	public void Platformy_ZahrnuteAVylouceneSceny()
	{
		// With Zahrnute and only Menu listed, Menu sends the event and Level does not. After
		// switching to Vyloucene, Menu is skipped and Level sends the second event.
		var pm = Platformy(p => { p.typVylouceni = PlatformyManager.TypVylouceni.Zahrnute; p.sceny = new[] { "Menu" }; });
		Assert.Single(Typy());
		Nacti("Level");
		Assert.Single(Typy());
		pm.typVylouceni = PlatformyManager.TypVylouceni.Vyloucene;
		Nacti("Menu");
		Assert.Single(Typy());
		Nacti("Level");
		Assert.Equal(2, Typy().Length);
	}
}
