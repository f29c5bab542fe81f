/*
 * Loads scenes from a configurable trigger. Proved runs on Awake, on Start or when called. It
 * fills in the "<automatic>" key and the "<current>" placeholders, then applies the
 * once-per-session check, the object-presence check and the editor/build filter. It then loads at
 * once or through the NactiCekej coroutine. Nacti either loads the one-time scene, tracked per
 * scene and object in PlayerPrefs, or moves to the next build scene and loads scenaNactena singly
 * and scenaPridana additively.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NactiScenu : MonoBehaviour {
    /// <summary>
    /// Holds keys of runs already done. Only the presence of a key is checked, never its value, and
    /// because the dictionary is static it is shared by all instances and survives scene loads
    /// until the application restarts.
    /// </summary>
    public static Dictionary<string, bool> provedPouzeJednouProvedeno = new Dictionary<string, bool>();

    // === INSTANCE
    [System.Serializable]
    public class NactiJednou {
        [Space]
        [Tooltip("Vynuti pusteni pokazde - pouze editor")]
        public bool debug;

        [Space]
        public bool aktivni;
        public string scena = "Tutorial";
    }

    /// <summary>
    /// Chooses where Proved may load: in both editor and builds, only in builds, or only in the
    /// editor.
    /// </summary>
    public enum Provadeni {
        GameplayAUnityEditor,
        Gameplay,
        UnityEditor
    }

    public enum AutoProvadeni {
        Vypnuto,
        Awake,
        Start
    }

    public enum AkceJednou {
        Vypnuto,
        NactiScenu,
    }

    // === INSPECTOR
    [Header("Nastaveni")]
    public AutoProvadeni autoProvadeni;

    public Provadeni provadeni;

    [Header("Provedeni jednou (v ramci sezeni)")]
    public bool provedPouzeJednou;

    [Header("Provedeni kdyz chybi")]
    public bool provedPouzeKdyzChybi;

    [Header("Provedeni se spozdenim")]
    [Tooltip("0 == WaitForEndOfFrame")]
    public bool provedSeSpozdenim;

    [Range(0f, 100f)]
    public float casSpozdeni;

    [Header("Zobraz Panel")]
    [Tooltip("Nejcasteji pro Loading - Nepovinne")]
    public GameObject panel;

    [Header("Sceny")]
    [Tooltip("Nacte se prednostne\n\nI pro dalsi spusteni\n\nPro tutorialy")]
    public NactiJednou nactiJednou;

    [Space]
    [Tooltip("Pro prechod do dalsiho levelu, smaz pole scen pro pouziti\nBeru podle indexu v Build Options dialogu")]
    public bool nactiDalsiScenu;

    [HideInInspector] public bool debug;

    [HideInInspector] public AkceJednou akceJednou;
    [Space] public string popis = string.Empty;

    /// <summary>
    /// The "&lt;automatic&gt;" value is replaced with a generated key on the first Proved call, but
    /// only when provedPouzeJednou is set.
    /// </summary>
    public string klicProvedeniJednou = "<automatic>";
    public string hledanyObjekt = "SYSTEM";

    [Tooltip("Kdyz jsem u posledni sceny, skocim na tuto scenu (navrat do menu)")]
    public string posledniScena = "Menu";

    // === VICE SCEN
    [Space]
    public List<string> scenaNactena = new List<string>() {
        "InitMenu", "InitLevel", "<current>"
    };

    /// <summary>
    /// Loaded with LoadSceneMode.Additive after the single-mode scenes, so these are added on top
    /// of them.
    /// </summary>
    public List<string> scenaPridana = new List<string>() { };


    /// <summary>
    /// Old setting that OnValidate moves into nactiJednou.scena when akceJednou is NactiScenu.
    /// </summary>
    [HideInInspector] public string nactenaScenaJednou = "Tutorial";

    public void Proved() {
        // The key is built before placeholders are replaced, so a "<current>" entry enters the key
        // as literal text rather than as the scene name.
        NahradAutomatic();

        // Replacement edits the lists in place, so the scene that is active at the first call
        // stays fixed for every later call on this instance.
        NahradCurrent(scenaNactena);
        NahradCurrent(scenaPridana);

        if (provedPouzeJednou) {
            bool provedeno = false;
            if (provedPouzeJednouProvedeno.TryGetValue(klicProvedeniJednou, out provedeno)) {
                return;
            }

            // The key is marked before the presence and platform checks below, so a run that those
            // checks skip still counts as done for this session.
            provedPouzeJednouProvedeno[klicProvedeniJednou] = true;
        }

        // GameObject.Find sees only active objects, so an inactive object named by hledanyObjekt
        // does not stop the load.
        if (provedPouzeKdyzChybi && null != GameObject.Find(hledanyObjekt)) {
            return;
        }

        switch (provadeni) {
            case Provadeni.GameplayAUnityEditor:
                if (provedSeSpozdenim) {
                    StartCoroutine(NactiCekej());
                }
                else {
                    Nacti();
                }

                break;
            // Gameplay loads only in builds, and UnityEditor below loads only in the editor;
            // otherwise Proved does nothing.
            case Provadeni.Gameplay:
                if (false == Application.isEditor) {
                    if (provedSeSpozdenim) {
                        StartCoroutine(NactiCekej());
                    }
                    else {
                        Nacti();
                    }
                }

                break;
            case Provadeni.UnityEditor:
                if (Application.isEditor) {
                    if (provedSeSpozdenim) {
                        StartCoroutine(NactiCekej());
                    }
                    else {
                        Nacti();
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Overwrites scenaNactena permanently, so later parameterless Proved calls load this scene
    /// too, while scenaPridana is left as it is.
    /// </summary>
    public void Proved(string jmenoSceny) {
        scenaNactena.Clear();
        scenaNactena.Add(jmenoSceny);
        Proved();
    }

    IEnumerator NactiCekej() {
        // Zero waits only until the end of the current frame; other values wait real seconds that
        // Time.timeScale does not affect.
        if (casSpozdeni == 0) {
            yield return new WaitForEndOfFrame();
        }
        else {
            yield return new WaitForSecondsRealtime(casSpozdeni);
        }

        Nacti();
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

    void NahradAutomatic() {
        // Example: scenaNactena "InitMenu","InitLevel","<current>", no added scenes, hledanyObjekt
        // "SYSTEM", object "Loader", active scene "Level1" give
        // "InitMenu_InitLevel_<current>_SYSTEMLoader_Level1". Once replaced, the key no longer
        // equals "<automatic>", so this runs only once.
        if (provedPouzeJednou && klicProvedeniJednou == "<automatic>") {
            klicProvedeniJednou = string.Empty;
            foreach (string scena in scenaNactena) {
                klicProvedeniJednou += scena + "_";
            }

            foreach (string scena in scenaPridana) {
                klicProvedeniJednou += scena + "_";
            }

            klicProvedeniJednou += hledanyObjekt.Replace(" ", "_");
            klicProvedeniJednou += gameObject.name + "_" + SceneManager.GetActiveScene().name;
        }
    }

    void NahradCurrent(List<string> seznamScen) {
        for (int i = 0; i < seznamScen.Count; i++) {
            if (seznamScen[i] == "<current>") {
                seznamScen[i] = SceneManager.GetActiveScene().name;
            }
        }
    }

    void Nacti() {
        if (!Application.isEditor) {
            // Outside the editor the debug flag is cleared, so a build never replays the one-time
            // scene.
            nactiJednou.debug = false;
        }

        if (null != panel) {
            // The panel is shown through the scene's PanelManager before any load is issued.
            FindObjectOfType<PanelManager>().ZobrazPanel(panel);
        }

        // PlayerPrefs gives 0 for a missing key, so for scene "Menu" and object "Loader" this
        // branch runs until "Menu_Loader" holds 1. If debug is on but aktivni is off, the flag is
        // set and nothing loads, because the else branch is skipped.
        if (nactiJednou.debug || (nactiJednou.aktivni && PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "_" + gameObject.name) != 1)) {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "_" + gameObject.name, 1);

            if (nactiJednou.aktivni) {
                SceneManager.LoadScene(nactiJednou.scena);
            }
        }
        else {
            if (nactiDalsiScenu) {
                // Example: with 5 build scenes, index 4 loads posledniScena and index 2 loads
                // index 3.
                if (SceneManager.GetActiveScene().buildIndex == SceneManager.sceneCountInBuildSettings - 1) {
                    SceneManager.LoadScene(posledniScena);
                }
                else {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }

            if (scenaNactena.Count > 0) {
                foreach (string scena in scenaNactena) {
                    SceneManager.LoadScene(scena);
                    print("Nacitam scenu: " + scena);
                }
            }

            if (scenaPridana.Count > 0) {
                foreach (string scena in scenaPridana) {
                    SceneManager.LoadScene(scena, LoadSceneMode.Additive);
                    print("Pridavam scenu: " + scena);
                }
            }
        }
    }

    void OnValidate() {
        // Moves the old akceJednou/nactenaScenaJednou setting into nactiJednou, and the
        // "CONVERTED" marker stops this from repeating on later validations.
        if (akceJednou == AkceJednou.NactiScenu && nactenaScenaJednou != "CONVERTED") {
            nactiJednou.aktivni = true;
            nactiJednou.scena = nactenaScenaJednou;
            nactenaScenaJednou = "CONVERTED";
            print("NactiScenu: Converted | " + gameObject.name);
        }
    }
}
