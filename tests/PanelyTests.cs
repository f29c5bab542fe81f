/*
 * Tests PanelManager and GUISubpanel. Panely builds an EventSystem, an optional KurzorManager and
 * panels A, B and C, with A first. p is read once the scene is built, so tests can set panel
 * options before the first Host.Step, after which A is showing. The tests then switch panels by
 * object, name, delay or history and check active states, pause, cursor, selection and callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Spolecne;

public class PanelyTests : Zaklad
{
	PanelManager pm;
	GameObject a, b, c;
	PanelManager.Panely[] p;

	void Panely(bool kurzor = true)
	{
		Scena(() =>
		{
			new GameObject("EventSystem").AddComponent<EventSystem>();
			if (kurzor) Objekt<KurzorManager>();
			pm = Objekt<PanelManager>();
			a = new GameObject("A");
			b = new GameObject("B");
			c = new GameObject("C");
			pm.panely = new[] { new PanelManager.Panely { panel = a }, new PanelManager.Panely { panel = b }, new PanelManager.Panely { panel = c } };
			pm.prvniPanel = a;
		});
		p = pm.panely;
	}

	static GameObject Vybrany => EventSystem.current.currentSelectedGameObject;
	/// <summary>
	/// This ends without a Step after the release, so the next Zpet's Step is what sees it.
	/// </summary>
	static void Zpet() { Host.PressKey(KeyCode.Escape); Host.Step(); Host.ReleaseKey(KeyCode.Escape); }

	[Fact]
	public void Panely_JedenAktivni()
	{
		Panely();
		var t = Objekt<Button>("Dalsi", a);
		// A persistent listener, so pressing the button inside A switches to B.
		Host.AddPersistentListener(t.onClick, (UnityAction)(() => pm.ZobrazPanel(b)));
		Host.Step();
		Assert.Equal(new[] { true, false, false }, Stav(a, b, c));
		Host.Press(t);
		Assert.Equal(new[] { false, true, false }, Stav(a, b, c));
		// The editor's validation moves a panel's old ad, sound and VR flags once; unticked later, they stay off
		var validuj = typeof(PanelManager).GetMethod("OnValidate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		p[1].reklama = p[1].bezZvuku = p[1].schovejKurzorVR = true;
		validuj.Invoke(pm, null);
		Assert.True(p[1].reklamaZobrazeni.aktivni && p[1].zvuk.deaktivace && p[1].VR.schovejKurzor);
		p[1].reklamaZobrazeni.aktivni = p[1].zvuk.deaktivace = p[1].VR.schovejKurzor = false;
		validuj.Invoke(pm, null);
		Assert.False(p[1].reklamaZobrazeni.aktivni || p[1].zvuk.deaktivace || p[1].VR.schovejKurzor);
	}

	[Fact]
	public void ZobrazPanel_JmenoZpozdeniAMinuly()
	{
		Panely();
		Host.Step();
		Time.timeScale = 0f;
		// With timeScale 0 the delayed C still appears after 1 s, so delays run in real time.
		// Showing A straight after queuing B cancels B. History holds one step: from A the
		// previous panel is C, and going back again returns to A.
		pm.ZobrazPanel("C", 1f);
		Host.Wait(0.9f);
		Assert.True(a.activeSelf);
		Host.Wait(0.2f);
		Assert.Equal(new[] { false, false, true }, Stav(a, b, c));
		pm.ZobrazPanel("B", 0.5f);
		pm.ZobrazPanel(a);
		Host.Wait(1f);
		Assert.Equal(new[] { true, false, false }, Stav(a, b, c));
		pm.ZobrazMinulyPanel();
		Assert.Equal(new[] { false, false, true }, Stav(a, b, c));
		pm.ZobrazMinulyPanel();
		Assert.Equal(new[] { true, false, false }, Stav(a, b, c));
		// An unknown name leaves the current panel in place and logs it.
		pm.ZobrazPanel("X");
		Assert.True(a.activeSelf);
		Assert.True(Vypsano("Panel X nebyl nalezen"));
	}

	[Fact]
	public void Escape_NaCancelJenBezDialogu()
	{
		Panely();
		int tlacitko = 0, metody = 0;
		p[0].escapeButton = Objekt<Button>("Zpet", a);
		Host.AddPersistentListener(p[0].escapeButton.onClick, (UnityAction)(() => tlacitko++));
		p[0].escapeMetody = Objekt<MetodyManager>();
		Host.AddPersistentListener(p[0].escapeMetody.metoda, (UnityAction)(() => metody++));
		Host.Step();
		Zpet();
		Assert.Equal((1, 1), (tlacitko, metody));
		// With a DialogOkno present, the next Escape runs neither action and the one after works
		// again, so the dialog takes one Escape.
		Objekt<DialogOkno>();
		Zpet();
		Assert.Equal((1, 1), (tlacitko, metody));
		Zpet();
		Assert.Equal((2, 2), (tlacitko, metody));
		// the escape button shows B, whose own escape methods must not run for A's Cancel
		int metodyB = 0;
		p[1].escapeMetody = Objekt<MetodyManager>();
		Host.AddPersistentListener(p[1].escapeMetody.metoda, (UnityAction)(() => metodyB++));
		Host.AddPersistentListener(p[0].escapeButton.onClick, (UnityAction)(() => pm.ZobrazPanel(b)));
		Zpet();
		Assert.Equal((3, 3, 0), (tlacitko, metody, metodyB));
	}

	[Fact]
	public void Pauza_AktivaceVypnutoDeaktivace()
	{
		Panely();
		p[0].pauza = PanelManager.Panely.Pauza.Aktivace;
		p[1].pauza = PanelManager.Panely.Pauza.Deaktivace;
		float pred = -1f;
		bool odpauzovano = false;
		// The activation callback reads timeScale before the pause, which is why pred is 1. C has
		// no pause setting and keeps the pause; B lifts it and calls the deactivation callback.
		pm.metodaPauzaAktivace = () => pred = Time.timeScale;
		pm.metodaPauzaDeaktivace = () => odpauzovano = true;
		Host.Step();
		Assert.Equal((0f, 1f), (Time.timeScale, pred));
		pm.ZobrazPanel(c);
		Assert.Equal(0f, Time.timeScale);
		pm.ZobrazPanel(b);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(odpauzovano);
	}

	[Fact]
	public void Kurzor_PodlePanelu()
	{
		Panely();
		p[1].schovejKurzor = true;
		Host.Step();
		// Showing B locks and hides the cursor and turns KurzorManager off; showing A restores all
		// three.
		pm.ZobrazPanel(b);
		Assert.Equal((CursorLockMode.Locked, false, false), (Cursor.lockState, Cursor.visible, KurzorManager.instance.Aktivace));
		pm.ZobrazPanel(a);
		Assert.Equal((CursorLockMode.None, true, true), (Cursor.lockState, Cursor.visible, KurzorManager.instance.Aktivace));
	}

	[Fact]
	public void Kurzor_BezKurzorManageruBezZmeny()
	{
		Panely(false);
		p[1].schovejKurzor = true;
		Host.Step();
		// Without a KurzorManager the cursor state is left untouched.
		pm.ZobrazPanel(b);
		Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
	}

	[Fact]
	public void Vyber_TlacitkoNahradniAExit()
	{
		Panely();
		Button a1 = Objekt<Button>("A1", a), a2 = Objekt<Button>("A2", a), c1 = Objekt<Button>("C1", c), cx = Objekt<Button>("CX", c);
		p[0].GUIVyber.vyber = a1.gameObject;
		p[0].GUIVyber.vyberNahradni = a2.gameObject;
		p[2].GUIVyber.vyber = c1.gameObject;
		p[2].GUIVyber.vyberExit = cx.gameObject;
		Host.Step();
		// Showing a panel selects its vyber, and B has none, so nothing is selected. A
		// non-interactable vyber falls back to vyberNahradni. ZobrazMinulyPanel(true) leaves C's
		// vyberExit selected.
		Assert.Same(a1.gameObject, Vybrany);
		pm.ZobrazPanel(b);
		Assert.Null(Vybrany);
		a1.interactable = false;
		pm.ZobrazPanel(a);
		Assert.Same(a2.gameObject, Vybrany);
		pm.ZobrazPanel(c);
		Assert.Same(c1.gameObject, Vybrany);
		pm.ZobrazMinulyPanel(true);
		Assert.Same(cx.gameObject, Vybrany);
	}

	[Fact]
	public void Metody_InspektorPredDelegatem()
	{
		Panely();
		var poradi = new List<string>();
		Host.AddPersistentListener(p[1].metody, (UnityAction)(() => poradi.Add("inspektor")));
		pm.NastavMetoduPriZobrazeni("B", () => poradi.Add("delegat"));
		p[2].metody.AddListener(() => poradi.Add("runtime"));
		Host.Step();
		// The inspector listener runs before the delegate, and a listener added with AddListener
		// to C's metody never shows up in poradi. Passing false replaces B's delegate, so only the
		// new one follows the inspector listener.
		pm.ZobrazPanel(b);
		pm.ZobrazPanel(c);
		Assert.Equal(new[] { "inspektor", "delegat" }, poradi);
		pm.NastavMetoduPriZobrazeni(b, () => poradi.Add("novy"), false);
		pm.ZobrazPanel(b);
		Assert.Equal(new[] { "inspektor", "delegat", "inspektor", "novy" }, poradi);
	}

	[Fact]
	public void Subpanel_JenVybrany()
	{
		GUISubpanel s = null;
		GameObject x = null, y = null, z = null;
		Toggle ty = null, tz = null;
		Scena(() =>
		{
			s = Objekt<GUISubpanel>();
			x = new GameObject("X");
			y = new GameObject("Y");
			z = new GameObject("Z");
			s.subpanel = new[] { x, y, z };
			s.prvniPanel = y;
			s.prvniToggle = ty = Objekt<Toggle>("TY");
			tz = Objekt<Toggle>("TZ");
		});
		Host.AddPersistentListener(tz.onValueChanged, (UnityAction<bool>)(on => s.Proved(z)));
		Host.Step();
		// prvniPanel starts alone, with its toggle on. Proved shows only the subpanel it is given,
		// and null hides all three.
		Assert.True(ty.isOn);
		Assert.Equal(new[] { false, true, false }, Stav(x, y, z));
		tz.isOn = true;
		Assert.Equal(new[] { false, false, true }, Stav(x, y, z));
		s.Proved(null);
		Assert.Equal(new[] { false, false, false }, Stav(x, y, z));
	}
}
