/*
 * Applies one graphics quality level to the current scene. It picks a Stupne entry by the level
 * stored in KvalitaSystem and sets Unity's quality level, antialiasing and fog. It then switches
 * off every effect component listed under any level and turns on the effect set that fits the
 * device, along with its post-processing profile on the listed cameras. Start applies the level
 * once KvalitaSystem reports it is initialised, OnLevelWasLoaded resets the per-scene state and
 * applies it again, and KvalitaOvladani calls NastavGrafiku after every user change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;

public class KvalitaManager : MonoBehaviour
{
    /// <summary>
    /// Static, so KvalitaObjekt and KvalitaOvladani read and write it without a reference. Awake
    /// loads it from the PlayerPrefs key "grafikaExtreme". While it is true, Desktop effect sets
    /// are chosen on any platform.
    /// </summary>
    public static bool extreme = false;

    [System.Serializable]
    public class DebugKM
    {
        [Space]
        public bool deaktivuj;

        public bool desktop;
    }

    [Space]
    public DebugKM debug;

    [Space]
    public Stupne[] stupne;

    [System.Serializable]
    public class Stupne
    {
        [Header("Nastaveni")]
        [Tooltip("Jake nastaveni se vezme z Unity Quality Settings")]
        [Range(0, 5)]
        public int unityStupen;
        /// <summary>
        /// Vypnuto keeps whatever antialiasing the Unity quality level set; x0, x2, x4 and x8 write
        /// 0, 2, 4 and 8 in NastavAA.
        /// </summary>
        public AntialiasingOverride antialiasingOverride;
        /// <summary>
        /// True forces fog off; false puts back the scene's own fog value captured in
        /// NastavGrafiku.
        /// </summary>
        public bool fogDeaktivni;

        [Space]
        public Efekty[] efekty;

        public enum AntialiasingOverride { Vypnuto, x0, x2, x4, x8 }

        [System.Serializable]
        public class Efekty
        {
            [Space]
            public TypGrafiky typGrafiky;

            [Header("Postprocess")]
            public PostProcessingProfile profil;
            [Space]
            public PPOverrideNastaveni efektyOverride;

            [Space]
            [Tooltip("Aktivuje jakykoliv Monobehaviour")]
            public MonoBehaviour[] aktivniEfekty;

            public enum TypGrafiky { Zakladni, Desktop, OpenGLES2, OpenGLES3 }

            [System.Serializable]
            public class PPOverrideNastaveni
            {
                [Space]
                public PPOverride ambientOcclusion;
                public PPOverride bloom;
                public PPOverride colorGrading;
                public PPOverride grain;
                public PPOverride vignette;
                
                /// <summary>
                /// Vypnuto leaves the profile's own enabled flag as it is; Aktivni and Deaktivni
                /// force it on or off.
                /// </summary>
                public enum PPOverride { Vypnuto, Aktivni, Deaktivni }
            }
        }

        [Space]
        public string popis = string.Empty;
    }

    [Space]
    [Tooltip("Pouze pro Postprocess profil\nVice pro VR nebo zpetne zrcatka")]
    public Camera[] kamera;

    bool init = false;
    /// <summary>
    /// Becomes true after NastavGrafiku has run in this scene. Start skips the work while it is
    /// true, and OnLevelWasLoaded clears it.
    /// </summary>
    public bool Init
    {
        get
        {
            return init;
        }
        set
        {
            init = value;
        }
    }

    bool puvodniNastaveniFog = false;
    bool fogZjisten = false;

    /// <summary>
    /// A vynucena of 0 or more is first stored as the level in KvalitaSystem, and a
    /// KvalitaOvladani's OnEnable is re-run so its controls show that level; -1 keeps the stored
    /// level. Effects of every level are disabled before the chosen ones are enabled, which is what
    /// turns off the previous level's effects.
    /// </summary>
    public void NastavGrafiku(int vynucena = -1)
    {
        if (debug.deaktivuj && Application.isEditor) { return; }

        if (vynucena >= 0)
        {
            KvalitaSystem.instance.StupenGrafiky = vynucena;

            KvalitaOvladani ovladani = FindObjectOfType<KvalitaOvladani>();
            if (ovladani != null)
            {
                ovladani.OnEnable();
            }
        }

        // The scene's own fog setting is captured once so a level with fogDeaktivni can later be
        // undone back to it; OnLevelWasLoaded resets the flag so a new scene is re-read.
        if (!fogZjisten)
        {
            fogZjisten = true;

            puvodniNastaveniFog = RenderSettings.fog;
        }

        // With no levels configured nothing is changed, but Init is still set.
        if (stupne.Length > 0)
        {
            if (!Application.isEditor)
            {
                debug.desktop = false;
            }

            Stupne stupenNastaveni = VratSpravnyStupen(vynucena);

            // Runs before NastavAA in AktivujSpravneEfekty, so the antialiasing override is
            // written after the quality level's own value.
            NastavUnityKvalitu(stupenNastaveni);

            DeaktivaceVsechEfektu();

            AktivujSpravneEfekty(stupenNastaveni);
        }

        Init = true;
    }

    Stupne VratSpravnyStupen(int vynucena)
    {
        // -1 reads the level from KvalitaSystem; any other value was already stored there and is
        // used directly, e.g. vynucena 2 selects stupne[2].
        int rucniStupen = (vynucena == -1) ? KvalitaSystem.instance.StupenGrafiky : vynucena;

        // Values above PocetStupnuGrafiky are lowered to it, e.g. level 7 with a count of 4 reads
        // stupne[4].
        if (rucniStupen > KvalitaSystem.instance.PocetStupnuGrafiky)
        {
            rucniStupen = KvalitaSystem.instance.PocetStupnuGrafiky;
        }

        return stupne[rucniStupen];
    }

    void NastavUnityKvalitu(Stupne stupenNastaveni)
    {
        // SetQualityLevel's second argument false leaves Unity's expensive changes unapplied.
        if (KvalitaSystem._unityQualitySettings)
        {
            QualitySettings.SetQualityLevel(stupenNastaveni.unityStupen, false);
        }
    }

    /// <summary>
    /// For each camera, a null set or a set without a profile disables the behaviour and clears its
    /// profile. Otherwise the profile is assigned and the five overrides are written into it, with
    /// the same result on every pass.
    /// </summary>
    void NastavProfil(Stupne.Efekty efekty)
    {
        if (kamera != null && kamera.Length > 0)
        {
            foreach (Camera cam in kamera)
            {
                PostProcessingBehaviour ppBehaviour = cam.GetComponent<PostProcessingBehaviour>();

                // Null comes from AktivujSpravneEfekty when the level has no effect sets.
                if (efekty == null)
                {
                    if (ppBehaviour != null)
                    {
                        ppBehaviour.enabled = false;
                        ppBehaviour.profile = null;
                    }
                    continue;
                }
                else
                {
                    PostProcessingProfile prof = efekty.profil;

                    if (efekty != null && prof != null)
                    {
                        if (ppBehaviour == null)
                        {
                            // A newly added component is enabled by default, so only the profile
                            // needs setting.
                            ppBehaviour = cam.gameObject.AddComponent<PostProcessingBehaviour>();
                            ppBehaviour.profile = prof;
                        }
                        else
                        {
                            ppBehaviour.enabled = true;
                            ppBehaviour.profile = prof;
                        }
                    }
                    else
                    {
                        if (ppBehaviour != null)
                        {
                            ppBehaviour.enabled = false;
                            ppBehaviour.profile = null;
                        }
                        // A set without a profile has nothing for its overrides to edit.
                        continue;
                    }

                    // All five models follow the same pattern, and Vypnuto matches neither branch.
                    if (efekty.efektyOverride.ambientOcclusion == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Aktivni)
                    {
                        efekty.profil.ambientOcclusion.enabled = true;
                    }
                    else if (efekty.efektyOverride.ambientOcclusion == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Deaktivni)
                    {
                        efekty.profil.ambientOcclusion.enabled = false;
                    }

                    if (efekty.efektyOverride.bloom == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Aktivni)
                    {
                        efekty.profil.bloom.enabled = true;
                    }
                    else if (efekty.efektyOverride.bloom == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Deaktivni)
                    {
                        efekty.profil.bloom.enabled = false;
                    }

                    if (efekty.efektyOverride.colorGrading == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Aktivni)
                    {
                        efekty.profil.colorGrading.enabled = true;
                    }
                    else if (efekty.efektyOverride.colorGrading == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Deaktivni)
                    {
                        efekty.profil.colorGrading.enabled = false;
                    }

                    if (efekty.efektyOverride.grain == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Aktivni)
                    {
                        efekty.profil.grain.enabled = true;
                    }
                    else if (efekty.efektyOverride.grain == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Deaktivni)
                    {
                        efekty.profil.grain.enabled = false;
                    }

                    if (efekty.efektyOverride.vignette == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Aktivni)
                    {
                        efekty.profil.vignette.enabled = true;
                    }
                    else if (efekty.efektyOverride.vignette == Stupne.Efekty.PPOverrideNastaveni.PPOverride.Deaktivni)
                    {
                        efekty.profil.vignette.enabled = false;
                    }
                }
            }
        }
    }

    void AktivujSpravneEfekty(Stupne stupenNastaveni)
    {
        print("KvalitaManager: Stupen [" + stupenNastaveni.popis + "]");

        NastavAA(stupenNastaveni.antialiasingOverride);

        // Because fog is always written from the captured scene value or false, switching between
        // levels never accumulates changes.
        if (stupenNastaveni.fogDeaktivni)
        {
            RenderSettings.fog = false;
        }
        else
        {
            RenderSettings.fog = puvodniNastaveniFog;
        }

        // Records whether any device-specific set was applied; if none was, the Zakladni fallback
        // below runs.
        bool proveden = false;

        // Matched by substring, e.g. a version string containing "ES 3" selects only OpenGLES3
        // sets.
        string dVersion = SystemInfo.graphicsDeviceVersion;

        if (stupenNastaveni.efekty.Length > 0)
        {
            //Bere aktivni efekty z celeho stupne (v levelu)
            foreach (Stupne.Efekty efekty in stupenNastaveni.efekty)
            {
                // Only a Desktop set is handled here, and continue skips the ES checks for it.
                // Sets of other types still fall through to the ES checks, even on desktop.
                if (extreme || PlatformyManager.MamDesktop || debug.desktop)
                {
                    if (efekty.typGrafiky == Stupne.Efekty.TypGrafiky.Desktop)
                    {
                        print("KvalitaManager: Pouzivam efekty Desktop");

                        foreach (MonoBehaviour eff in efekty.aktivniEfekty)
                        {
                            if (eff == null)
                            {
                                Debug.Log("<color=red>KM: Efekt je null!</color>");
                            }
                            else
                            {
                                eff.enabled = true;
                                print("KvalitaManager: Zapinam " + eff.GetType().Name);
                            }
                        }

                        //Nastavi jeste Postprocessing
                        NastavProfil(efekty);

                        proveden = true;

                        continue;
                    }
                }

                // A Zakladni set never matches here or in the branch above, so it is only
                // reachable through the fallback.
                if (dVersion.Contains("ES 2") && efekty.typGrafiky == Stupne.Efekty.TypGrafiky.OpenGLES2)
                {
                    print("KvalitaManager: Pouzivam efekty OpenGLES2 [" + dVersion + "]");

                    foreach (MonoBehaviour eff in efekty.aktivniEfekty)
                    {
                        if (eff == null)
                        {
                            Debug.Log("<color=red>KM: Efekt je null!</color>");
                        }
                        else
                        {
                            eff.enabled = true;
                            print("KvalitaManager: Zapinam " + eff.GetType().Name);
                        }
                    }

                    //Nastavi jeste Postprocessing
                    NastavProfil(efekty);

                    proveden = true;
                }
                else if (dVersion.Contains("ES 3") && efekty.typGrafiky == Stupne.Efekty.TypGrafiky.OpenGLES3)
                {
                    print("KvalitaManager: Pouzivam efekty OpenGLES3 [" + dVersion + "]");

                    foreach (MonoBehaviour eff in efekty.aktivniEfekty)
                    {
                        if (eff == null)
                        {
                            Debug.Log("<color=red>KM: Efekt je null!</color>");
                        }
                        else
                        {
                            eff.enabled = true;
                            print("KvalitaManager: Zapinam " + eff.GetType().Name);
                        }
                    }

                    //Nastavi jeste Postprocessing
                    NastavProfil(efekty);

                    proveden = true;
                }
            }

            // Only the first Zakladni set is applied, because of the break. If there is none, the
            // cameras keep their current profile.
            if (!proveden)
            {
                //Cona stupne nenalezne, zustavaji pouze Zakladni
                foreach (Stupne.Efekty efekty in stupenNastaveni.efekty)
                {
                    if (efekty.typGrafiky == Stupne.Efekty.TypGrafiky.Zakladni)
                    {
                        print("KvalitaManager: Pouzivam zakladni efekty");

                        foreach (MonoBehaviour eff in efekty.aktivniEfekty)
                        {
                            if (eff == null)
                            {
                                Debug.Log("<color=red>KM: Efekt je null!</color>");
                            }
                            else
                            {
                                eff.enabled = true;
                            }
                        }

                        //Nastavi jeste Postprocessing
                        NastavProfil(efekty);

                        break;
                    }
                }
            }
        }
        else if (stupenNastaveni.efekty.Length == 0)
        {
            //Pokud neobsahuje zadny stupen efektu, vypne profil postprocessing
            NastavProfil(null);
        }
    }

    /// <summary>
    /// Walks every level, not only the chosen one, so effects left on by any earlier level end up
    /// disabled.
    /// </summary>
    void DeaktivaceVsechEfektu()
    {
        foreach (Stupne stupen in stupne)
        {
            //Bere aktivni efekty z celeho stupne (v levelu)
            foreach (Stupne.Efekty efekty in stupen.efekty)
            {
                foreach (MonoBehaviour eff in efekty.aktivniEfekty)
                {
                    if (eff != null)
                    {
                        eff.enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Vypnuto has no case, so it leaves QualitaSettings.antiAliasing as the quality level set it.
    /// </summary>
    void NastavAA(Stupne.AntialiasingOverride AA)
    {
        switch (AA)
        {
            case Stupne.AntialiasingOverride.x0:
                QualitySettings.antiAliasing = 0;
                print("KVALITA: AA 0");
                break;
            case Stupne.AntialiasingOverride.x2:
                QualitySettings.antiAliasing = 2;
                print("KVALITA: AA 2");
                break;
            case Stupne.AntialiasingOverride.x4:
                QualitySettings.antiAliasing = 4;
                print("KVALITA: AA 4");
                break;
            case Stupne.AntialiasingOverride.x8:
                QualitySettings.antiAliasing = 8;
                print("KVALITA: AA 8");
                break;
        }
    }

    /// <summary>
    /// Awake runs before any Start in the loaded scene, so NastavGrafiku and KvalitaObjekt.Proved
    /// see the stored flag.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("grafikaExtreme") == 1)
        {
            extreme = true;
        }
        else
        {
            extreme = false;
        }
    }

    void Start()
    {
        // If KvalitaSystem is not yet initialised, nothing is applied from here.
        if (KvalitaSystem._init && !Init)
        {
            NastavGrafiku();
        }
    }

    void OnLevelWasLoaded()
    {
        // Clearing both flags makes the new scene's fog be read again and the level be reapplied
        // through Start.
        fogZjisten = false;
        Init = false;
        Start();
    }
}
