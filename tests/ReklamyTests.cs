/*
 * Tests interstitial and rewarded ads, the dialog window and the quit flow. Svet registers Init
 * with localization, joystick settings, the ad and reward managers, Unity Ads, music and dialogs.
 * It also registers a Menu holding VypnutiManager and an empty Jina scene, then loads Init.
 * Interstitials are scheduled by scene loads made through SluzbyTests.Nacti.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using RT = ReklamaManager.ReklamaTyp;

public class ReklamyTests : Zaklad
{
	ReklamaManager rm;
	ReklamaRewardManager rrm;
	HudbaManager hm;
	DialogManager dm;
	VypnutiManager vm;
	int odmena;

	void Svet(Action<ReklamaManager> nastav = null)
	{
		Host.RegisterScene("Init", () =>
		{
			UnityEngine.Object.DontDestroyOnLoad(Objekt<GUILokalizaceManager>().gameObject);
			Objekt<KonfigurujJoystickyNastaveni>();
			rrm = Objekt<ReklamaRewardManager>();
			rrm.rewardReklama = new[] { ReklamaRewardManager.RewardReklama.UnityAds };
			// ReklamaManager is taken from the reward manager's object, so both share one
			// GameObject.
			rm = rrm.GetComponent<ReklamaManager>();
			rm.reklama = new[] { RT.UnityAds };
			if (nastav != null) nastav(rm);
			Objekt<UnityAds_moje>().gameId = "1";
			hm = Objekt<HudbaManager>();
			hm.audioSource = hm.gameObject.AddComponent<AudioSource>();
			hm.hudba = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" } };
			dm = Spolecne.Dialogy();
		});
		Host.RegisterScene("Menu", () =>
		{
			vm = Objekt<VypnutiManager>();
			vm.dialog = new GameObject("Dialog");
			vm.texty = new[] { Objekt<Text>(), Objekt<Text>(), Objekt<Text>() };
		});
		Host.RegisterScene("Jina", () => { });
		Host.LoadFirstScene("Init");
		Host.Step();
		// Hooked after the first Step; each granted reward adds 1 to odmena.
		rrm.metodaReward = () => odmena++;
	}

	static void Nacti(string scena = "Menu") { SluzbyTests.Nacti(scena); }

	int Ukaz()
	{
		rm.ZobrazReklamu();
		Host.Wait(0.1f);
		// Returns the running total of shown ads, not just those from this call.
		return Advertisement.Shown.Count;
	}

	ReklamaRewardTlacitko Tlacitko()
	{
		var t = Objekt<ReklamaRewardTlacitko>();
		// Starts active, so tests can check whether the reward flow hides it.
		t.schovejDostaneReward = new GameObject("Hned");
		return t;
	}

	[Fact]
	public void Reklama_PriTretimNacteniJednaZaScenu()
	{
		Svet();
		// With the default schedule the first two loads show nothing and the third shows one ad; a
		// second request after CachujReklamu in the same scene adds none.
		Nacti();
		Assert.True(Vypsano("ReklamaManager: Cache | UnityAds | Dostupna"));
		Assert.Equal(0, Ukaz());
		Nacti();
		Assert.Equal(0, Ukaz());
		Nacti();
		Assert.Equal(1, Ukaz());
		rm.CachujReklamu();
		Assert.Equal(1, Ukaz());
		Assert.Equal("video", Advertisement.Shown[0]);
	}

	[Fact]
	public void Reklama_DruhyPocetPoKoleSiti_PakKonec()
	{
		Svet(r => r.kdyZobrazit = new[] { 1, 3 });
		// With schedule 1 and 3, the first and third loads show ads; after that the manager logs
		// that all were shown.
		Nacti();
		Assert.Equal(1, Ukaz());
		Nacti();
		Assert.Equal(1, Ukaz());
		Nacti();
		Assert.Equal(2, Ukaz());
		Nacti();
		Assert.Equal(2, Ukaz());
		Assert.True(Vypsano("ReklamaManager: Vsechny reklamy uz byly zobrazeny"));
	}

	[Fact]
	public void Reklama_ZadnaPriDeaktivaciJazykuAScenach()
	{
		Application.systemLanguage = SystemLanguage.Russian;
		Svet(r => r.kdyZobrazit = new[] { 1 });
		// Deaktivace, a listed system language and an excluded scene each block the ad. Zahrnute
		// makes the scene list the only allowed scenes, so Jina gets no ad and Menu gets one.
		rm.Deaktivace = true;
		Nacti();
		Assert.Equal(0, Ukaz());
		rm.Deaktivace = false;
		rm.deaktivujPodleJazyka = new[] { SystemLanguage.Russian };
		Nacti();
		Assert.Equal(0, Ukaz());
		rm.deaktivujPodleJazyka = new SystemLanguage[0];
		rm.sceny = new[] { "Menu" };
		Nacti();
		Assert.Equal(0, Ukaz());
		rm.typVylouceni = ReklamaManager.TypVylouceni.Zahrnute;
		Nacti("Jina");
		Assert.Equal(0, Ukaz());
		Nacti();
		Assert.Equal(1, Ukaz());
	}

	[Fact]
	public void Reklama_DalsiSitKdyzUnityAdsNeniPripravena()
	{
		Svet(r => { r.reklama = new[] { RT.AdBuddiz, RT.UnityAds }; r.kdyZobrazit = new[] { 1, 2 }; });
		Nacti();
		Assert.Equal(1, Ukaz());
		Nacti();
		// When video is not ready, the manager logs moving on and, reaching the end of the list,
		// shows nothing more.
		Advertisement.NotReady.Add("video");
		Assert.Equal(1, Ukaz());
		Assert.True(Vypsano("UA: Reklama neni pripravena, zkousim dalsi"));
		Assert.True(Vypsano("ReklamaManager: Zobrazeni | Jsem na konci"));
	}

	[Fact]
	public void Reklama_Vypinaci_PoReklameSeHraUkonci()
	{
		// The stored flag makes quitting skip the ad and exit at once.
		EncryptedPlayerPrefs.SetInt("reklamaManagerInterDeaktivace", 1);
		Svet();
		Nacti();
		vm.ProvedVypnuti();
		Assert.True(Host.HasQuit);
		Assert.Empty(Advertisement.Shown);

		// Without the flag, quitting first shows an ad and exits only after it ends; if video is
		// not ready, it exits at once and logs reaching the end.
		Host.Reset();
		Svet();
		Nacti();
		Host.Step();
		vm.ProvedVypnuti();
		Assert.False(Host.HasQuit);
		Assert.Single(Advertisement.Shown);
		Host.Wait(0.2f);
		Assert.True(Host.HasQuit);
		Assert.True(Vypsano("Vypinam hru po reklame (loaded)"));

		Host.Reset();
		Svet();
		Nacti();
		Advertisement.NotReady.Add("video");
		vm.ProvedVypnuti();
		Assert.True(Host.HasQuit);
		Assert.True(Vypsano("ReklamaManager: Jsem na konci | Vypinam hru"));
	}

	[Fact]
	public void Reward_PresUnityAdsSHudbou()
	{
		Svet();
		var t = Tlacitko();
		// Music pauses while the rewarded video plays. 0.1 s later the reward is granted, the
		// music resumes and the object stays visible; a reward works again after a scene load.
		t.Proved();
		Assert.False(hm.audioSource.isPlaying);
		Assert.Equal("rewardedVideo", Assert.Single(Advertisement.Shown));
		Host.Wait(0.1f);
		Assert.Equal(1, odmena);
		Assert.True(hm.audioSource.isPlaying);
		Assert.Equal(new[] { "a", "b" }, hm.audioSource.played);
		Assert.True(t.schovejDostaneReward.activeSelf);
		Nacti();
		Tlacitko().Proved();
		Host.Wait(0.1f);
		Assert.Equal(2, odmena);
		Assert.Equal(2, Advertisement.Shown.Count);
	}

	[Fact]
	public void Reward_HnedBezSiteNeboPoDeaktivaci()
	{
		Svet(r => r.GetComponent<ReklamaRewardManager>().rewardReklama = new ReklamaRewardManager.RewardReklama[0]);
		Nacti();
		var t = Tlacitko();
		// With no reward network the reward comes at once and the object is hidden. With
		// Deaktivace, both the button and a direct call reward without an ad, bringing the total
		// to 3.
		t.Proved();
		Assert.Equal(1, odmena);
		Assert.False(t.schovejDostaneReward.activeSelf);
		rrm.rewardReklama = new[] { ReklamaRewardManager.RewardReklama.UnityAds };
		rrm.Deaktivace = true;
		Nacti();
		t = Tlacitko();
		t.Proved();
		rrm.ZobrazRewardReklamu();
		Assert.Equal(3, odmena);
		Assert.False(t.schovejDostaneReward.activeSelf);
		Assert.Empty(Advertisement.Shown);
	}

	[Fact]
	public void Reward_PreskocenaBezOdmeny_NepripravenaDialog()
	{
		Svet();
		Nacti();
		// A skipped video gives no reward but resumes the music; when rewardedVideo is not ready,
		// no ad is shown and a dialog says so.
		Advertisement.NextResult = ShowResult.Skipped;
		Tlacitko().Proved();
		Host.Wait(0.1f);
		Assert.Equal(0, odmena);
		Assert.True(hm.audioSource.isPlaying);
		Nacti();
		Advertisement.NotReady.Add("rewardedVideo");
		Tlacitko().Proved();
		Host.Step();
		Assert.Equal(0, odmena);
		Assert.Single(Advertisement.Shown);
		Assert.True(hm.audioSource.isPlaying);
		Assert.Contains("REWARD IS NOT AVAILABLE", dm.canvas.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void Dialog_ZaviraSePoCase()
	{
		Svet();
		// The dialog is placed under the canvas and destroyed between 1.9 and 2.1 s; the null
		// checks use Unity's destroyed-object equality.
		var okno = dm.ZobrazDialog("Ahoj", 2f);
		Assert.Same(dm.canvas, okno.parent);
		Assert.Equal("Ahoj", okno.GetComponentInChildren<Text>().text);
		Host.Wait(1.9f);
		Assert.True(okno != null);
		Host.Wait(0.2f);
		Assert.True(okno == null);
	}

	[Fact]
	public void Dialog_CancelAPauza()
	{
		Svet();
		// A pausing dialog sets timeScale to 0, and Escape closes it and restores 1. With
		// zavritCancel false, Escape is ignored, and the timeout still runs at timeScale 0.
		var a = dm.ZobrazDialog("A", 10f, pauza: true);
		Assert.Equal(0f, Time.timeScale);
		Host.Step();
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Host.ReleaseKey(KeyCode.Escape);
		Assert.True(a == null);
		Assert.Equal(1f, Time.timeScale);
		var b = dm.ZobrazDialog("B", 1f, zavritCancel: false);
		Host.Step();
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(b != null);
		Time.timeScale = 0f;
		Host.Wait(1f);
		Assert.True(b == null);
	}

	[Fact]
	public void Dialog_VolaniSOsmiParametry()
	{
		Svet();
		var rodic = new GameObject("Rodic").transform;
		var font = new Font { name = "F" };
		// With these arguments the dialog goes under the given parent, is 300 high and shows the
		// text upper-cased in the given font.
		var okno = dm.ZobrazDialog("Pozor", 4f, 300f, false, font, true, rodic, true);
		Assert.Same(rodic, okno.parent);
		Assert.Equal(300f, ((RectTransform)okno).sizeDelta.y);
		var t = okno.GetComponentInChildren<Text>();
		Assert.Equal("POZOR", t.text);
		Assert.Same(font, t.font);
	}
}
