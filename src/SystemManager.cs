using UnityEngine;
using System.Collections.Generic; // Mozne pouziti generik Listu

// Skript pro System - jednoduse se zatahne skript spolu s komponentama pokud nejsou specificke pro tuhle scene

[RequireComponent(typeof(PlatformyManager))]
[RequireComponent(typeof(KonfigurujJoystickyNastaveni))]
[RequireComponent(typeof(KvalitaSystem))]
[RequireComponent(typeof(KurzorManager))]
[RequireComponent(typeof(NactiScenuInit))]
[RequireComponent(typeof(GUILokalizaceManager))]

public class SystemManager : MonoBehaviour {

    private void Awake () {
        // Only a root object survives scene loads. A parented system stays in its scene.
        if (transform.parent == null) DontDestroyOnLoad(gameObject);

        // Nastavive platformu je na zacatku
        GetComponent<PlatformyManager>().Init();
    }

    /// <summary>
    /// Runs after every Awake, so the platform is already set when quality and scene loading start.
    /// </summary>
    private void Start()
    {
        // Inicialzuje se az po Awake
        GetComponent<KvalitaSystem>().Init();

        GetComponent<NactiScenuInit>().Init();
    }
}
