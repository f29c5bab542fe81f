/*
 * Builds, for each test, an Init scene with dialogs and SYSTEM and a Menu scene holding
 * KvalitaManager with three levels, objects gated by level or platform, a material swap and a
 * KvalitaOvladani panel whose controls are wired as persistent listeners. Spust resets the host,
 * stores the level and loads the scenes, so each test reads the applied result: QualitySettings,
 * fog, which effect components are enabled and the control texts. Every Spust reassigns the
 * fields, so after a second Spust they point at the new scene's objects.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static KvalitaManager.Stupne;
using static KvalitaManager.Stupne.Efekty.TypGrafiky;

public class KvalitaTests : Zaklad
{
	/// <summary>
	/// Empty component used only for its enabled flag.
	/// </summary>
	public class Efekt : MonoBehaviour { }

	KvalitaManager km;
	Efekt zakl, es2, es3, desk;
	Camera cam;
	PostProcessingProfile prof;
	Text hodnota, textRozliseni;
	Button nahoru, dolu;
	Toggle extreme, toggle;
	Slider slider, rozliseni;
	GameObject nastaveni, obj, inv, jenDesktop, ovladani;
	Renderer rend;
	Material puvodni, novy;

	static Efekty E(Efekty.TypGrafiky t, Efekt e, PostProcessingProfile p = null) => new Efekty { typGrafiky = t, aktivniEfekty = new MonoBehaviour[] { e }, profil = p };
	/// <summary>
	/// Same order as level 2's entries: basic, OpenGL ES 2, OpenGL ES 3, desktop.
	/// </summary>
	bool[] Zapnute => new[] { zakl.enabled, es2.enabled, es3.enabled, desk.enabled };

	// A later launch (level stored) of Init (SYSTEM, dialogs) then Menu (quality manager, objects, controls)
	void Spust(int stupen, bool extremni = false, bool schovej = false)
	{
		Host.Reset();
		PlayerPrefs.SetInt("grafika", stupen);
		PlayerPrefs.SetInt("prvniSpusteni_grafika", 1);
		PlayerPrefs.SetInt("grafikaExtreme", extremni ? 1 : 0);
		Host.RegisterScene("Init", () =>
		{
			Spolecne.Dialogy();
			new GameObject("SYSTEM").AddComponent<SystemManager>().GetComponent<KvalitaSystem>().defaultniGrafika = new KvalitaSystem.DefaultniGrafika[3];
		});
		Host.RegisterScene("Menu", () =>
		{
			RenderSettings.fog = true;
			var e = new GameObject("Efekty");
			zakl = e.AddComponent<Efekt>(); es2 = e.AddComponent<Efekt>(); es3 = e.AddComponent<Efekt>(); desk = e.AddComponent<Efekt>();
			cam = Objekt<Camera>("Kamera");
			prof = new PostProcessingProfile();
			km = Objekt<KvalitaManager>();
			km.kamera = new[] { cam };
			// Stored levels 0, 1 and 2 map to Unity quality 0, 2 and 4 with matching antialiasing;
			// level 0 also turns fog off, and level 2 has one effect entry per graphics type.
			km.stupne = new[]
			{
				new KvalitaManager.Stupne { unityStupen = 0, antialiasingOverride = AntialiasingOverride.x0, fogDeaktivni = true },
				new KvalitaManager.Stupne { unityStupen = 2, antialiasingOverride = AntialiasingOverride.x2, efekty = new[] { E(Zakladni, zakl) } },
				new KvalitaManager.Stupne { unityStupen = 4, antialiasingOverride = AntialiasingOverride.x4, efekty = new[] { E(Zakladni, zakl), E(OpenGLES2, es2), E(OpenGLES3, es3, prof), E(Desktop, desk) } }
			};
			jenDesktop = new GameObject("JenDesktop");
			var kd = jenDesktop.AddComponent<KvalitaObjekt>();
			kd.omezeni = KvalitaObjekt.Omezeni.Desktop;
			obj = new GameObject("Stin");
			inv = new GameObject("StinLevny");
			var ko = obj.AddComponent<KvalitaObjekt>();
			// Stin needs level 2; below it, inv is shown in its place, as
			// KvalitaOvladani_TlacitkoNahoru checks.
			ko.minimalniStupenGrafiky = 2;
			ko.umozniZobrazeni = true;
			ko.objektInvertni = inv;
			var m = Objekt<KvalitaMaterial>("Podlaha");
			m.meshRenderer = rend = m.gameObject.AddComponent<Renderer>();
			rend.material = puvodni = new Material();
			m.novyMaterial = novy = new Material();
			// Below level 2 the renderer uses novy, and at level 2 puvodni comes back.
			m.stupenGrafiky = 2;
			nastaveni = new GameObject("Nastaveni");
			var o = Objekt<KvalitaOvladani>("Ovladani");
			ovladani = o.gameObject;
			o.schovej.aktivni = schovej;
			o.schovej.UI = new[] { nastaveni };
			// With schovej active, the settings stay hidden for 2 s after a change.
			o.schovej.cas = 2f;
			o.tlacitkoveNastaveni = o.sliderNastaveni = o.toggleNastaveni = true;
			o.kvalitaToggle = toggle = Objekt<Toggle>("Toggle", nastaveni);
			o.textHodnoty = hodnota = Objekt<Text>("Hodnota", nastaveni);
			o.kvalitaSlider = slider = Objekt<Slider>("Slider", nastaveni);
			o.nasobicRozliseni = rozliseni = Objekt<Slider>("Rozliseni", nastaveni);
			o.textRozliseni = textRozliseni = Objekt<Text>("TextRozliseni", nastaveni);
			o.extreme = extreme = Objekt<Toggle>("Extreme", nastaveni);
			nahoru = Objekt<Button>("Nahoru", nastaveni);
			dolu = Objekt<Button>("Dolu", nastaveni);
			// Persistent listeners also fire when a value is set from code, so tests drive the
			// controls by assigning isOn or value.
			Host.AddPersistentListener(nahoru.onClick, (UnityAction)o.ProvedTlacitkoNahoru);
			Host.AddPersistentListener(dolu.onClick, (UnityAction)o.ProvedTlacitkoDolu);
			Host.AddPersistentListener(slider.onValueChanged, (UnityAction)o.ProvedSlider);
			Host.AddPersistentListener(rozliseni.onValueChanged, (UnityAction)o.ProvedSliderRozliseni);
			Host.AddPersistentListener(extreme.onValueChanged, (UnityAction)o.ProvedExtreme);
			Host.AddPersistentListener(toggle.onValueChanged, (UnityAction)o.ProvedToggle);
		});
		Host.LoadFirstScene("Init");
		Host.Wait(0.1f);
	}

	[Fact]
	public void Kvalita_StupenPriStartuSceny()
	{
		Spust(2);
		// Level 2 gives Unity quality 4 with 4x antialiasing; with the default device version only
		// the ES3 entry is on, and its profile ends up on the camera's PostProcessingBehaviour.
		Assert.Equal((4, 4, true), (QualitySettings.GetQualityLevel(), QualitySettings.antiAliasing, RenderSettings.fog));
		Assert.Equal(new[] { false, false, true, false }, Zapnute);
		var pp = cam.GetComponent<PostProcessingBehaviour>();
		Assert.True(pp.enabled);
		Assert.Same(prof, pp.profile);
		// A manager kept across scene loads applies the level again in the next scene
		Object.DontDestroyOnLoad(km.gameObject);
		KvalitaSystem.instance.StupenGrafiky = 0;
		Host.RegisterScene("Level", () => { });
		SceneManager.LoadScene("Level");
		Host.Step();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void KvalitaManager_VerzeGrafikyNulaAExtreme()
	{
		Spust(2);
		// The version string picks the entry: OpenGL ES 2.0 selects the second one, and Vulkan
		// falls back to the basic one. Level 0 stores 0, sets Unity 0, turns off antialiasing and
		// fog, switches off all effects and hides the desktop-only object.
		SystemInfo.graphicsDeviceVersion = "OpenGL ES 2.0";
		km.NastavGrafiku();
		Assert.Equal(new[] { false, true, false, false }, Zapnute);
		SystemInfo.graphicsDeviceVersion = "Vulkan 1.1";
		km.NastavGrafiku();
		Assert.Equal(new[] { true, false, false, false }, Zapnute);
		km.NastavGrafiku(0);
		Assert.Equal((0, 0, 0, false), (PlayerPrefs.GetInt("grafika"), QualitySettings.GetQualityLevel(), QualitySettings.antiAliasing, RenderSettings.fog));
		Assert.Equal(new bool[4], Zapnute);
		Assert.False(cam.GetComponent<PostProcessingBehaviour>().enabled);
		Assert.Equal("0", hodnota.text);
		Assert.False(jenDesktop.activeSelf);
		// A bloom override on level 1 still leaves only the basic entry enabled.
		km.stupne[1].efekty[0].efektyOverride.bloom = Efekty.PPOverrideNastaveni.PPOverride.Aktivni;
		km.NastavGrafiku(1);
		Assert.Equal(new[] { true, false, false, false }, Zapnute);
		// Extreme at level 2 enables the desktop entry beside ES3 and shows the desktop-only
		// object; a stored 7 ends at Unity level 4.
		Spust(2, extremni: true);
		Assert.Equal(new[] { false, false, true, true }, Zapnute);
		Assert.True(jenDesktop.activeSelf);
		Spust(7);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void KvalitaOvladani_TlacitkoNahoru()
	{
		Spust(1);
		Assert.Equal("1", hodnota.text);
		Assert.Equal((false, true), (obj.activeSelf, inv.activeSelf));
		Assert.Same(novy, rend.material);
		// Going up to level 2 swaps the gated objects and restores the original material.
		Host.Press(nahoru);
		Assert.Equal("2", hodnota.text);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal((true, false), (obj.activeSelf, inv.activeSelf));
		Assert.Same(puvodni, rend.material);
	}

	[Fact]
	public void KvalitaOvladani_OmezeniNahoruDolu()
	{
		Spust(0);
		// Down at 0 stays at 0; three presses up stop at 2 and turn fog back on.
		Host.Press(dolu);
		Assert.Equal(("0", 0, false), (hodnota.text, PlayerPrefs.GetInt("grafika"), RenderSettings.fog));
		for (int i = 0; i < 3; i++) Host.Press(nahoru);
		Assert.Equal(("2", 2, true), (hodnota.text, PlayerPrefs.GetInt("grafika"), RenderSettings.fog));
		Assert.Same(puvodni, rend.material);
	}

	[Fact]
	public void KvalitaOvladani_ExtremeSVarovanim()
	{
		Spust(2);
		// The extreme toggle is usable at level 2. Turning it on stores 1, sets the static flag,
		// enables the desktop entry and shows a warning; one level down it is locked.
		Assert.True(extreme.interactable);
		extreme.isOn = true;
		Assert.Equal((1, true, true), (PlayerPrefs.GetInt("grafikaExtreme"), KvalitaManager.extreme, desk.enabled));
		Assert.Equal("<color=red>WARNING</color>\n\nYou need high-performance device", Spolecne.Dialog());
		extreme.isOn = false;
		Assert.Equal((0, false, false), (PlayerPrefs.GetInt("grafikaExtreme"), KvalitaManager.extreme, desk.enabled));
		Host.Press(dolu);
		Assert.False(extreme.interactable);
	}

	[Fact]
	public void KvalitaOvladani_NastaveniSchovanaNaCas()
	{
		Spust(1, schovej: true);
		// The settings are hidden right after the change and still hidden 1.9 s later. A held
		// touch keeps them hidden past the 2 s, and they reappear within 0.04 s of the touch
		// ending.
		Host.Press(nahoru);
		Assert.False(nastaveni.activeSelf);
		Host.Wait(1.9f);
		Assert.False(nastaveni.activeSelf);
		Host.SetTouches(new Touch { phase = TouchPhase.Stationary });
		Host.Wait(0.5f);
		Assert.False(nastaveni.activeSelf);
		Host.SetTouches();
		Host.Wait(0.04f);
		Assert.True(nastaveni.activeSelf);
	}

	[Fact]
	public void KvalitaOvladani_SliderARozliseni()
	{
		Spust(1);
		// The slider spans the three levels. A resolution of -2 is stored as is, together with its
		// text. Toggling off stores 0; after toggling on again and reactivating the controls, the
		// level is 2 and the toggle is still on.
		Assert.Equal((0f, 2f, 1f), (slider.minValue, slider.maxValue, slider.value));
		slider.value = 2;
		Assert.Equal((2, 4), (PlayerPrefs.GetInt("grafika"), QualitySettings.GetQualityLevel()));
		rozliseni.value = -2;
		Assert.Equal((-2, "1280 x 720"), (PlayerPrefs.GetInt("grafikaRozliseni"), textRozliseni.text));
		toggle.isOn = true;
		toggle.isOn = false;
		Assert.Equal(0, PlayerPrefs.GetInt("grafika"));
		toggle.isOn = true;
		ovladani.SetActive(false);
		ovladani.SetActive(true);
		Assert.Equal((2, true), (PlayerPrefs.GetInt("grafika"), toggle.isOn));
	}
}
