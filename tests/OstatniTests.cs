/*
 * Tests small parts: Zvuk playback through an AudioSource, MetodyManager running persistent
 * listeners in order, SelfPromoOznameni motion, SimpleJSON null handling and a Google Play Games
 * status helper. Scene tests build their objects inside Scena, then step or wait.
 */
using System.Linq;
using GooglePlayGames.BasicApi;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class OstatniTests : Zaklad
{
	static Zvuk NovyZvuk(Zvuk.TypZvuku typ)
	{
		var z = Objekt<Zvuk>();
		z.audioSource = z.gameObject.AddComponent<AudioSource>();
		// Two named clips make a random choice visible in played.
		z.zvuk = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" } };
		z.typZvuku = typ;
		return z;
	}

	[Fact]
	public void Zvuk_AMetodyPoporade()
	{
		Zvuk z = null;
		MetodyManager m = null;
		Scena(() =>
		{
			z = NovyZvuk(Zvuk.TypZvuku.Normalni);
			m = Objekt<MetodyManager>();
			Host.AddPersistentListener(m.metoda, (UnityAction)z.Proved);
			Host.AddPersistentListener(m.metoda, (UnityAction)z.ProvedStop);
		});
		Host.Step();
		// Listeners run in order, so Proved plays one clip and ProvedStop then stops it and clears
		// clip; a later Proved leaves the clip it played assigned.
		m.Proved();
		Assert.Single(z.audioSource.played);
		Assert.False(z.audioSource.isPlaying);
		Assert.Null(z.audioSource.clip);
		z.Proved();
		Assert.True(z.audioSource.isPlaying);
		Assert.Equal(z.audioSource.played[1], z.audioSource.clip.name);
	}

	[Fact]
	public void Zvuk_OneShotNahodnyKlipBezZmenyClipu()
	{
		Zvuk z = null;
		Scena(() => z = NovyZvuk(Zvuk.TypZvuku.PlayOneShot));
		for (int i = 0; i < 20; i++) z.Proved();
		// One-shots are recorded in played but never assign clip or leave isPlaying set.
		Assert.Equal(new[] { "a", "b" }, z.audioSource.played.Distinct().OrderBy(s => s));
		Assert.Null(z.audioSource.clip);
		Assert.False(z.audioSource.isPlaying);
	}

	[Fact]
	public void Zvuk_ZeStartuZpozdenyVRealnemCase()
	{
		Zvuk z = null;
		Scena(() => { z = NovyZvuk(Zvuk.TypZvuku.Normalni); z.autoProvadeni = Zvuk.AutoProvadeni.Start; z.zpozdeni = 1f; });
		// A timeScale of 0 does not hold back the 1 s delay, so the delay counts real time.
		Time.timeScale = 0f;
		Host.Wait(0.9f);
		Assert.Empty(z.audioSource.played);
		Host.Wait(0.2f);
		Assert.Single(z.audioSource.played);
		Assert.True(z.audioSource.isPlaying);
	}

	[Fact]
	public void Oznameni_TamAZpetPoOse()
	{
		SelfPromoOznameni h = null, v = null, stoji = null;
		Scena(() =>
		{
			foreach (var o in new[] { h = Objekt<SelfPromoOznameni>(), v = Objekt<SelfPromoOznameni>(), stoji = Objekt<SelfPromoOznameni>() })
			{
				o.rychlostAnimace = Mathf.PI;
				o.rozsahAnimace = 1f;
			}
			v.typAnimace = SelfPromoOznameni.TypAnimace.Vertikalni;
			stoji.animuj = false;
		});
		Host.Wait(1f);
		// Each object moves only on its own axis, and with animuj false an object stays at the
		// origin.
		Assert.True(h.transform.localPosition.x > 20f);
		Assert.Equal(0f, h.transform.localPosition.y);
		Assert.True(v.transform.localPosition.y > 20f);
		Assert.Equal(0f, v.transform.localPosition.x);
		Host.Wait(1f);
		Assert.InRange(h.transform.localPosition.x, -0.01f, 0.01f);
		Assert.Equal(Vector3.zero, stoji.transform.localPosition);
	}

	[Fact]
	public void Json_NullJeJSONNull()
	{
		const string text = "{\"a\":null,\"b\":[1,null],\"c\":\"null\"}";
		JSONNode n = JSON.Parse(text);
		Assert.IsType<JSONNull>(n["a"]);
		Assert.True(n["a"].IsNull);
		// Both null literals compare equal and have equal hashes, the string "null" does not match
		// them, and ToString reproduces the input exactly.
		Assert.Equal(n["a"], n["b"][1]);
		Assert.Equal(n["a"].GetHashCode(), n["b"][1].GetHashCode());
		Assert.False(n["a"].Equals(n["c"]));
		Assert.Equal(text, n.ToString());
	}

	[Fact]
	public void GooglePlayGames_StatusAHrac()
	{
		// Success and SuccessWithStale count as success; NotAuthorized and 0 do not.
		Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
		Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.SuccessWithStale));
		Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.NotAuthorized));
		Assert.False(CommonTypesUtil.StatusIsSuccess((ResponseStatus)0));
	}
}
