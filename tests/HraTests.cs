// The tap counter game (Engine and its scene, example/Sceny.cs) and the rules it rests on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class HraTests : Zaklad
{
	/// <summary>
	/// E reads Sceny.engine on every access rather than caching it, so after Restart the assertions
	/// read the newly created Engine.
	/// </summary>
	static Engine E => Sceny.engine;
	static GameObject Panel => PanelManager.instance.VratSoucasnyPanel().panel;

	/// <summary>
	/// poInit runs right after the load and before any wait, so a hook can change components such
	/// as ReklamaManager.reklama before their timed startup logic; the 2 s wait lets the Engine and
	/// main panel appear.
	/// </summary>
	static void Hra(Action poInit = null)
	{
		Sceny.Zaregistruj();
		Host.LoadFirstScene("Init");
		poInit?.Invoke();
		Host.Wait(2f);
	}

	static void Restart()
	{
		// The server folder is saved and written back around Host.Reset, so a test that called
		// Server() keeps it. keepPrefs carries scores, reset markers and campaign counters across,
		// as a relaunch would.
		string s = Host.ServerFolder;
		Host.Reset(keepPrefs: true);
		Host.ServerFolder = s;
		Hra();
	}

	static void Server()
	{
		// Climbs one parent at a time from the test binaries. The loop has no other exit, so
		// example/server must exist somewhere above the output directory.
		var d = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(d.FullName, "example", "server"))) d = d.Parent;
		Host.ServerFolder = Path.Combine(d.FullName, "example", "server");
	}

	static void Hraci()
	{
		GameServicesStandIn.PutScore(Sceny.TabulkaUnlimited, "hrac-alice", "Alice", 250);
		GameServicesStandIn.PutScore(Sceny.TabulkaUnlimited, "hrac-bob", "Bob", 120);
		GameServicesStandIn.PutScore(Sceny.Tabulka30, "hrac-alice", "Alice", 142);
		GameServicesStandIn.PutScore(Sceny.Tabulka30, "hrac-carol", "Carol", 97);
	}

	/// <summary>
	/// The assert message is the button name, so a rejected press names its button. The default 0.6
	/// s covers panel switches, which land between 0.3 and 0.5 s after a press.
	/// </summary>
	static void Stiskni(Button b, float s = 0.6f) { Assert.True(Host.Press(b), b.name); Host.Wait(s); }
	static void Tapni(int n) { for (int i = 0; i < n; i++) Assert.True(Host.Press(Sceny.tap)); }
	static void Esc() { Host.PressKey(KeyCode.Escape); Host.Step(); Host.ReleaseKey(KeyCode.Escape); Host.Step(); }
	static string[] Ikonky() => Sceny.ikonky.GetComponentsInChildren<SelfPromoIkonka>(true).Select(i => i.text.text).ToArray();
	static string Zbyva => E.textCas.text;

	[Fact]
	public void Unlimited_TapyPricitajiACelkemVydrziRestart()
	{
		// Three taps are saved under the encrypted unlimited key. The relaunch keeps prefs, so "3"
		// comes back and one more tap makes "4".
		Hra();
		Tapni(3);
		Assert.Equal("3", E.textPocetZmacknuti.text);
		Assert.Equal(3, EncryptedPlayerPrefs.GetInt("pocetZmacknuti"));
		Restart();
		Assert.Equal("3", E.textPocetZmacknuti.text);
		Tapni(1);
		Assert.Equal("4", E.textPocetZmacknuti.text);
	}

	[Fact]
	public void Mod30Sekund_OdpocetARekord()
	{
		// The countdown waits at 30 until the taps. 0.5 s later 29.5 s remain and the label reads
		// 29, so the value is truncated. After 30 more seconds the round is over, the two extra
		// taps are ignored and 5 is saved as the best.
		Hra();
		Stiskni(Sceny.mode);
		Assert.Equal("30 SECONDS", E.textNadpis.text);
		Assert.Equal("30", Zbyva);
		Tapni(5);
		Host.Wait(0.5f);
		Assert.Equal("29", Zbyva);
		Host.Wait(30f);
		Tapni(2);
		Assert.Equal("5", E.textPocetZmacknuti.text);
		Assert.Equal("NEW RECORD", E.textNadpis.text);
		Assert.Equal("5", E.textBestScore.text);
		Assert.Equal(5, EncryptedPlayerPrefs.GetInt("pocetZmacknuti30"));
	}

	[Fact]
	public void Reset_NovyKlicSmazeObeSkore()
	{
		// Only the older reset marker is set, yet both encrypted scores are deleted, as GetInt
		// falls back to -1. The Kolo30 record test sets the other marker instead, and its best
		// survives.
		PlayerPrefs.SetInt("Reset_2017", 1);
		EncryptedPlayerPrefs.SetInt("pocetZmacknuti", 7);
		EncryptedPlayerPrefs.SetInt("pocetZmacknuti30", 4);
		Hra();
		Assert.Equal("0", E.textPocetZmacknuti.text);
		Stiskni(Sceny.mode);
		Assert.Equal("0", E.textBestScore.text);
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("pocetZmacknuti30", -1));
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("pocetZmacknuti", -1));
	}

	[Fact]
	public void NejlepsiHraci_NacitaniPakSeznamy()
	{
		Hraci();
		Sceny.Zaregistruj();
		Host.LoadFirstScene("Init");
		// Steps at most 200 frames until an Engine exists. One more Step shows the loading text,
		// which the 2 s wait replaces with the seeded names and scores, sorted high to low.
		for (int i = 0; i < 200 && UnityEngine.Object.FindObjectOfType<Engine>() == null; i++) Host.Step();
		Host.Step();
		Assert.Equal("LOADING...", E.seznamHracuUnlimited.text);
		Assert.Equal("LOADING...", E.seznamHracu30sec.text);
		Host.Wait(2f);
		Assert.Equal("BEST PLAYERS Alice 250 Bob 120 ", E.seznamHracuUnlimited.text);
		Assert.Equal("BEST PLAYERS Alice 142 Carol 97 ", E.seznamHracu30sec.text);
	}

	[Fact]
	public void Leaderboard_PoslaniPanelTabulkyAZpet()
	{
		Hraci();
		Hra();
		// Three taps and then the leaderboard press submit 3 to the unlimited board and 0 to the
		// 30-second board for player1. At 0.3 s the main panel is still current; by 0.5 s the
		// leaderboard is shown, with ovladac hidden.
		Tapni(3);
		Stiskni(Sceny.leaderboard, 0.3f);
		Assert.Same(Sceny.panelHlavni, Panel);
		Host.Wait(0.2f);
		Assert.Same(Sceny.panelLeaderboard, Panel);
		Assert.False(Sceny.ovladac.activeInHierarchy);
		Assert.Equal(3L, GameServicesStandIn.BestScore(Sceny.TabulkaUnlimited, "player1"));
		Assert.Equal(0L, GameServicesStandIn.BestScore(Sceny.Tabulka30, "player1"));
		Stiskni(Sceny.tabulkaJedna);
		// Showing one board logs only that board, with the local player third at 3, and rebuilds
		// the main-screen list. Going back reloads Menu with the saved count of 3.
		Assert.True(Vypsano("Game services leaderboard " + Sceny.TabulkaUnlimited + ": 1. Alice 250, 2. Bob 120, 3. Tapper 3"));
		Assert.False(Vypsano("Game services leaderboard " + Sceny.Tabulka30));
		Assert.Equal("BEST PLAYERS Alice 250 Bob 120 Tapper 3 ", E.seznamHracuUnlimited.text);
		Stiskni(Sceny.tabulkyVsechny);
		Assert.True(Vypsano("Game services leaderboard " + Sceny.Tabulka30 + ": 1. Alice 142, 2. Carol 97, 3. Tapper 0"));
		Stiskni(Sceny.leaderboardZpet, 1f);
		Assert.True(Vypsano("Nacitam scenu: Menu"));
		Assert.Same(Sceny.panelHlavni, Panel);
		Assert.True(Sceny.ovladac.activeInHierarchy);
		Assert.Equal("3", E.textPocetZmacknuti.text);
	}

	[Fact]
	public void Sdileni_ZpravaSOdkazemNaTelefon()
	{
		Hra();
		Tapni(2);
		Stiskni(Sceny.share, 0.3f);
		Assert.False(Vypsano("Share sheet"));
		Host.Wait(0.2f);
		// The share sheet is not open at 0.3 s but is by 0.5 s; its text carries the tap count, 2
		// here, and Sceny.OdkazAndroid.
		Assert.True(Vypsano("Share sheet: action=android.intent.action.SEND type=text/plain subject=Try this game! title=Try this game! text=Beat my 2 pushes! " + Sceny.OdkazAndroid));
	}

	[Fact]
	public void JineHry_SeznamIkonOtevreniAZpet()
	{
		Server();
		Hra();
		Stiskni(Sceny.games, 1f);
		Assert.Same(Sceny.panelSelfPromo, Panel);
		Assert.False(Sceny.ovladac.activeInHierarchy);
		var ikony = Sceny.ikonky.GetComponentsInChildren<SelfPromoIkonka>(true);
		// Rows follow the server list order. Only the first text line is compared, with size tags
		// stripped, and only the middle row shows the VR marker.
		Assert.Equal(new[] { "SPACE RUNNER", "VR ROLLER COASTER", "NINJA WARRIOR TEMPLE" }, ikony.Select(i => i.text.text.Split('\n')[0].Replace("<size=30>", "").Replace("</size>", "")));
		Assert.Contains("Run through the galaxy", ikony[0].text.text);
		Assert.Equal(new[] { false, true, false }, ikony.Select(i => i.ikonkaVR.activeSelf));
		Assert.NotNull(ikony[0].ikonka.texture);
		Stiskni(ikony[2].GetComponent<Button>());
		Assert.True(Vypsano("OpenURL: https://store.example/android/ninja-warrior-temple"));
		Stiskni(Sceny.selfPromoZpet);
		Assert.Same(Sceny.panelHlavni, Panel);
		Assert.True(Sceny.ovladac.activeInHierarchy);
		Sceny.selfPromo.ProvedBrowser();
		Assert.True(Vypsano("OpenURL: https://store.example/android/games"));
	}

	[Fact]
	public void Kampan_PoTretimZobrazeniObchodAZavre()
	{
		// The first return from the games panel lands on the main panel and the second on the
		// campaign panel. Its store button opens the campaign game's page, stores 1 under the
		// campaign key and returns to the main panel.
		Server();
		Hra();
		Stiskni(Sceny.games, 1f);
		Stiskni(Sceny.selfPromoZpet, 1f);
		Assert.Same(Sceny.panelHlavni, Panel);
		Stiskni(Sceny.games, 1f);
		Stiskni(Sceny.selfPromoZpet, 1f);
		Assert.Same(Sceny.panelKampan, Panel);
		Assert.NotNull(Sceny.selfPromo.kampanObrazek.texture);
		Stiskni(Sceny.kampanObchod);
		Assert.True(Vypsano("OpenURL: https://store.example/android/ninja-warrior-temple"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelfpromoKampan_ninja-2024"));
		Assert.Same(Sceny.panelHlavni, Panel);
	}

	[Fact]
	public void Vypnuti_CancelDialogAnoReklamaKonec()
	{
		// Escape opens the quit dialog and a second Escape closes it. A third opens it again for
		// yes, which shows exactly one ad and quits after it.
		Hra();
		Esc();
		Assert.True(Sceny.dialogVypnuti.activeSelf);
		Esc();
		Assert.False(Sceny.dialogVypnuti.activeSelf);
		Esc();
		Stiskni(Sceny.vypnutiAno, 1f);
		Assert.Single(Advertisement.Shown);
		Assert.True(Vypsano("Vypinam hru po reklame"));
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void Kolo30_PrvniTapSpoustiPosledniCastSekundyJe0RemizaNeniRekord()
	{
		// The other reset marker keeps the best of 2. After 2 s idle the label still reads 30,
		// because the countdown starts with the first tap.
		PlayerPrefs.SetInt("Reset_2018", 1);
		EncryptedPlayerPrefs.SetInt("pocetZmacknuti30", 2);
		Hra();
		Stiskni(Sceny.mode);
		Host.Wait(2f);
		Assert.Equal("30", Zbyva);
		Tapni(1);
		Host.Wait(29.5f);
		// With 0.5 s left the label reads 0, and a tap still counts, ending the round at 2.
		// Equalling the best is no record, so the title, the best and the log stay unchanged.
		Assert.Equal("0", Zbyva);
		Tapni(1);
		Host.Wait(1f);
		Assert.Equal("2", E.textPocetZmacknuti.text);
		Assert.Equal("30 SECONDS", E.textNadpis.text);
		Assert.Equal("2", E.textBestScore.text);
		Assert.False(Vypsano("Padl rekord"));
	}

	[Fact]
	public void Kolo30_PrepnutiModuZacinaZnova()
	{
		Hra();
		Stiskni(Sceny.mode);
		Tapni(1);
		Host.Wait(31f);
		// Leaving a finished round shows unlimited's own count of 0. Returning starts a fresh
		// round at 30 with 0 taps and keeps the best of 1.
		Stiskni(Sceny.mode);
		Assert.Equal("UNLIMITED", E.textNadpis.text);
		Assert.Equal("0", E.textPocetZmacknuti.text);
		Stiskni(Sceny.mode);
		Assert.Equal("30", Zbyva);
		Assert.Equal("0", E.textPocetZmacknuti.text);
		Assert.Equal("1", E.textBestScore.text);
		Tapni(2);
		Host.Wait(1.5f);
		// Two mode switches abandon the round of 2. The new round waits for a tap, and its 3 taps
		// become the saved record.
		Stiskni(Sceny.mode);
		Stiskni(Sceny.mode);
		Host.Wait(2f);
		Assert.Equal("30", Zbyva);
		Tapni(3);
		Host.Wait(31f);
		Assert.Equal("3", E.textPocetZmacknuti.text);
		Assert.Equal("NEW RECORD", E.textNadpis.text);
		Assert.Equal(3, EncryptedPlayerPrefs.GetInt("pocetZmacknuti30"));
	}

	[Fact]
	public void Reset_StejnyKlicPodruheNemaze()
	{
		Hra();
		// The first start records the reset marker, so scores written after a reset that keeps
		// prefs survive the next start.
		Host.Reset(keepPrefs: true);
		EncryptedPlayerPrefs.SetInt("pocetZmacknuti", 7);
		EncryptedPlayerPrefs.SetInt("pocetZmacknuti30", 4);
		Hra();
		Assert.Equal("7", E.textPocetZmacknuti.text);
		Stiskni(Sceny.mode);
		Assert.Equal("4", E.textBestScore.text);
	}

	[Fact]
	public void SelfPromo_NaTVJenRadkyProTV()
	{
		Server();
		// With the television flag set, only the first and third server rows are built.
		AndroidDeviceStandIn.Television = true;
		Hra();
		Stiskni(Sceny.games, 1f);
		var t = Ikonky();
		Assert.Equal(2, t.Length);
		Assert.Contains("SPACE RUNNER", t[0]);
		Assert.Contains("NINJA WARRIOR TEMPLE", t[1]);
	}

	[Fact]
	public void SelfPromo_BezInternetuPakBezServeru_LokalizovanaZprava()
	{
		Application.systemLanguage = SystemLanguage.Czech;
		// A Czech system language gives localized messages. With no network the internet message
		// shows; with a network but no Server() folder, the server message shows and no rows are
		// built.
		Application.internetReachability = NetworkReachability.NotReachable;
		Hra();
		Stiskni(Sceny.games, 1f);
		Assert.Equal("INTERNET NENI DOSTUPNY", Sceny.selfPromo.textLoading.text);
		Assert.True(Sceny.selfPromo.textLoading.gameObject.activeInHierarchy);
		Stiskni(Sceny.selfPromoZpet);
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Stiskni(Sceny.games, 1f);
		Assert.Equal("SERVER NENI DOSTUPNY", Sceny.selfPromo.textLoading.text);
		Assert.True(Sceny.selfPromo.textLoading.gameObject.activeInHierarchy);
		Assert.Empty(Ikonky());
	}

	[Fact]
	public void Kampan_PocitaSeNapricSpustenimiPozdejiNechaZavreniDalsiRadek()
	{
		Server();
		// Launches count across restarts: the second shows the main panel and the third the
		// campaign. The later button stores nothing, so the campaign returns on the next launch;
		// after its back button, the log lists the next campaign loading.
		Hra();
		Restart();
		Assert.Same(Sceny.panelHlavni, Panel);
		Restart();
		Assert.Same(Sceny.panelKampan, Panel);
		Stiskni(Sceny.kampanPozdeji);
		Assert.Same(Sceny.panelHlavni, Panel);
		Assert.Equal(0, PlayerPrefs.GetInt("SelfpromoKampan_ninja-2024"));
		Restart();
		Assert.Same(Sceny.panelKampan, Panel);
		Assert.True(Vypsano("SelfpromoKampan: ninja-2024"));
		Stiskni(Sceny.kampanZpet);
		Restart();
		Assert.Same(Sceny.panelKampan, Panel);
		Assert.True(Vypsano("SelfpromoKampan: ninja-2024 | https://games.example/selfpromo/kampan/ninja-warrior-temple.png | Jiz bylo zobrazeno"));
		Assert.True(Vypsano("SelfpromoKampan: spacerunner-2024 | https://games.example/selfpromo/kampan/space-runner.png | Nacitam"));
	}

	[Fact]
	public void Vypnuti_BezReklamyKonciHned()
	{
		// The hook empties the ad list before startup waits, so the exit press quits in the same
		// call without an ad.
		Hra(() => Sceny.reklamaManager.reklama = new ReklamaManager.ReklamaTyp[0]);
		Assert.True(Host.Press(Sceny.exit));
		Assert.True(Host.HasQuit);
		Assert.Empty(Advertisement.Shown);
	}

	[Fact]
	public void Vypnuti_NeVraciNaPrvniPanel()
	{
		Hra();
		// After no, the main panel and ovladac are back, no exit ad is held, and 2 s pass without
		// quitting.
		Stiskni(Sceny.leaderboard);
		Esc();
		Assert.True(Sceny.dialogVypnuti.activeSelf);
		Stiskni(Sceny.vypnutiNe);
		Assert.False(Sceny.dialogVypnuti.activeSelf);
		Assert.Same(Sceny.panelHlavni, Panel);
		Assert.True(Sceny.ovladac.activeInHierarchy);
		Assert.False(ReklamaManager.instance.MamVypinaciReklamu);
		Host.Wait(2f);
		Assert.False(Host.HasQuit);
	}
}
