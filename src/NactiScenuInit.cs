/*
 * Loads the first real scene after startup. Awake stores the instance, and Init runs NactiScenu
 * once per application run, guarded by the static init flag. NactiScenu runs the KvalitaSystem
 * benchmark when it is due, or else loads the one-time intro scene marked in PlayerPrefs, or else
 * loads the normal scene after a two-frame delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class NactiScenuInit : MonoBehaviour {
    [System.Serializable]
    public class DebugNastaveni {
        [Space]
        public bool deaktivuj;

        public bool nactiJednou;
    }

    [System.Serializable]
    public class Scena {
        /// <summary>
        /// By default Menu is loaded and no one-time scene is set.
        /// </summary>
        public Scena() {
            nactena = "Menu";
            nactenaJednou = string.Empty;
        }

        [Space]
        [Tooltip("Scena, ktera se nacte")]
        public string nactena;

        [Tooltip("Tutorial / Intro")]
        public string nactenaJednou;
    }

    [Space]
    public DebugNastaveni debug;

    [Space]
    public Scena scena;

    /// <summary>
    /// Set in Awake; when there are several instances, the last one to wake is kept.
    /// </summary>
    public static NactiScenuInit instance;


    public enum AkceJednou {
        Vypnuto,
        NactiScenu,
        ZobrazPanel
    }

    [HideInInspector] public AkceJednou akceJednou;
    [HideInInspector] public GameObject zobrazenyPanelJednou;
    [HideInInspector] public string nactenaScenaJednou = "InitObecnaVR";

    [HideInInspector] public bool ignorujNaDesktopu = true;
    [HideInInspector] public bool ignorujNaShieldu = true;
    [HideInInspector] public bool ignorujNaTV = true;
    [HideInInspector] public bool ignorujBezGyra = true;
    [HideInInspector] public bool ignorujNaWSA = true;

    [HideInInspector] public string nactenaScena = "Menu";
    [HideInInspector] public string initScena = "Init";

    public static bool init = false;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// The flag is static, so it survives scene loads; calling NactiScenu directly bypasses it.
    /// </summary>
    public void Init() {
        if (init) {
            return;
        }

        init = true;
        NactiScenu();
    }

    public void NactiScenu() {
        // The benchmark takes priority, and in that case neither scene is loaded here.
        if (KvalitaSystem.instance.TestProvadeniBenchmarku()) {
            KvalitaSystem.instance.ProvedBenchmark();
        }
        else if (scena.nactenaJednou.Length > 0 && PlayerPrefs.GetInt("nactiScenuInit_jednou") != 1) {
            // The flag is written before loading, so the intro scene is shown only once across
            // launches.
            PlayerPrefs.SetInt("nactiScenuInit_jednou", 1);
            StartCoroutine(LoadSceneCoroutine(scena.nactenaJednou));
        }
        else {
            StartCoroutine(LoadSceneCoroutine(scena.nactena));
        }
    }

    IEnumerator LoadSceneCoroutine(string jmenoSceny) {
        // With two end-of-frame waits, the load is issued at the end of the frame after the
        // calling one.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        SceneManager.LoadScene(jmenoSceny);
    }
}
