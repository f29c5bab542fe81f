/*
 * Applies one of two sets of changes, based on platform and input conditions. Each set can show or
 * hide GameObjects and turn interactable on or off for Selectables. Proved evaluates podminky as
 * an OR of groups, and inside each group an AND of conditions that can be negated. Each condition
 * is checked by TestPodminky. The "Splneno" lists are applied when the result is true and the
 * "Nesplneno" lists otherwise, and the result is returned. With testujNacteni on, a PlayerPrefs
 * counter is raised on each call, and the conditions are only checked once it reaches
 * pocetNacteni. Before that the unmet branch is always taken. Proved can be called directly or run
 * from the single lifecycle callback picked in autoProvadeni.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIZobrazSchovej : MonoBehaviour {
    public enum AutoProvadeni { Vypnuto, Awake, Start, OnEnable, OnDisable }

    /// <summary>
    /// Unity stores a chosen enum value as its integer, so changing these numbers changes which
    /// condition existing scene and prefab settings point to.
    /// </summary>
    public enum Podminky {
        TlacitkoveOvladani,
        DotykoveOvladani,
        Gamepad = 50,
        Shield = 60,
        TV = 100,
        AndroidTV = 200,
        AppleTV = 300,
        AR = 350,
        VR = 400,
        StandaloneVR = 410,
        DaydreamVR = 450,
        OculusGoVR = 470,
        OculusGearVR = 485,
        QuarilinVR = 490,
        GoogleVR = 495,
        MergeVR = 500,
        MergeCube = 550,
        MergeCubeMojeSymbol = 575,
        Gyroscope = 600,
        Desktop = 700,
        WebGL = 800,
        IDNet = 900,
        Kongregate = 1000,
        SuperHry = 1050,
        Mobil = 1100,
        Android = 1200,
        iOS = 1300,
        WindowsStore = 1350,
        Editor = 1400
    }

    [System.Serializable]
    public class PodminkyKombinace {
        [Header("AND")]
        public PodminkyNegace[] podminky;
        public string popis = string.Empty;
    }

    [System.Serializable]
    public class PodminkyNegace {
        public bool negace;
        [Tooltip("Oculus Go je neco jineho nez Oculus Gear")]
        public Podminky podminka;
    }

    [Header("Provadeni")]
    public AutoProvadeni autoProvadeni = AutoProvadeni.Vypnuto;

    [Header("Pocet nacteni")]
    [Range(1, 10)][Tooltip("Od kolikateho nacteni se podminky zacnou provadet")]
    public int pocetNacteni = 5;
    [Tooltip("Pokud neni splneno, nepusti dal" +
        "\nPak pokracuje podle podminek" +
        "\n" +
        "\nVygeneruje key: jmeno GO + prvni prvky pro schovani a zobrazeni")]
    public bool testujNacteni;

    [Header("Podminky")]
    [Tooltip("Funguje jako OR")]
    public PodminkyKombinace[] podminky;

    [Header("Splneno")]
    public List<GameObject> zobraz = new List<GameObject>();
    public List<GameObject> schovej = new List<GameObject>();
    public List<Selectable> interaktivuj = new List<Selectable>();
    public List<Selectable> deinteraktivuj = new List<Selectable>();

    [Header("Nesplneno")]
    public List<GameObject> zobrazNesplneno = new List<GameObject>();
    public List<GameObject> schovejNesplneno = new List<GameObject>();
    public List<Selectable> interaktivujNesplneno = new List<Selectable>();
    public List<Selectable> deinteraktivujNesplneno = new List<Selectable>();

    public bool Proved() {
        bool probehni = false;
        bool probehniBezNacteni = false;

        if (testujNacteni) {
            // Example key: object "Menu" with zobraz[0] named "Panel" and schovej empty gives
            // "Menu_Panel". Objects with the same name and the same first list entries share one
            // counter.
            string nazevKey = gameObject.name;
            if (zobraz.Count > 0) {
                nazevKey = nazevKey + "_" + zobraz[0].name;
            }
            if (schovej.Count > 0) {
                nazevKey = nazevKey + "_" + schovej[0].name;
            }

            // The counter goes up on every call, including calls past the threshold. With
            // pocetNacteni 5, calls 1 to 4 take the unmet branch, and call 5 and every later call
            // evaluate the conditions.
            PlayerPrefs.SetInt(nazevKey, PlayerPrefs.GetInt(nazevKey) + 1);
            if (PlayerPrefs.GetInt(nazevKey) >= pocetNacteni) {
                probehniBezNacteni = true;
            }
        }

        if (!testujNacteni || probehniBezNacteni) {
            // An empty podminky array counts as met. A group whose inner array is empty leaves
            // probehni false, because probehni is false whenever a group starts, so that group
            // never matches.
            if (podminky.Length == 0) {
                probehni = true;
            }
            foreach (PodminkyKombinace pk in podminky) {
                foreach (PodminkyNegace p in pk.podminky) {
                    probehni = TestPodminky(p.podminka);
                    // Negation flips the single result. Example: podminka Desktop with negace true
                    // on a desktop build gives true, then false.
                    probehni = (p.negace) ? !probehni : probehni;
                    if (!probehni) {
                        // AND: the first failing condition ends the group, and the group counts as
                        // failed.
                        break;
                    }
                }
                if (probehni) {
                    // OR: the first group that passes ends the search with probehni true.
                    break;
                }
            }
        }

        // Null entries in every list are skipped, so deleted references in the Inspector don't
        // throw.
        if (probehni) {
            foreach (GameObject go in zobraz) {
                if (go != null) {
                    go.SetActive(true);
                }
            }

            foreach (GameObject go in schovej) {
                if (go != null) {
                    go.SetActive(false);
                }
            }

            foreach (Selectable go in interaktivuj) {
                if (go != null) {
                    go.interactable = true;
                }
            }

            foreach (Selectable go in deinteraktivuj) {
                if (go != null) {
                    go.interactable = false;
                }
            }
        } else {
            foreach (GameObject go in zobrazNesplneno) {
                if (go != null) {
                    go.SetActive(true);
                }
            }

            foreach (GameObject go in schovejNesplneno) {
                if (go != null) {
                    go.SetActive(false);
                }
            }

            foreach (Selectable go in interaktivujNesplneno) {
                if (go != null) {
                    go.interactable = true;
                }
            }

            foreach (Selectable go in deinteraktivujNesplneno) {
                if (go != null) {
                    go.interactable = false;
                }
            }
        }

        return probehni;
    }

    /// <summary>
    /// Returns true only when the matching case finds its check true. Every other path breaks out
    /// to the final return false.
    /// </summary>
    bool TestPodminky(Podminky podminka) {
        switch (podminka) {
            default:
                break;

            case Podminky.TlacitkoveOvladani:
                // If the input settings singleton is missing, the button, touch and gamepad
                // conditions count as not met.
                if (KonfigurujJoystickyNastaveni.instance != null && KonfigurujJoystickyNastaveni.instance.MamTlacitkoveOvladani()) return true;
                break;
            case Podminky.DotykoveOvladani:
                if (KonfigurujJoystickyNastaveni.instance != null && KonfigurujJoystickyNastaveni.instance.MamDotykoveOvladani()) return true;
                break;
            case Podminky.Gamepad:
                if (KonfigurujJoystickyNastaveni.instance != null && KonfigurujJoystickyNastaveni.instance.MamOvladac()) return true;
                break;

            // Platformy
            case Podminky.Shield:
                if (PlatformyManager.MamShield) return true;
                break;
            case Podminky.TV:
                if (PlatformyManager.MamTV) return true;
                break;
            case Podminky.AndroidTV:
                // Needs both the TV flag and an Android runtime, so it is narrower than the TV
                // case.
                if (PlatformyManager.MamTV && Application.platform == RuntimePlatform.Android) return true;
                break;
            case Podminky.AppleTV:
                if (PlatformyManager.MamTV) {

                }
                break;
            case Podminky.AR:
                break;
            case Podminky.VR:
                break;
            case Podminky.StandaloneVR:
                break;
            case Podminky.DaydreamVR:
                break;
            case Podminky.OculusGoVR:
                break;
            case Podminky.OculusGearVR:
                break;
            case Podminky.QuarilinVR:
                break;
            case Podminky.GoogleVR:
                break;
            case Podminky.MergeVR:
                break;
            case Podminky.MergeCube:
                break;
            case Podminky.MergeCubeMojeSymbol:
                break;
            case Podminky.Gyroscope:
                if (SystemInfo.supportsGyroscope) return true;
                break;
            case Podminky.Desktop:
                if (PlatformyManager.MamDesktop) return true;
                break;
            case Podminky.WebGL:
                break;

            // Web platformy
            case Podminky.IDNet:
                if (PlatformyManager.instance.TestPlatformy(PlatformyManager.WebPlatforma.IDNet)) {
                    return true;
                }
                break;
            case Podminky.Kongregate:
                if (PlatformyManager.instance.TestPlatformy(PlatformyManager.WebPlatforma.Kongregate)) {
                    return true;
                }
                break;
            case Podminky.SuperHry:
                if (PlatformyManager.instance.TestPlatformy(PlatformyManager.WebPlatforma.SuperHry)) {
                    return true;
                }
                break;
            case Podminky.Mobil:
                // TV devices are excluded even if Unity reports them as handheld.
                if (!PlatformyManager.MamTV && SystemInfo.deviceType == DeviceType.Handheld) {
                    return true;
                }
                break;
            case Podminky.Android:
                // Android here excludes TV, so for one device only one of Android and AndroidTV
                // can be true.
                if (Application.platform == RuntimePlatform.Android && !PlatformyManager.MamTV) {
                    return true;
                }
                break;
            case Podminky.iOS:
                break;
            case Podminky.WindowsStore:
                break;
            case Podminky.Editor:
                break;
        }
        return false;
    }

    void Awake() {
        if (autoProvadeni == AutoProvadeni.Awake) {
            Proved();
        }
    }

    void Start() {
        if (autoProvadeni == AutoProvadeni.Start) {
            Proved();
        }
    }

    /// <summary>
    /// OnEnable and OnDisable run each time the object is toggled. With testujNacteni on, each
    /// toggle raises the counter once.
    /// </summary>
    void OnEnable() {
        if (autoProvadeni == AutoProvadeni.OnEnable) {
            Proved();
        }
    }

    void OnDisable() {
        if (autoProvadeni == AutoProvadeni.OnDisable) {
            Proved();
        }
    }
}
