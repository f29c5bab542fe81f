/*
 * UI controls (buttons, a toggle, a slider, an extreme toggle and a resolution slider) that change
 * the graphics level in KvalitaSystem. After each change they make KvalitaManager reapply its
 * settings and re-run every collected KvalitaObjekt and KvalitaMaterial. The flags muzuNastavit
 * and muzuExtreme block the handlers while OnEnable writes current values into the controls. Each
 * change also hides the chosen UI objects for a while through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class KvalitaOvladani : MonoBehaviour
{
    [System.Serializable]
    public class Schovej
    {
        [Space]
        public bool aktivni;

        [Space]
        public GameObject[] UI;

        [Space]
        [Tooltip("Jak dlouho je schovany")]
        [Range(1.0f, 6.0f)]
        public float cas = 3.0f;
    }

    [Space]
    [Tooltip("Schovam na chvilku pri zmene")]
    public Schovej schovej;

    [Header("Tlacitkove nastaveni")]
    public bool tlacitkoveNastaveni;
    public Text textHodnoty;

    [Header("Toggle nastaveni")]
    public bool toggleNastaveni;
    public Toggle kvalitaToggle;

    [Header("Slider nastaveni")]
    public bool sliderNastaveni;
    [Tooltip("Slider nastavi automaticky podle poctu stupnu grafiky")]
    public Slider kvalitaSlider;

    [Header("Extreme - Destkop pro mobil")]
    public Toggle extreme;

    [Header("Nasobic rozliseni")]
    [Tooltip("Vse se nastavi samo")]
    public Slider nasobicRozliseni;
    public Text textRozliseni;

    /// <summary>
    /// Setting a Toggle's isOn or a Slider's value raises its change event. These flags are held
    /// false while OnEnable does that, so the handlers ignore the event.
    /// </summary>
    bool muzuNastavit = false;
    bool muzuExtreme = false;

    KvalitaManager kvalitaManager;

    /// <summary>
    /// Accumulated over calls to NajdiKomponenty rather than replaced each time, see there.
    /// </summary>
    List<KvalitaObjekt> kObjekty = new List<KvalitaObjekt>();
    List<KvalitaMaterial> mObjekty = new List<KvalitaMaterial>();

    /// <summary>
    /// Restarting the coroutine reuses the hidden-UI list, see NastaveniSchovej.
    /// </summary>
    public void ProvedTlacitkoNahoru()
    {
        ProvedTlacitko(1);

        ZobrazExtremeToggle();

        if (nastaveniSchovejCoroutine != null)
        {
            StopCoroutine(nastaveniSchovejCoroutine);
        }
        nastaveniSchovejCoroutine = StartCoroutine(NastaveniSchovej());
    }

    public void ProvedTlacitkoDolu()
    {
        ProvedTlacitko(-1);

        ZobrazExtremeToggle();

        if (nastaveniSchovejCoroutine != null)
        {
            StopCoroutine(nastaveniSchovejCoroutine);
        }
        nastaveniSchovejCoroutine = StartCoroutine(NastaveniSchovej());
    }

    public void ProvedToggle()
    {
        if (muzuNastavit)
        {
            NajdiKomponenty();

            if (kvalitaToggle.isOn)
            {
                // On means the highest level, off means level 0.
                KvalitaSystem.instance.StupenGrafiky = KvalitaSystem.instance.PocetStupnuGrafiky;
            }
            else
            {
                KvalitaSystem.instance.StupenGrafiky = 0;
            }

            if (kvalitaManager != null)
            {
                kvalitaManager.NastavGrafiku();
            }

            OkamziteNastav();

            ZobrazExtremeToggle();

            if (nastaveniSchovejCoroutine != null)
            {
                StopCoroutine(nastaveniSchovejCoroutine);
            }
            nastaveniSchovejCoroutine = StartCoroutine(NastaveniSchovej());
        }
    }

    public void ProvedSlider()
    {
        if (muzuNastavit)
        {
            NajdiKomponenty();

            // Whole numbers are forced in OnEnable, so the cast loses nothing.
            KvalitaSystem.instance.StupenGrafiky = (int)kvalitaSlider.value;

            if (kvalitaManager != null)
            {
                kvalitaManager.NastavGrafiku();
            }

            OkamziteNastav();

            ZobrazExtremeToggle();

            if (nastaveniSchovejCoroutine != null)
            {
                StopCoroutine(nastaveniSchovejCoroutine);
            }
            nastaveniSchovejCoroutine = StartCoroutine(NastaveniSchovej());
        }
    }

    public void ProvedExtreme()
    {
        if (muzuExtreme)
        {
            NajdiKomponenty();

            // The stored preference, not extreme.isOn, decides the new state; the dialog is shown
            // only when switching on.
            if (PlayerPrefs.GetInt("grafikaExtreme") == 1)
            {
                PlayerPrefs.SetInt("grafikaExtreme", 0);

                KvalitaManager.extreme = false;
            }
            else
            {
                PlayerPrefs.SetInt("grafikaExtreme", 1);

                KvalitaManager.extreme = true;

                DialogManager.instance.ZobrazDialog(GUILokalizaceManager.instance.LokalizaceExtreme(), 3.0f);
            }

            if (kvalitaManager != null)
            {
                kvalitaManager.NastavGrafiku();
            }

            OkamziteNastav();

            if (nastaveniSchovejCoroutine != null)
            {
                StopCoroutine(nastaveniSchovejCoroutine);
            }
            nastaveniSchovejCoroutine = StartCoroutine(NastaveniSchovej());
        }
    }

    public void ProvedSliderRozliseni()
    {
        if (muzuNastavit)
        {
            // The multiplier, from -4 to 0, is saved and passed on to KvalitaSystem.
            PlayerPrefs.SetInt("grafikaRozliseni", (int)nasobicRozliseni.value);
            KvalitaSystem.instance.NastavRozliseni((int)nasobicRozliseni.value);

            NastavitRozliseniText();
        }
    }

    void NastavitRozliseniText()
    {
        if (textRozliseni != null)
        {
            // Shows Screen.currentResolution.
            textRozliseni.text = Screen.currentResolution.width.ToString() + " x " + Screen.currentResolution.height.ToString();
        }
    }

    void ProvedTlacitko(int zmena)
    {
        NajdiKomponenty();

        // Starts from the value saved under "grafika" and clamps to 0..PocetStupnuGrafiky, e.g.
        // saved 3 with a count of 3 plus one gives 3.
        int nova = PlayerPrefs.GetInt("grafika") + zmena;
        nova = Mathf.Clamp(nova, 0, KvalitaSystem.instance.PocetStupnuGrafiky);

        KvalitaSystem.instance.StupenGrafiky = nova;
        NastavGrafikuText();

        if (kvalitaManager != null)
        {
            kvalitaManager.NastavGrafiku();
        }

        OkamziteNastav();
    }

    void NastavGrafikuText()
    {
        if (textHodnoty != null)
        {
            textHodnoty.text = KvalitaSystem.instance.StupenGrafiky.ToString();
        }
    }

    /// <summary>
    /// Null entries are components destroyed since they were collected.
    /// </summary>
    void OkamziteNastav()
    {
        foreach (KvalitaObjekt obj in kObjekty)
        {
            if (obj != null)
            {
                obj.Proved();
            }
        }

        foreach (KvalitaMaterial mat in mObjekty)
        {
            if (mat != null)
            {
                mat.Proved();
            }
        }
    }

    bool initUI = false;
    List<GameObject> zobrazeneUI = new List<GameObject>();

    Coroutine nastaveniSchovejCoroutine;
    /// <summary>
    /// The first run records which UI objects are active and hides them. It waits in real time,
    /// unaffected by timeScale, then until no touch or left mouse button is held, then reactivates
    /// them and clears the record.
    /// </summary>
    IEnumerator NastaveniSchovej()
    {
        if (schovej.aktivni)
        {
            // A restart after StopCoroutine finds initUI still true, so it reuses the list
            // captured before the objects were hidden; recapturing now would find them inactive.
            if (!initUI)
            {
                foreach (GameObject ui in schovej.UI)
                {
                    if (ui.activeSelf)
                    {
                        zobrazeneUI.Add(ui);
                    }
                }

                initUI = true;
            }

            foreach (GameObject ui in zobrazeneUI)
            {
                ui.SetActive(false);
            }

            yield return new WaitForSecondsRealtime(schovej.cas);
            yield return new WaitWhile(() => Input.touchCount > 0);
            yield return new WaitWhile(() => Input.GetMouseButton(0));

            foreach (GameObject ui in zobrazeneUI)
            {
                ui.SetActive(true);
            }

            initUI = false;
            zobrazeneUI.Clear();
        }
        else
        {
            yield return null;
        }
    }

    void Awake()
    {
        NajdiKomponenty();
    }

    void Start()
    {
        ZobrazExtremeToggle();
    }

    /// <summary>
    /// Public because KvalitaManager.NastavGrafiku calls it after forcing a level.
    /// </summary>
    public void OnEnable()
    {
        if (tlacitkoveNastaveni)
        {
            NastavGrafikuText();
        }

        if (toggleNastaveni)
        {
            muzuNastavit = false; //Workaround na nastaveni

            // The toggle is on only at the highest level, matching ProvedToggle.
            if (KvalitaSystem.instance.StupenGrafiky == KvalitaSystem.instance.PocetStupnuGrafiky)
            {
                kvalitaToggle.isOn = true;
            }
            else
            {
                kvalitaToggle.isOn = false;
            }

            muzuNastavit = true;
        }

        if (sliderNastaveni && KvalitaSystem.instance != null)
        {
            kvalitaSlider.minValue = 0;
            kvalitaSlider.maxValue = KvalitaSystem.instance.PocetStupnuGrafiky;
            kvalitaSlider.wholeNumbers = true;

            muzuNastavit = false; //Workaround na nastaveni

            kvalitaSlider.value = KvalitaSystem.instance.StupenGrafiky;

            muzuNastavit = true;
        }

        if (extreme != null)
        {
            muzuExtreme = false; //Workaround na nastaveni

            extreme.isOn = (PlayerPrefs.GetInt("grafikaExtreme") == 1) ? true : false;

            muzuExtreme = true;
        }

        if (nasobicRozliseni != null)
        {
            // Same range as ProvedSliderRozliseni stores.
            nasobicRozliseni.minValue = -4;
            nasobicRozliseni.maxValue = 0;
            nasobicRozliseni.wholeNumbers = true;

            muzuNastavit = false; //Workaround na nastaveni

            nasobicRozliseni.value = PlayerPrefs.GetInt("grafikaRozliseni");

            muzuNastavit = true;

            NastavitRozliseniText();
        }
    }

    /// <summary>
    /// Runs in the editor, so the slider limits are already right before play.
    /// </summary>
    void OnValidate()
    {
        if (kvalitaSlider != null)
        {
            kvalitaSlider.minValue = 0;
            kvalitaSlider.wholeNumbers = true;
        }

        if (nasobicRozliseni != null)
        {
            nasobicRozliseni.minValue = -4;
            nasobicRozliseni.maxValue = 0;
            nasobicRozliseni.wholeNumbers = true;
        }
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so objects hidden by a KvalitaObjekt would
    /// not be found again. Adding to the existing lists keeps those found earlier, and Distinct
    /// removes the repeats.
    /// </summary>
    void NajdiKomponenty()
    {
        kvalitaManager = FindObjectOfType<KvalitaManager>();

        kObjekty.AddRange(FindObjectsOfType<KvalitaObjekt>());
        List<KvalitaObjekt> unikatniObjekty = kObjekty.Distinct().ToList();
        kObjekty.Clear();
        kObjekty.AddRange(unikatniObjekty);

        // Removes entries for components that have been destroyed.
        for (int i = 0; i < kObjekty.Count; i++)
        {
            if (kObjekty[i] == null)
            {
                kObjekty.RemoveAt(i);
            }
        }

        mObjekty.AddRange(FindObjectsOfType<KvalitaMaterial>());
        List<KvalitaMaterial> unikatniMaterialy = mObjekty.Distinct().ToList();
        mObjekty.Clear();
        mObjekty.AddRange(unikatniMaterialy);

        for (int i = 0; i < mObjekty.Count; i++)
        {
            if (mObjekty[i] == null)
            {
                mObjekty.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Reads the current level's entry in KvalitaManager.stupne. The extreme toggle is usable only
    /// if that level has a Desktop set; otherwise it is disabled and switched off.
    /// </summary>
    void ZobrazExtremeToggle()
    {
        if (extreme != null)
        {
            NajdiKomponenty();

            bool maDesktopEfekty = false;
            if (kvalitaManager != null)
            {
                foreach (KvalitaManager.Stupne.Efekty efekt in kvalitaManager.stupne[KvalitaSystem.instance.StupenGrafiky].efekty)
                {
                    if (efekt.typGrafiky == KvalitaManager.Stupne.Efekty.TypGrafiky.Desktop)
                    {
                        maDesktopEfekty = true;
                        break;
                    }
                }
            }

            if (maDesktopEfekty)
            {
                extreme.interactable = true;
            }
            else
            {
                extreme.interactable = false;
                extreme.isOn = false;
            }
        }
    }
}
