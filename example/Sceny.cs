// The game's two scenes (Init, Menu) built through the stand-in host as the scene files would hold them; also linked into tests/.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Holds references to the built objects, so the example and the tests can press buttons and read
/// state without searching the hierarchy.
/// </summary>
public static class Sceny
{
	/// <summary>
	/// The game's own title; the menu passes it to the self-promo list as the game to leave out.
	/// </summary>
	public const string NazevHry = "TAP COUNTER";
	public const string OdkazAndroid = "https://store.example/android/tap-counter";
	public const string OdkazIos = "https://store.example/ios/tap-counter";
	/// <summary>
	/// Leaderboard IDs used both here and by Program to seed other players, so seeded scores land
	/// on the same boards the game reports to.
	/// </summary>
	public const string TabulkaUnlimited = "CgkI_pocetZmacknuti";
	public const string Tabulka30 = "CgkI_pocetZmacknuti30";

	// Init
	public static ReklamaManager reklamaManager;

	// Menu
	public static Engine engine;
	public static SelfPromoManager selfPromo;
	public static GameObject panelHlavni, panelLeaderboard, panelSelfPromo, panelKampan, ovladac, dialogVypnuti;
	public static Button tap, mode, leaderboard, share, games, exit;
	public static Button leaderboardZpet, tabulkaJedna, tabulkyVsechny;
	public static Button selfPromoZpet;
	public static Transform ikonky;
	public static Button kampanObchod, kampanPozdeji, kampanZpet;
	public static Button vypnutiAno, vypnutiNe;

	/// <summary>
	/// Registers the builders by the names that LoadFirstScene and NactiScenuInit ask for; it must
	/// run before the first scene loads.
	/// </summary>
	public static void Zaregistruj()
	{
		Host.RegisterScene("Init", PostavInit);
		Host.RegisterScene("Menu", PostavMenu);
	}

	static void PostavInit()
	{
		GameObject system = new GameObject("SYSTEM");
		// KvalitaSystem, NactiScenuInit and GUILokalizaceManager are read back from this object
		// right after, so they have to appear on it once SystemManager is added.
		system.AddComponent<SystemManager>();
		system.GetComponent<KvalitaSystem>().defaultniGrafika = new[]
		{
			new KvalitaSystem.DefaultniGrafika { pozadavkyCPU = KvalitaSystem.PozadavkyCpu.MHZ_1000, pozadavkyCPUJadra = KvalitaSystem.PozadavkyJadra._1, pozadavkyRAM = KvalitaSystem.PozadavkyRam.MB_900, mobilniGrafika = 0, desktopGrafika = 0, popis = "Nizka" },
			new KvalitaSystem.DefaultniGrafika { pozadavkyCPU = KvalitaSystem.PozadavkyCpu.MHZ_1400, pozadavkyCPUJadra = KvalitaSystem.PozadavkyJadra._2, pozadavkyRAM = KvalitaSystem.PozadavkyRam.MB_1400, mobilniGrafika = 1, desktopGrafika = 1, popis = "Vysoka" }
		};
		// Init hands over by name, so this must equal the name passed to RegisterScene for the
		// menu.
		system.GetComponent<NactiScenuInit>().scena.nactena = "Menu";
		system.GetComponent<GUILokalizaceManager>().systemovyJazyk = new[]
		{
			SystemLanguage.English, SystemLanguage.Czech, SystemLanguage.Slovak, SystemLanguage.ChineseSimplified,
			SystemLanguage.Spanish, SystemLanguage.Portuguese, SystemLanguage.Japanese
		};

		GameObject a = new GameObject("AchievementyManager");
		AchievementyManager am = a.AddComponent<AchievementyManager>();
		am.audioSource = a.AddComponent<AudioSource>();
		am.zvukObecnyAchievmentu = new AudioClip { name = "achievement" };
		// Each achievement has one ID per platform; nazev is the name the rest of the game uses
		// for it.
		am.achievement = new[]
		{
			new AchievementyManager.Achievement { nazev = "prvniZmacknuti", androidId = "CgkI_prvniZmacknuti", appleId = "prvniZmacknuti" },
			new AchievementyManager.Achievement { nazev = "stoZmacknuti", androidId = "CgkI_stoZmacknuti", appleId = "stoZmacknuti" }
		};

		GameObject hs = new GameObject("HerniSluzby");
		// Automatic sign-in is listed for the Init scene only; SkoreManager is read from the same
		// object, as with SystemManager above.
		hs.AddComponent<HerniSluzbyManager>().autoPrihlaseni.scena = new[] { "Init" };
		SkoreManager skoreManager = hs.GetComponent<SkoreManager>();
		// Index 0 is the unlimited board and index 1 the 30 s board; nazev is the local storage
		// key, and the Android ID is also used off iOS.
		skoreManager.nejlepsiSkore = new[]
		{
			new SkoreManager.NejlepsiSkore { nazev = "pocetZmacknuti", androidId = TabulkaUnlimited, appleId = "pocetZmacknuti" },
			new SkoreManager.NejlepsiSkore { nazev = "pocetZmacknuti30", androidId = Tabulka30, appleId = "pocetZmacknuti30" }
		};

		GameObject r = new GameObject("ReklamaManager");
		reklamaManager = r.AddComponent<ReklamaManager>();
		reklamaManager.reklama = new[] { ReklamaManager.ReklamaTyp.UnityAds };
		reklamaManager.sceny = new[] { "Init" };
		reklamaManager.typVylouceni = ReklamaManager.TypVylouceni.Vyloucene;
		r.AddComponent<ReklamaRewardManager>().rewardReklama = new[] { ReklamaRewardManager.RewardReklama.UnityAds };

		new GameObject("UnityAds").AddComponent<UnityAds_moje>().gameId = "1234567";

		GameObject d = new GameObject("DialogManager");
		DialogManager dialogManager = d.AddComponent<DialogManager>();
		// Opened windows are placed under this canvas, and the canvas is parented to the manager
		// so it goes where the manager goes.
		dialogManager.canvas = new GameObject("DialogCanvas").transform;
		dialogManager.canvas.SetParent(d.transform);
		GameObject okno = new GameObject("DialogOkno");
		okno.AddComponent<DialogOkno>();
		// ZobrazDialog finds this child with GetComponentInChildren<Text> to set the message.
		Popisek("Text", okno.transform, "");
		// The window becomes the template that ZobrazDialog clones, so it is built once here and
		// never shown itself.
		Host.MakePrefab(okno);
		dialogManager.dialogOkno = okno.transform;

		new GameObject("UnityAnalyticsManager").AddComponent<UnityAnalyticsManager>();

		GameObject h = new GameObject("HudbaManager");
		HudbaManager hm = h.AddComponent<HudbaManager>();
		hm.audioSource = h.AddComponent<AudioSource>();
		// HudbaManager starts at the first clip in Start and moves to the next, wrapping, on each
		// SpustHudbuNovou.
		hm.hudba = new[] { new AudioClip { name = "menu-theme" }, new AudioClip { name = "menu-theme-2" } };
	}

	static void PostavMenu()
	{
		// The tag marks this camera as the main camera for lookups by tag.
		GameObject k = new GameObject("Main Camera") { tag = "MainCamera" };
		Camera kamera = k.AddComponent<Camera>();
		AudioSource zvuky = k.AddComponent<AudioSource>();
		Font font = new Font { name = "Roboto" };

		GameObject canvas = new GameObject("Canvas");
		CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
		// 1080 by 1920 portrait reference; the same scaler is handed to the self-promo manager
		// below.
		scaler.referenceResolution = new Vector2(1080, 1920);

		GameObject e = new GameObject("Engine");
		engine = e.AddComponent<Engine>();
		engine.animator = e.AddComponent<Animator>();
		engine.zvuk = new AudioClip { name = "tap" };
		PanelManager panelManager = new GameObject("PanelManager").AddComponent<PanelManager>();
		NactiScenu nacti = new GameObject("NactiMenu").AddComponent<NactiScenu>();
		// The loader is set for the Menu scene in gameplay and editor mode, and the engine gets it
		// later as nactiScenu.
		nacti.scenaNactena = new List<string> { "Menu" };
		nacti.provadeni = NactiScenu.Provadeni.GameplayAUnityEditor;
		selfPromo = new GameObject("SelfPromo").AddComponent<SelfPromoManager>();
		VypnutiManager vypnutiManager = new GameObject("VypnutiManager").AddComponent<VypnutiManager>();

		// Main panel: the engine's texts and the controls
		panelHlavni = Objekt("PanelHlavni", canvas.transform);
		// The engine's texts start empty and the engine fills them; Program's screen print reads
		// them by these names.
		engine.textNadpis = Popisek("Nadpis", panelHlavni.transform, "");
		engine.textBestScore = Popisek("BestScore", panelHlavni.transform, "");
		engine.textCas = Popisek("Cas", panelHlavni.transform, "");
		engine.textPocetZmacknuti = Popisek("PocetZmacknuti", panelHlavni.transform, "");
		engine.seznamHracuUnlimited = Popisek("SeznamHracuUnlimited", panelHlavni.transform, "");
		engine.seznamHracu30sec = Popisek("SeznamHracu30sec", panelHlavni.transform, "");
		// The controls sit under one object so that the panel manager and the self-promo list can
		// hide and show them together.
		ovladac = Objekt("Ovladac", panelHlavni.transform);
		// Each button gets a Text child with its caption and a persistent onClick listener calling
		// the given engine method.
		tap = Tlacitko("Tap", ovladac.transform, "TAP", engine.Tlacitko);
		mode = Tlacitko("Mode", ovladac.transform, "MODE", engine.Prepinac);
		leaderboard = Tlacitko("Leaderboard", ovladac.transform, "LEADERBOARD", engine.Leaderboard);
		share = Tlacitko("Share", ovladac.transform, "SHARE", engine.Sdilej);
		games = Tlacitko("OtherGames", ovladac.transform, "OTHER GAMES", engine.OtherGames);
		exit = Tlacitko("Exit", ovladac.transform, "EXIT", engine.Exit);

		// Leaderboard panel
		panelLeaderboard = Objekt("PanelLeaderboard", canvas.transform);
		Popisek("Nadpis", panelLeaderboard.transform, "LEADERBOARD");
		leaderboardZpet = Tlacitko("Zpet", panelLeaderboard.transform, "BACK", engine.NavratNaPanel);
		// Both service buttons work on the leaderboard settings set in SluzbyTlacitko; the first
		// shows one board, the second the full list.
		tabulkaJedna = SluzbyTlacitko("SkoreUnlimited", panelLeaderboard.transform, "UNLIMITED", HerniSluzbyTlacitko.Tabulka.SkoreKonkretni);
		tabulkyVsechny = SluzbyTlacitko("SkoreVsechna", panelLeaderboard.transform, "ALL LEADERBOARDS", HerniSluzbyTlacitko.Tabulka.SkoreSeznam);

		// Self-promo panel: the list (scroll rect > viewport with the loading text and the icons) and back
		panelSelfPromo = Objekt("PanelSelfPromo", canvas.transform);
		Popisek("Nadpis", panelSelfPromo.transform, "OTHER GAMES");
		GameObject seznam = Objekt("SeznamIkonek", panelSelfPromo.transform);
		// The viewport holds the Loading text and, as ikonkyParent, the icons added later;
		// Program's open command searches it for them.
		ikonky = Objekt("SeznamIkonekViewport", seznam.transform).transform;
		selfPromo.scrollRect = seznam.AddComponent<ScrollRect>();
		selfPromo.textLoading = Popisek("Loading", ikonky, "");
		// Both panels have a button named Zpet, which is why Program picks between them by whether
		// the leaderboard panel is active.
		selfPromoZpet = Tlacitko("Zpet", panelSelfPromo.transform, "BACK", selfPromo.ProvedZpet);

		// Campaign panel
		panelKampan = Objekt("PanelKampan", canvas.transform);
		Popisek("Nadpis", panelKampan.transform, "NEW GAME!");
		selfPromo.kampanObrazek = Objekt("KampanObrazek", panelKampan.transform).AddComponent<RawImage>();
		kampanObchod = Tlacitko("Obchod", panelKampan.transform, "DOWNLOAD", selfPromo.ProvedKampan);
		kampanPozdeji = Tlacitko("Pozdeji", panelKampan.transform, "LATER", selfPromo.ProvedKampanPozdeji);
		kampanZpet = Tlacitko("Zavrit", panelKampan.transform, "NO THANKS", selfPromo.ProvedKampanZpet);

		// Exit confirm dialog
		dialogVypnuti = Objekt("DialogVypnuti", canvas.transform);
		Text otazka = Popisek("Otazka", dialogVypnuti.transform, "DO YOU REALLY WANT TO QUIT?");
		vypnutiAno = Tlacitko("Ano", dialogVypnuti.transform, "YES", vypnutiManager.Vypnuti);
		vypnutiNe = Tlacitko("Ne", dialogVypnuti.transform, "NO", vypnutiManager.ZrusVypnuti);
		vypnutiManager.font = font;
		vypnutiManager.dialog = dialogVypnuti;
		// The NO button is given as the cancel button and, with YES, as the dialog's selectables
		// and texts.
		vypnutiManager.buttonZrusit = vypnutiNe.gameObject;
		vypnutiManager.buttonky = new Selectable[] { vypnutiAno, vypnutiNe };
		vypnutiManager.texty = new[] { otazka, vypnutiAno.GetComponentInChildren<Text>(), vypnutiNe.GetComponentInChildren<Text>() };

		engine.panelManager = panelManager;
		engine.nactiScenu = nacti;
		engine.ovladac = ovladac;
		engine.leaderboardPanel = panelLeaderboard;

		panelManager.prvniPanel = panelHlavni;
		// Order matters: index 0 is the main panel, which the next line gives the controls to show
		// again.
		panelManager.panely = new[] { Panel("Hlavni", panelHlavni), Panel("Leaderboard", panelLeaderboard), Panel("SelfPromo", panelSelfPromo), Panel("Kampan", panelKampan) };
		// The controls come back with the main panel (the leaderboard and other games hide them).
		panelManager.panely[0].zobrazSchovej = new PanelManager.Panely.ZobrazSchovej { zobraz = new[] { ovladac } };
		panelManager.audio.source = zvuky;

		SdileniManager sdileni = new GameObject("SdileniManager").AddComponent<SdileniManager>();
		sdileni.odkazAndroid = OdkazAndroid;
		sdileni.odkazIos = OdkazIos;
		// The share button is registered with the sharing manager by its GameObject.
		sdileni.tlacitka = new List<GameObject> { share.gameObject };

		// Icon prefab of the games list
		GameObject ikonka = new GameObject("SelfPromoIkonka");
		SelfPromoIkonka spi = ikonka.AddComponent<SelfPromoIkonka>();
		// The listener is added to the template as a persistent one, and in Unity persistent
		// listeners are copied with each icon made from it, so every copy calls its own Proved.
		Host.AddPersistentListener(ikonka.AddComponent<Button>().onClick, (UnityAction)spi.Proved);
		spi.ikonka = Objekt("Ikonka", ikonka.transform).AddComponent<RawImage>();
		spi.text = Popisek("Text", ikonka.transform, "");
		// Kept as a GameObject so the VR label can be switched on or off per game.
		spi.ikonkaVR = Popisek("IkonkaVR", ikonka.transform, "VR").gameObject;
		Host.MakePrefab(ikonka);

		selfPromo.font = font;
		selfPromo.nezobrazujHru = NazevHry;
		selfPromo.scaler = scaler;
		selfPromo.panelManager = panelManager;
		selfPromo.panelSelfpromo = panelSelfPromo;
		selfPromo.quarilinGamesTlacitko = games.gameObject;
		selfPromo.schovejPriZobrazeni = new[] { ovladac };
		// Icons are cloned from this template into ikonkyParent, the viewport built above.
		selfPromo.selfPromoIkonkaPrefab = ikonka.transform;
		selfPromo.ikonkyParent = ikonky;
		selfPromo.panelKampan = panelKampan;
		selfPromo.kampanKdyProvest = 3;

		KvalitaManager kvalita = new GameObject("KvalitaManager").AddComponent<KvalitaManager>();
		kvalita.kamera = new[] { kamera };
		kvalita.stupne = new[]
		{
			new KvalitaManager.Stupne { unityStupen = 0, antialiasingOverride = KvalitaManager.Stupne.AntialiasingOverride.x0, fogDeaktivni = true, popis = "Nizka" },
			new KvalitaManager.Stupne { unityStupen = 3, antialiasingOverride = KvalitaManager.Stupne.AntialiasingOverride.x2, popis = "Vysoka" }
		};

		// An event system is needed for UI input to reach the buttons.
		new GameObject("EventSystem").AddComponent<EventSystem>();
	}

	/// <summary>
	/// SetParent with false keeps the new object's local position, rotation and scale rather than
	/// its world ones.
	/// </summary>
	static GameObject Objekt(string jmeno, Transform rodic)
	{
		GameObject g = new GameObject(jmeno);
		g.transform.SetParent(rodic, false);
		return g;
	}

	static Text Popisek(string jmeno, Transform rodic, string obsah)
	{
		Text t = Objekt(jmeno, rodic).AddComponent<Text>();
		t.text = obsah;
		return t;
	}

	/// <summary>
	/// Returns the Button so callers can keep it and press it later.
	/// </summary>
	static Button Tlacitko(string jmeno, Transform rodic, string popisek, UnityAction akce)
	{
		Button b = Objekt(jmeno, rodic).AddComponent<Button>();
		Popisek("Text", b.transform, popisek);
		Host.AddPersistentListener(b.onClick, akce);
		return b;
	}

	static Button SluzbyTlacitko(string jmeno, Transform rodic, string popisek, HerniSluzbyTlacitko.Tabulka tabulka)
	{
		GameObject g = Objekt(jmeno, rodic);
		HerniSluzbyTlacitko h = g.AddComponent<HerniSluzbyTlacitko>();
		h.tabulka = tabulka;
		// Index 0 picks SkoreManager's first board, the unlimited one.
		h.indexKonkretniTabulky = 0;
		// Range from rank 1, three players, all time; vynutNacteni makes SkoreManager reload each
		// time instead of handing on a list loaded earlier.
		h.seznamHracu = new HerniSluzbyTlacitko.SeznamHracu { vynutNacteni = true, timeScope = TimeScope.AllTime, odJakehoHrace = 1, kolikHracu = 3 };
		Button b = g.AddComponent<Button>();
		Popisek("Text", g.transform, popisek);
		// The click goes to the service component's Proved, not to the engine.
		Host.AddPersistentListener(b.onClick, (UnityAction)h.Proved);
		return b;
	}

	static PanelManager.Panely Panel(string popis, GameObject panel)
	{
		return new PanelManager.Panely { popis = popis, panel = panel };
	}
}
