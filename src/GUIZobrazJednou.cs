/*
 * Shows its GameObject only on the first run, tracked by a PlayerPrefs flag, and hides it again
 * later. Start builds the key through VratJmenoPlayerPrefs and reads the flag. If the flag is
 * unset, Start can mark it as shown, can pause time, applies each helper group's show behaviour,
 * and starts the hide coroutines. Otherwise Start deactivates the object at once. Hiding happens
 * through Schovej, either after casSchovani seconds or on the first input once minimalniCas has
 * passed. Schovej restores the time scale, applies each group's hide behaviour and deactivates the
 * object.
 */
using System.Collections;
using UnityEngine;

public class GUIZobrazJednou : MonoBehaviour {
    [System.Serializable]
    public class PomocneObjekty {
        public enum Zobrazeni { Zobraz, Schovej }

        [Header("Zobrazeni chovani")]
        public Zobrazeni priZobrazeni;
        public Zobrazeni priSchovani;

        [Header("Objekty")]
        public bool hledejPodleTagu;
        public string popis = string.Empty;
        public string hledanyTag = "Player";
        [Space]
        public System.Collections.Generic.List<GameObject> objekty = new System.Collections.Generic.List<GameObject>();

        /// <summary>
        /// If tag search is on, the list is rebuilt before the show behaviour is applied, so the
        /// list picked in the Inspector is replaced. Hiding later reuses the objects found here.
        /// </summary>
        public void PriZobrazeni() {
            if (hledejPodleTagu) {
                HledejPodleTagu();
            }
            NastavZobrazeni(priZobrazeni);
        }

        public void PriSchovani() {
            NastavZobrazeni(priSchovani);
        }

        /// <summary>
        /// Applies one behaviour to every object in the list. With Schovej as the value, they are
        /// all deactivated.
        /// </summary>
        void NastavZobrazeni(Zobrazeni zobrazeni) {
            foreach (GameObject go in objekty) {
                switch (zobrazeni) {
                    case Zobrazeni.Zobraz:
                        go.SetActive(true);
                        break;
                    case Zobrazeni.Schovej:
                        go.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }

        void HledejPodleTagu() {
            // Clear comes first so the results replace the list instead of adding to it. Unity's
            // FindGameObjectsWithTag returns only active objects, so inactive tagged objects are
            // not included.
            objekty.Clear();
            objekty.AddRange(GameObject.FindGameObjectsWithTag(hledanyTag));
        }
    }

    [Header("Nastaveni")]
    public bool automatickyNastavByloZobrazeno = true;

    [Tooltip("Nepovinne - Hodi se kdyz mam stejny nazev GO")]
    public string playerPrefsPostfix = string.Empty;

    [Header("Interakce schovani")]
    [Tooltip("Mys, Tlacitko, Dotyk")]
    public bool schovejInterakci = true;
    [Tooltip("At to nemuzu hned vypnout pomoci stisku tlacitka")][Range(0, 10)]
    public float minimalniCas = 2.0f;

    [Range(0, 30)]
    public float casSchovani = 3.0f;

    [Header("Debug")]
    public bool debugZobraz = false;

    [Tooltip("Pri prvnim zobrazeni pazne - pouzivam pro tutorialy, odpauzuje kdyz neco stisknu")]
    public bool zapauzuj = false;

    [Header("Player Prefs nazev")]
    [Tooltip("Prida jmeno sceny na konec")]
    public bool jmenoSceny = false;

    [Header("Automaticke schovani")]
    public bool automatickySchovej = false;

    [Header("Pomocne objekty")]
    public PomocneObjekty[] pomocneObjekty;

    float pocitadlo;
    GameObject go;

    public void NastavByloZobrazeno() {
        PlayerPrefs.SetInt(VratJmenoPlayerPrefs(), 1);
    }

    public string VratJmenoPlayerPrefs() {
        string sceneName = string.Empty;
        if (jmenoSceny) {
            sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }
        // go is assigned only in Start, so a call before then falls back to gameObject, which has
        // the same name. Example: object "Tutorial", scene name on with "Level1", empty postfix
        // gives "guiZobrazJednou_TutorialLevel1".
        if (go != null) {
            return "guiZobrazJednou_" + go.name + sceneName + playerPrefsPostfix;
        }
        return "guiZobrazJednou_" + gameObject.name + sceneName + playerPrefsPostfix;
    }

    void Start() {
        debugZobraz = false;
        go = gameObject;
        // PlayerPrefs.GetInt returns 0 for a key that was never set, so a first run passes. Any
        // nonzero value counts as already shown.
        if (PlayerPrefs.GetInt(VratJmenoPlayerPrefs()) == 0 || debugZobraz) {
            if (automatickyNastavByloZobrazeno) {
                NastavByloZobrazeno();
            }
            if (zapauzuj) {
                // Both hide coroutines wait with WaitForSecondsRealtime, so they still finish
                // while timeScale is 0.
                Time.timeScale = 0;
            }

            foreach (PomocneObjekty po in pomocneObjekty) {
                po.PriZobrazeni();
            }

            if (automatickySchovej) {
                StartCoroutine(AutomatickySchovej());
            }

            if (schovejInterakci) {
                StartCoroutine(InterakceSchovej());
            }

        } else {
            gameObject.SetActive(false);
        }
    }

    IEnumerator AutomatickySchovej() {
        yield return new WaitForSecondsRealtime(casSchovani);
        StartCoroutine(Schovej());
    }

    IEnumerator InterakceSchovej() {
        // The delay keeps input from hiding the object right away. Realtime is used so the delay
        // also passes while the game is paused.
        yield return new WaitForSecondsRealtime(minimalniCas);
        while (true) {
            // Polled once per frame. Input.touchCount > 0 matches any touch in progress, not only
            // a new one.
            if (
                // Tlacitko
                KonfigurujJoystickyNastaveni.instance.TestStiskuTlacitka() ||
                // Dotyk
                Input.touchCount > 0 ||
                // Zlazka mysi
                Input.GetMouseButtonDown(0)
                ) {
                StartCoroutine(Schovej());
                // Stops polling after the first match, so Schovej is started only once from here.
                break;
            }
            yield return null;
        }
    }

    IEnumerator Schovej() {
        yield return new WaitForEndOfFrame();
        if (zapauzuj) {
            Time.timeScale = 1;
        }
        foreach (PomocneObjekty po in pomocneObjekty) {
            po.PriSchovani();
        }
        print("Schovavam: " + go.name);
        // Deactivating the object also stops every coroutine still running on it, for example a
        // pending automatic hide.
        go.SetActive(false);
    }
}
