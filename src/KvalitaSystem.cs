/*
 * Chooses a graphics level and keeps it in PlayerPrefs. Awake loads the stored level, takes the
 * highest tier index from defaultniGrafika and counts launches, dropping the level to 0 after
 * pocetNezdaru launches without BezpecnaKvalitaProsla being called. Init, called separately, swaps
 * in the Apple table on iOS or tvOS and runs one-time hardware detection. That detection walks the
 * tier table, clamps the result per platform and stores the tier's level before KvalitaManager is
 * asked to apply it. Start records the starting screen size so NastavRozliseni can restore it or
 * step down to fixed sizes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class KvalitaSystem : MonoBehaviour
{
    /// <summary>
    /// Static copy of unityQualitySettings, filled by Init so it can be read without an instance.
    /// </summary>
    public static bool _unityQualitySettings = false;

    [System.Serializable]
    public class RozsahKvality
    {
        [Space]
        [Tooltip("Shield ma prednost pred Android TV")]
        [Range(0, 5)] public int shield;
        [Range(0, 5)] public int androidTV;
        [Range(0, 5)] public int appleTV;
        [Range(0, 5)] public int desktop;
        [Range(0, 5)] public int oculusGO; // Neimplementovat (nejak restriktivni, spise uz ided del Mobile)
    }

    /// <summary>
    /// Per-platform bounds on the detected tier index, applied through ClampDosazenyStupen;
    /// oculusGO is not read in this class.
    /// </summary>
    [Space] public RozsahKvality minimum;
    public RozsahKvality maximum;

    [System.Serializable]
    public class BezpeznaKvalita
    {
        [Space] public bool aktivni;
        [Tooltip("Kolikrat byla aplikace spustena, ale nedosla k zavolani pozadovane metody")]
        [Range(1, 3)] public int pocetNezdaru = 1;
    }

    [Space] [Tooltip("Kdyz se nespusti spravne, resetuje grafiku na nulu (musim zavolat potvrzovaci metodu nebo nekam vlozit: KvalitaSystemBezpecna.cs)")] public BezpeznaKvalita bezpecnaKvalita;

    [System.Serializable]
    public class Benchmark
    {
        [Space] public bool aktivni;
        [Space]
        [Tooltip("Funguje pouze na Daydream VR spusteny z Home (nebo kde se hned vi, ze to je VR), protoze jenom tam uz vim, ze to je VR. Jinak se aktivuje az pozdeji")] public bool VR;
        [Space] public string scena = "Benchmark";
    }

    public Benchmark benchmark;

    [Space]
    [Tooltip("Jaka bude grafika pri prvnim spusteni")] public DefaultniGrafika[] defaultniGrafika;
    [Tooltip("Apply maji 2 jadra a 1000MB ram - Nepovinne")] public DefaultniGrafika[] defaultniGrafikaApple;

    /// <summary>
    /// Awake overwrites this with the table length minus one, so it holds the highest tier index,
    /// not a count; an empty table gives -1.
    /// </summary>
    private int pocetStupnuGrafiky = 5;

    public enum PozadavkyCpu
    {
        MHZ_1000, MHZ_1400, MHZ_2000, MHZ_2400,
    }

    public enum PozadavkyJadra
    {
        _1, _2, _4, _8,
    }

    public enum PozadavkyRam
    {
        MB_900, MB_1400, MB_2000, MB_2400,
    }

    [System.Serializable]
    public class DefaultniGrafika
    {
        [Space]
        [Tooltip("Vysledek stupne detekce se nepouzije (zustava nejnizsi)\nHodi se, kdyz musim mit stupne, ale nechci nejake pouzit, i kdyz hardware na to staci")] public bool nedetekuj = false;

        [Header("Minimalni pozadavky")]
        public PozadavkyCpu pozadavkyCPU;

        public PozadavkyJadra pozadavkyCPUJadra;

        public PozadavkyRam pozadavkyRAM;

        [Header("Nastavena grafika")]
        [Tooltip("Prirazeny stupen grafiky (obvykle se postupne zvysuje)")]
        [Range(0, 5)] public int mobilniGrafika; // Android, iOS, (tv a shield)

        [Tooltip("Prirazeny stupen grafiky (obvykle se postupne zvysuje)")]
        [Range(0, 5)] public int desktopGrafika;
        [Space] public string popis = string.Empty;
    }

    private int grafika; // Hlavne nez spustim benchmark

    public int PocetStupnuGrafiky
    {
        get { return pocetStupnuGrafiky; }
        set { pocetStupnuGrafiky = value; }
    }

    /// <summary>
    /// Writing the level also stores it under the "grafika" key, which Awake reads back on the next
    /// launch.
    /// </summary>
    public int StupenGrafiky
    {
        get { return grafika; }
        set
        {
            grafika = value;
            PlayerPrefs.SetInt("grafika", value);
        }
    }

    public static bool _init;
    public static KvalitaSystem instance;

    /// <summary>
    /// The done flag is set before the scene loads, so TestProvadeniBenchmarku returns false from
    /// then on even if the benchmark scene never completes.
    /// </summary>
    public void ProvedBenchmark()
    {
        PlayerPrefs.SetInt("benchmarkProveden", 1);
        SceneManager.LoadScene(benchmark.scena);
    }

    /// <summary>
    /// The benchmark is offered only when enabled, not yet run, and the device is neither a Shield
    /// nor a TV.
    /// </summary>
    public bool TestProvadeniBenchmarku()
    {
        if (benchmark.aktivni == false)
        {
            return false;
        }

        if (PlayerPrefs.GetInt("benchmarkProveden") == 1)
        {
            return false;
        }

        if (PlatformyManager.MamShield)
        {
            return false;
        }

        if (PlatformyManager.MamTV)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Once this key exists, TestBezpecneKvality stops counting launches for good.
    /// </summary>
    public void BezpecnaKvalitaProsla()
    {
        PlayerPrefs.SetInt("bezpecnaKvalita_prosla", 1);
    }

    /// <summary>
    /// 0 restores the size captured in Start; -1 to -4 pick fixed 16:9 fullscreen sizes, for
    /// example -2 gives 1280x720; any other value changes nothing but is still logged.
    /// </summary>
    public void NastavRozliseni(int stupen)
    {
        if (stupen == 0)
        {
            // Needs Start to have run first; before that rozliseniPuvodni is still zero by zero.
            Screen.SetResolution(rozliseniPuvodni.x, rozliseniPuvodni.y, true);
            print("KS: 100%");
        }
        else if (stupen == -1)
        {
            Screen.SetResolution(1920, 1080, true);
            print("KS: 80%");
        }
        else if (stupen == -2)
        {
            Screen.SetResolution(1280, 720, true);
            print("KS: 70%");
        }
        else if (stupen == -3)
        {
            Screen.SetResolution(1024, 576, true);
            print("KS: 60%");
        }
        else if (stupen == -4)
        {
            Screen.SetResolution(800, 450, true);
            print("KS: 50%");
        }
        // Screen.SetResolution takes effect only after the current frame, so this log can still
        // show the previous mode.
        print("KvalitaSystem: Rozliseni [ " + Screen.currentResolution.ToString() + " ]");
    }

    private Vector2Int rozliseniPuvodni;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);

        // A missing key reads as 0, the lowest level.
        StupenGrafiky = PlayerPrefs.GetInt("grafika");
        PocetStupnuGrafiky = defaultniGrafika.Length - 1;
        // Runs after the stored level is loaded, so a fallback to 0 here overrides it.
        TestBezpecneKvality();
    }

    private void Start()
    {
        // Captured before any resolution change in this method, so it is the size the app started
        // with.
        rozliseniPuvodni = new Vector2Int(Screen.width, Screen.height);

        // Only a negative stored value changes the size; 0 or a missing key keeps the starting
        // size.
        int grafikaRozliseni = PlayerPrefs.GetInt("grafikaRozliseni");
        if (grafikaRozliseni < 0)
        {
            NastavRozliseni(grafikaRozliseni);
        }
    }

    /// <summary>
    /// With pocetNezdaru 1, the first launch reads count 0, skips the fallback and stores 1; if
    /// nothing confirms, the second launch reads 1, shows the dialog, sets level 0 and marks the
    /// check passed. DialogManager and GUILokalizaceManager must exist when this runs from Awake.
    /// </summary>
    private void TestBezpecneKvality()
    {
        if (bezpecnaKvalita.aktivni && PlayerPrefs.HasKey("bezpecnaKvalita_prosla") == false)
        {
            if (PlayerPrefs.GetInt("bezpecnaKvalita_pocetSpusteni") >= bezpecnaKvalita.pocetNezdaru)
            {
                FindObjectOfType<DialogManager>().ZobrazDialog(FindObjectOfType<GUILokalizaceManager>().LokalizaceBezpecnaKvalitaSnizeno(), 4f, 300f, false, null, true, null, false);
                StupenGrafiky = 0;
                BezpecnaKvalitaProsla();
                print("KvalitaSystem: Nastal nejaky problem, snizuji kvalitu na minimum");
            }

            PlayerPrefs.SetInt("bezpecnaKvalita_pocetSpusteni", PlayerPrefs.GetInt("bezpecnaKvalita_pocetSpusteni") + 1);
            // Written at once, so a launch that crashes before a normal quit is still counted.
            PlayerPrefs.Save();
        }
    }

    [Space] [Tooltip("Bude pouzivat Quality Settings od Unity\nMuze byt nastaveno mene, ale nebude se zvedat vys")] public bool unityQualitySettings = true;

    /// <summary>
    /// The Apple table replaces the default only when it has entries, and before detection so
    /// detection walks the chosen table; PocetStupnuGrafiky keeps the length measured in Awake.
    /// _init is set only after KvalitaManager has been called.
    /// </summary>
    public void Init()
    {
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.tvOS))
        {
            if (defaultniGrafikaApple.Length > 0)
            {
                defaultniGrafika = defaultniGrafikaApple;
            }
        }

        PrvniSpusteni();

        _unityQualitySettings = unityQualitySettings;

        KvalitaManager kvalita = FindObjectOfType<KvalitaManager>();
        if (kvalita != null)
        {
            kvalita.NastavGrafiku(-1);
        }

        _init = true;
    }

    private void PrvniSpusteni()
    {
        // Runs until the flag at the end is stored; after that the level restored in Awake stands.
        if (PlayerPrefs.GetInt("prvniSpusteni_grafika") != 1)
        {
            int dosazenyStupen = 0;

            int cpu = SystemInfo.processorFrequency;
            print("KvalitaSystem CPU: " + cpu);
            int jadra = SystemInfo.processorCount;
            print("KvalitaSystem CPU Jadra: " + jadra);
            int ram = SystemInfo.systemMemorySize;
            print("KvalitaSystem RAM: " + ram);

            // The loop stops at the first tier the hardware fails, so if tiers 0 and 1 pass and 2
            // fails, the result is 1 even if 3 would pass. A passing tier marked nedetekuj leaves
            // the previous index in place.
            for (int i = 0; i < defaultniGrafika.Length; i++)
            {
                bool vyhovujeStupni = ZjisteniHardwaru(defaultniGrafika[i].pozadavkyCPU, cpu, defaultniGrafika[i].pozadavkyCPUJadra, jadra, defaultniGrafika[i].pozadavkyRAM, ram);

                if (vyhovujeStupni)
                {
                    if (defaultniGrafika[i].nedetekuj == false)
                    {
                        dosazenyStupen = i;
                    }
                }
                else
                {
                    break;
                }
            }

            // The clamped value is a tier index; the level actually stored is that tier's
            // desktopGrafika or mobilniGrafika.
            if (PlatformyManager.MamDesktop)
            {
                dosazenyStupen = ClampDosazenyStupen(dosazenyStupen, minimum.desktop, maximum.desktop);

                // A minimum past the table takes its last tier; an empty table gives level 0.
                StupenGrafiky = defaultniGrafika.Length == 0 ? 0 : defaultniGrafika[Mathf.Min(dosazenyStupen, defaultniGrafika.Length - 1)].desktopGrafika;
            }
            else
            {
                // Shield is tested before the TV branch; phones, and TVs on platforms other than
                // tvOS or Android, get no clamp.
                if (PlatformyManager.MamShield)
                {
                    dosazenyStupen = ClampDosazenyStupen(dosazenyStupen, minimum.shield, maximum.shield);
                }
                else if (PlatformyManager.MamTV)
                {
                    if (Application.platform == RuntimePlatform.tvOS)
                    {
                        dosazenyStupen = ClampDosazenyStupen(dosazenyStupen, minimum.appleTV, maximum.appleTV);
                    }
                    else if (Application.platform == RuntimePlatform.Android)
                    {
                        dosazenyStupen = ClampDosazenyStupen(dosazenyStupen, minimum.androidTV, maximum.androidTV);
                    }
                }

                if (defaultniGrafika.Length == 0)
                {
                    StupenGrafiky = 0;
                }
                else
                {
                    // Mathf.Min keeps an index past the table on the last tier, so a minimum of 4
                    // with three tiers uses index 2.
                    StupenGrafiky = defaultniGrafika[Mathf.Min(dosazenyStupen, defaultniGrafika.Length - 1)].mobilniGrafika;
                }
            }

            print("KvalitaSystem: Nastavuji defaultni grafiku, stupen: " + dosazenyStupen.ToString());
            PlayerPrefs.SetInt("prvniSpusteni_grafika", 1); // Nastavuji jen jednou
        }
    }

    /// <summary>
    /// Equal bounds pin the result regardless of detection, so bounds 2 and 2 give 2 and the
    /// default 0 and 0 give 0. Otherwise a value below the minimum is raised and one above the
    /// maximum lowered, so 4 with bounds 0 to 3 gives 3.
    /// </summary>
    private int ClampDosazenyStupen(int dosazenyStupen, int minimum, int maximum)
    {
        if (minimum == maximum)
        {
            dosazenyStupen = maximum;
        }
        else
        {
            if (minimum > dosazenyStupen)
            {
                dosazenyStupen = minimum;
            }
            else if (maximum < dosazenyStupen)
            {
                dosazenyStupen = maximum;
            }
        }

        return dosazenyStupen;
    }

    /// <summary>
    /// Each enum value maps to one threshold, and a tier passes only when all three reported values
    /// reach theirs. For example, MHZ_1400, _4 and MB_2000 pass with 1800 MHz, 8 cores and 3000 MB,
    /// but fail with 2 cores.
    /// </summary>
    private bool ZjisteniHardwaru(PozadavkyCpu cpu, int cpuMhz, PozadavkyJadra jadra, int jadraPocet, PozadavkyRam ram, int ramMB)
    {
        bool cpuOk = false;

        // With a reported frequency of 0, only cores and RAM decide the tier.
        if (cpuMhz == 0) // Desktopy, mobile dosahne minima ram, nebo cpu
        {
            cpuOk = true;
        }
        else if (cpu == PozadavkyCpu.MHZ_1000 && cpuMhz >= 1000)
        {
            cpuOk = true;
        }
        else if (cpu == PozadavkyCpu.MHZ_1400 && cpuMhz >= 1400)
        {
            cpuOk = true;
        }
        else if (cpu == PozadavkyCpu.MHZ_2000 && cpuMhz >= 2000)
        {
            cpuOk = true;
        }
        else if (cpu == PozadavkyCpu.MHZ_2400 && cpuMhz >= 2400)
        {
            cpuOk = true;
        }

        bool cpuJadraOk = false;

        if (jadra == PozadavkyJadra._1 && jadraPocet >= 1)
        {
            cpuJadraOk = true;
        }
        else if (jadra == PozadavkyJadra._2 && jadraPocet >= 2)
        {
            cpuJadraOk = true;
        }
        else if (jadra == PozadavkyJadra._4 && jadraPocet >= 4)
        {
            cpuJadraOk = true;
        }
        else if (jadra == PozadavkyJadra._8 && jadraPocet >= 8)
        {
            cpuJadraOk = true;
        }

        bool ramOk = false;

        // On WebGL the RAM check always passes, whatever is reported.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            ramOk = true;
        }
        else if (ram == PozadavkyRam.MB_900 && ramMB >= 900)
        {
            ramOk = true;
        }
        else if (ram == PozadavkyRam.MB_1400 && ramMB >= 1400)
        {
            ramOk = true;
        }
        else if (ram == PozadavkyRam.MB_2000 && ramMB >= 2000)
        {
            ramOk = true;
        }
        else if (ram == PozadavkyRam.MB_2400 && ramMB >= 2400)
        {
            ramOk = true;
        }

        if ((cpuOk == true) && (ramOk == true) && (cpuJadraOk == true))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// After a one-second real-time wait, raises every maximum except oculusGO to 5, so the equal 0
    /// and 0 bounds of a fresh component do not pin each platform to tier 0.
    /// </summary>
    private void Reset()
    {
        StartCoroutine(ResetCoroutine());
    }

    private IEnumerator ResetCoroutine()
    {
        yield return new WaitForSecondsRealtime(1);
        maximum.shield = 5;
        maximum.androidTV = 5;
        maximum.appleTV = 5;
        maximum.desktop = 5;
    }

    /// <summary>
    /// Values OnValidate copies into minimum once; it then sets shieldMinimum to -1 so that later
    /// validations leave minimum alone.
    /// </summary>
    [HideInInspector]
    public int shieldMinimum;
    [HideInInspector]
    public int androidTVMinimum;
    [HideInInspector]
    public int appleTVMinimum;
    [HideInInspector]
    public int desktopMinimum;

    private void OnValidate()
    {
        StartCoroutine(OnValidateCoroutine());
    }

    /// <summary>
    /// The copy happens one second after validation and only while shieldMinimum is not -1.
    /// </summary>
    private IEnumerator OnValidateCoroutine()
    {
        yield return new WaitForSecondsRealtime(1);
        if ((shieldMinimum != -1))
        {
            minimum.shield = shieldMinimum;
            minimum.androidTV = androidTVMinimum;
            minimum.appleTV = appleTVMinimum;
            minimum.desktop = desktopMinimum;
            shieldMinimum = -1;
        }
    }
}
