using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Spolecne;
using static UnityEngine.SystemLanguage;
using P = GUIZobrazSchovej.Podminky;

public class GuiTests : Zaklad
{
	[Fact]
	public void Lokalizace_JazykZarizeni()
	{
		// The device language is set before the scene is built, so it is already in place when the
		// scene's components start.
		Application.systemLanguage = Czech;
		GUILokalizaceManager m = null;
		Text t = null;
		Scena(() =>
		{
			m = Objekt<GUILokalizaceManager>();
			m.systemovyJazyk = new[] { English, Czech };
			t = Objekt<Text>("Hraj");
			t.text = "PLAY";
			t.gameObject.AddComponent<GUILokalizaceText>().preklady = new[] { new GUILokalizaceText.Preklad { jazyk = Czech, text = "HRAJ" } };
		});
		// One frame is run before the asserts, so the translated text is checked only after the
		// scene has gone through a frame.
		Host.Step();
		Assert.Equal("Aplikace bude restartovana", m.LokalizaceRestart());
		Assert.Equal("HRAJ", t.text);
	}

	/// <summary>
	/// Resets the world and optionally switches to the editor platform. It then sets the device
	/// language and stores a saved choice under JazykNastaven when ulozeny is 0 or more; -1 means
	/// nothing is saved. Finally it returns the manager's restart message, which serves as a probe
	/// for the language that was chosen.
	/// </summary>
	static string Preklad(bool editor, SystemLanguage zarizeni, int ulozeny, params SystemLanguage[] seznam)
	{
		Host.Reset();
		if (editor) Application.platform = RuntimePlatform.LinuxEditor;
		Application.systemLanguage = zarizeni;
		if (ulozeny >= 0) PlayerPrefs.SetInt("JazykNastaven", ulozeny);
		GUILokalizaceManager m = null;
		Scena(() => { m = Objekt<GUILokalizaceManager>(); m.systemovyJazyk = seznam; });
		return m.LokalizaceRestart();
	}

	[Fact]
	public void Lokalizace_UlozenyJazykCinstinaAAnglictina()
	{
		const string EN = "Application will be restarted";
		// A Japanese device with nothing saved and no Japanese in the list falls back to the
		// English text.
		Assert.Equal(EN, Preklad(false, Japanese, -1, English, Czech));
		// A saved value beats the device language: the device is Czech, but saved 2 gives the
		// Slovak text. On the next line, saved 5 with a two-language list still gives Czech.
		Assert.Equal("Aplikacia sa restartuje", Preklad(false, Czech, 2, English, Czech, Slovak));
		Assert.Equal("Aplikace bude restartovana", Preklad(false, Japanese, 5, Czech, Slovak));
		// A Traditional Chinese device with plain Chinese in the list gets the Chinese text. On
		// the next line, a Simplified Chinese device with Simplified Chinese listed is expected to
		// get English.
		Assert.Equal("应用程序将会重启", Preklad(false, ChineseTraditional, -1, English, Chinese));
		Assert.Equal(EN, Preklad(false, ChineseSimplified, -1, English, ChineseSimplified));
		// In the editor the Czech device language is not used, so the text is English.
		Assert.Equal(EN, Preklad(true, Czech, -1, English, Czech));
	}

	/// <summary>
	/// stavby counts how often the Menu builder has run, so it counts scene loads. d and v are
	/// replaced with the new objects on each build.
	/// </summary>
	int stavby;
	Dropdown d;
	GUIJazykVyber v;

	void Jazyky()
	{
		Application.systemLanguage = Czech;
		Host.RegisterScene("Menu", () =>
		{
			if (++stavby == 1) Dialogy();
			Objekt<GUILokalizaceManager>().systemovyJazyk = new[] { English, Czech, ChineseSimplified, ChineseTraditional, Japanese };
			d = Objekt<Dropdown>();
			d.captionText = Objekt<Text>("Popisek");
			v = Objekt<GUIJazykVyber>();
			v.dropdown = d;
			// Wired as a persistent listener, so assigning d.value in the tests runs ProvedZmenu.
			Host.AddPersistentListener(d.onValueChanged, (UnityAction)v.ProvedZmenu);
		});
		Host.LoadFirstScene("Menu");
		Host.Step();
	}

	[Fact]
	public void JazykVyber_UlozeniDialogARestart()
	{
		Jazyky();
		// Five languages give four options, because both Chinese variants share one Chinese entry.
		// The caption follows the Czech device language while nothing is saved.
		Assert.Equal(new[] { "English", "Czech", "Chinese", "Japanese" }, d.options.Select(o => o.text));
		Assert.Equal("Czech", d.captionText.text);
		Assert.False(PlayerPrefs.HasKey("JazykNastaven"));
		// Option 3 (Japanese) stores 4, its position in the manager's five-language list, not the
		// option index.
		d.value = 3;
		Assert.Equal(4, PlayerPrefs.GetInt("JazykNastaven"));
		Assert.Equal("アプリケーションが再起動されます", Dialog());
		// Wait(1.9f) runs ceil(95 - 0.0001) = 95 steps of 0.02 s and the scene has not yet been
		// rebuilt. After 10 more steps (2.1 s in all) it has been, so the restart fires after more
		// than 1.9 s and by 2.1 s.
		Host.Wait(1.9f);
		Assert.Equal(1, stavby);
		Host.Wait(0.2f);
		Assert.Equal(2, stavby);
		// One more frame after the reload is needed before the caption shows the new language.
		Host.Step();
		Assert.Equal("Japanese", d.captionText.text);
	}

	[Fact]
	public void JazykVyber_SchovanyBehemCekaniRestartujeHned()
	{
		Jazyky();
		d.value = 2;
		// Hiding the selector while the restart is pending makes the rebuild happen after a single
		// step instead of the two-second wait.
		v.gameObject.SetActive(false);
		Host.Step();
		Assert.Equal(2, stavby);
		Assert.Equal(ChineseSimplified, GUILokalizaceManager.soucasnyJazyk);
		// The saved value 3 (Traditional Chinese in the list) is kept through Reset(true). The
		// caption shows the shared Chinese entry for it. stavby is an instance field, so the reset
		// leaves it alone and the first-build branch does not run again.
		PlayerPrefs.SetInt("JazykNastaven", 3);
		Host.Reset(true);
		Jazyky();
		Assert.Equal("Chinese", d.captionText.text);
	}

	GameObject dotyk, tlac;
	Button btn;
	Sprite sprite;

	void Ovladani()
	{
		// The tests load Init but then use the objects the Menu builder stores. They therefore
		// rely on Menu being built within the 0.1 s wait in Ovladani.
		Host.RegisterScene("Init", () => new GameObject("SYSTEM").AddComponent<SystemManager>());
		Host.RegisterScene("Menu", () =>
		{
			var k = Objekt<KonfigurujJoysticky>();
			dotyk = new GameObject("Dotyk");
			tlac = new GameObject("Tlacitka");
			k.dotykoveGUI = new[] { dotyk };
			k.tlacitkoveGUI = new[] { tlac };
			btn = Objekt<Button>();
			// The sprite is kept in a field so Zvyrazneni can check that the highlight sprite is
			// in place.
			btn.spriteState = new SpriteState { highlightedSprite = sprite = new Sprite() };
			k.schovaneSelectable = new List<Selectable> { btn };
		});
		Host.LoadFirstScene("Init");
		Host.Wait(0.1f);
	}

	/// <summary>
	/// True only when trigger, sprite and colour all carry highlighting. The tests expect this
	/// under the button layout and not under the touch layout.
	/// </summary>
	bool Zvyrazneni => btn.animationTriggers.highlightedTrigger == "Highlighted" && btn.spriteState.highlightedSprite == sprite && btn.colors.highlightedColor != btn.colors.normalColor;
	/// <summary>
	/// A default Touch has phase Began, finger 0 and position (0, 0). It lasts one frame and is
	/// then removed.
	/// </summary>
	static void Dotyk() { Host.SetTouches(new Touch()); Host.Step(); Host.SetTouches(); }

	[Fact]
	public void Ovladani_DotykATlacitko()
	{
		Ovladani();
		Assert.False(Zvyrazneni);
		Dotyk();
		Assert.Equal(new[] { true, false }, Stav(dotyk, tlac));
		// Pressing only the Submit virtual button, with no key or touch, is expected to switch to
		// the button layout and turn highlighting on.
		Host.PressButton("Submit");
		Host.Step();
		Assert.Equal(new[] { false, true }, Stav(dotyk, tlac));
		Assert.True(Zvyrazneni);
	}

	[Fact]
	public void Ovladani_JoystickEscapeATv()
	{
		// With a gamepad connected before the scenes load, the first layout is expected to be the
		// button layout.
		Host.SetJoysticks("Gamepad");
		Ovladani();
		Assert.Equal(new[] { false, true }, Stav(dotyk, tlac));
		Assert.True(Zvyrazneni);
		Dotyk();
		// Escape also presses the Cancel virtual button. Yet after the touch, the touch layout
		// stays and highlighting stays off.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(new[] { true, false }, Stav(dotyk, tlac));
		Assert.False(Zvyrazneni);
		Host.Reset();
		// With the television flag set after the reset, the same touch leaves the button layout in
		// place.
		AndroidDeviceStandIn.Television = true;
		Ovladani();
		Dotyk();
		Assert.Equal(new[] { false, true }, Stav(dotyk, tlac));
	}

	/// <summary>
	/// Builds one combination from (negate, condition) pairs, each pair becoming one negation
	/// entry.
	/// </summary>
	static GUIZobrazSchovej.PodminkyKombinace A(params (bool ne, P p)[] x) =>
		new GUIZobrazSchovej.PodminkyKombinace { podminky = x.Select(y => new GUIZobrazSchovej.PodminkyNegace { negace = y.ne, podminka = y.p }).ToArray() };

	/// <summary>
	/// Adds a GUIZobrazSchovej with the given combinations and returns the result of Proved.
	/// </summary>
	static bool V(params GUIZobrazSchovej.PodminkyKombinace[] k)
	{
		var z = Objekt<GUIZobrazSchovej>();
		z.podminky = k;
		return z.Proved();
	}

	[Fact]
	public void ZobrazSchovej_SplnenoANesplneno()
	{
		GameObject x = null, y = null, u = null;
		Scena(() =>
		{
			x = new GameObject("X");
			x.SetActive(false);
			y = new GameObject("Y");
			u = new GameObject("U");
			u.SetActive(false);
			var z = Objekt<GUIZobrazSchovej>();
			z.autoProvadeni = GUIZobrazSchovej.AutoProvadeni.Start;
			z.podminky = new[] { A((false, P.Mobil)) };
			z.zobraz.Add(x);
			z.schovej.Add(y);
			var w = Objekt<GUIZobrazSchovej>();
			w.autoProvadeni = GUIZobrazSchovej.AutoProvadeni.Start;
			w.podminky = new[] { A((false, P.Desktop)) };
			w.zobrazNesplneno.Add(u);
		});
		Host.Step();
		// Mobile holds, so z shows X and hides Y. Desktop does not hold, so w shows U through
		// zobrazNesplneno, giving (true, false, true).
		Assert.Equal(new[] { true, false, true }, Stav(x, y, u));
	}

	[Fact]
	public void ZobrazSchovej_OrAndNegacePrazdne()
	{
		Scena(() => Objekt<KonfigurujJoystickyNastaveni>());
		// The asserts pin the rules down. No combinations gives true, and an empty combination
		// gives false. Conditions inside a combination must all hold: there is a gyroscope and no
		// gamepad, so gyro with gamepad is false but gyro with not-gamepad is true. Combinations
		// are alternatives: gamepad or mobile is true. Android holds by default and stops holding
		// on the iPhone platform.
		Assert.True(V());
		Assert.False(V(A()));
		Assert.False(V(A((false, P.Gyroscope), (false, P.Gamepad))));
		Assert.True(V(A((false, P.Gyroscope), (true, P.Gamepad))));
		Assert.True(V(A((false, P.Gamepad)), A((false, P.Mobil))));
		Assert.False(V(A((false, P.Gamepad)), A()));
		Assert.True(V(A((false, P.Android))));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.False(V(A((false, P.Android))));
		Host.SetJoysticks("Gamepad");
		Assert.True(V(A((false, P.Gyroscope), (false, P.Gamepad))));
	}

	[Fact]
	public void ZobrazSchovej_PocetNacteni()
	{
		GameObject x = null;
		var stav = new List<bool>();
		// Three starts with prefs kept. Tip is shown when the count of 3 loads is reached and
		// hidden while it is not, so it appears only on the third start.
		for (int i = 0; i < 3; i++)
		{
			Host.Reset(true);
			Scena(() =>
			{
				x = new GameObject("Tip");
				var z = Objekt<GUIZobrazSchovej>("Menu");
				z.autoProvadeni = GUIZobrazSchovej.AutoProvadeni.Start;
				z.testujNacteni = true;
				z.pocetNacteni = 3;
				z.zobraz.Add(x);
				z.schovejNesplneno.Add(x);
			});
			Host.Step();
			stav.Add(x.activeSelf);
		}
		Assert.Equal(new[] { false, false, true }, stav);
	}

	GameObject tut, pom;

	/// <summary>
	/// Builds the scene with a settings object, a helper object Hrac and a tutorial whose minimum
	/// time is 1 s. The helper is hidden while the tutorial shows and shown when it hides. nastav
	/// adds the settings of each test before one frame runs.
	/// </summary>
	void Jednou(Action<GUIZobrazJednou> nastav, string scena = "Test")
	{
		Scena(() =>
		{
			Objekt<KonfigurujJoystickyNastaveni>("SYSTEM");
			pom = new GameObject("Hrac");
			var j = Objekt<GUIZobrazJednou>("Tutorial");
			tut = j.gameObject;
			j.minimalniCas = 1f;
			j.pomocneObjekty = new[] { new GUIZobrazJednou.PomocneObjekty { priZobrazeni = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Schovej, priSchovani = GUIZobrazJednou.PomocneObjekty.Zobrazeni.Zobraz, objekty = new List<GameObject> { pom } } };
			nastav(j);
		}, scena);
		Host.Step();
	}

	/// <summary>
	/// Mouse button 0 is down for one frame and released in the next.
	/// </summary>
	static void Klik() { Host.PressMouse(0); Host.Step(); Host.ReleaseMouse(0); Host.Step(); }

	[Fact]
	public void ZobrazJednou_PrvniSpusteniSchovaStisk()
	{
		Jednou(j => j.zapauzuj = true);
		Assert.Equal((true, false, 0f), (tut.activeSelf, pom.activeSelf, Time.timeScale));
		Klik();
		// A click before the 1 s minimum time does not hide the tutorial. After the wait, a click
		// hides it, shows the helper and restores timeScale 1.
		Assert.True(tut.activeSelf);
		Host.Wait(1f);
		Klik();
		Assert.Equal((false, true, 1f), (tut.activeSelf, pom.activeSelf, Time.timeScale));
		Host.Reset(true);
		Jednou(j => { });
		// After a restart with prefs kept, the tutorial is not shown again.
		Assert.False(tut.activeSelf);
	}

	[Fact]
	public void ZobrazJednou_AutomatickyAKlicSeScenou()
	{
		Action<GUIZobrazJednou> n = j => { j.jmenoSceny = true; j.automatickySchovej = true; j.casSchovani = 2f; j.schovejInterakci = false; };
		Jednou(n, "L1");
		// The tutorial is still shown after 1.9 s of waiting and gone after 2.1 s. Because the key
		// includes the scene name, L2 shows it afresh while a second L1 does not.
		Host.Wait(1.9f);
		Assert.True(tut.activeSelf);
		Host.Wait(0.2f);
		Assert.False(tut.activeSelf);
		Jednou(n, "L2");
		Assert.True(tut.activeSelf);
		Jednou(n, "L1");
		Assert.False(tut.activeSelf);
	}

	GUIColliderTlacitko ct;
	int dolu, nahoru;
	/// <summary>
	/// At the centre of the default 1920 x 1080 screen the ray has no offset. It starts at the
	/// camera, (0, 0, -10), and runs along +z.
	/// </summary>
	static readonly Vector2 stred = new Vector2(960, 540);

	void Kostka()
	{
		Scena(() =>
		{
			new GameObject("EventSystem").AddComponent<EventSystem>();
			var k = Objekt<Camera>("Kamera");
			k.transform.position = new Vector3(0, 0, -10);
			ct = Objekt<GUIColliderTlacitko>("Kostka");
			ct.tlacitko = ct.gameObject.AddComponent<BoxCollider>();
			ct.kamera = k;
		});
		// Listeners are added after the scene is built and count each call on the press and
		// release events.
		Host.AddPersistentListener(ct.dolu.metody, (UnityAction)(() => dolu++));
		Host.AddPersistentListener(ct.nahoru.metody, (UnityAction)(() => nahoru++));
		Host.SetMousePosition(stred);
		Host.Step();
	}

	[Fact]
	public void ColliderTlacitko_StiskAUvolneni()
	{
		Kostka();
		Host.PressMouse(0);
		Host.Step();
		Assert.Equal((1, 0), (dolu, nahoru));
		Host.ReleaseMouse(0);
		Host.Step();
		Assert.Equal((1, 1), (dolu, nahoru));
	}

	[Fact]
	public void ColliderTlacitko_MimoKdekolivUIDotykADisable()
	{
		Kostka();
		Host.PressMouse(0);
		Host.Step();
		// Pressing on the box and releasing at (0, 0) is a 960 x 540 px offset, so the ray misses
		// the unit box and no release is counted.
		Host.SetMousePosition(Vector3.zero);
		Host.ReleaseMouse(0);
		Host.Step();
		Assert.Equal((1, 0), (dolu, nahoru));
		// With kdekoliv set, the off-box click at (0, 0) counts only the release, giving (1, 1).
		ct.nahoru.kdekoliv = true;
		Klik();
		Assert.Equal((1, 1), (dolu, nahoru));
		Host.SetMousePosition(stred);
		// While the pointer is over UI, a click on the box counts nothing.
		Host.SetPointerOverUI(true);
		Klik();
		Assert.Equal((1, 1), (dolu, nahoru));
		Host.SetPointerOverUI(false);
		ct.nahoru.kdekoliv = false;
		// A touch at the centre that begins and then ends counts both press and release, like the
		// mouse.
		Host.SetTouches(new Touch { position = stred });
		Host.Step();
		Host.SetTouches(new Touch { position = stred, phase = TouchPhase.Ended });
		Host.Step();
		Assert.Equal((2, 2), (dolu, nahoru));
		// With onDisable set, deactivating the object fires the release at once, without a frame
		// step.
		ct.nahoru.onDisable = true;
		ct.gameObject.SetActive(false);
		Assert.Equal((2, 3), (dolu, nahoru));
	}
}
