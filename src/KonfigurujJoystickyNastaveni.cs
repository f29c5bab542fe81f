/*
 * Persistent singleton that tracks whether the game is in touch or button control and exposes
 * input checks used by the GUI components. On each scene load, Init picks the mode from the
 * platform, switches the GUI groups on KonfigurujJoysticky, and updates highlights. Desktop, TV,
 * and non-editor builds with a mouse are always set to button control. Other platforms poll every
 * frame in PrepinejOvladani: a touch switches to touch control, and an axis or Submit/Cancel press
 * switches back, unless Escape is held. Each switch also updates the GUI groups and the
 * highlights.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class KonfigurujJoystickyNastaveni : MonoBehaviour {
    public enum TypOvladani { Nezjisteno, Dotykove, Tlacitkove }

    [System.Serializable]
    public class DebugNastaveni {
        [Space]
        public bool gamepad;
    }

    public static KonfigurujJoystickyNastaveni instance;

    [Space]
    public DebugNastaveni debug;

    TypOvladani typOvladani;
    public TypOvladani Ovladani {
        get {
            return typOvladani;
        }
        set {
            typOvladani = value;
        }
    }

    bool hlaskaNalezeniJoysticku;

    void Awake() {
        instance = this;
        // The object survives scene loads, so the sceneLoaded handler keeps running for every
        // later scene.
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += Init;
        // Any connected joystick entry starts the mode as button control. Without one, the mode
        // stays Nezjisteno until the platform check or polling sets it.
        if (MamOvladac()) {
            Ovladani = TypOvladani.Tlacitkove;
        }
    }

    public bool MamDotykoveOvladani() {
        return ((Ovladani == TypOvladani.Dotykove) ? true : false);
    }

    public bool MamTlacitkoveOvladani() {
        return ((Ovladani == TypOvladani.Tlacitkove) ? true : false);
    }

    public bool MamOvladac() {
        // Every reported name is logged on each call, including calls from TestPodminky.
        string[] ovladace = Input.GetJoystickNames();
        for (int i = 0, cnt = ovladace.Length; i < cnt; i++) {
            string ovladac = ovladace[i];
            print("KJoysN: Detekovan joystick: " + ovladac);
        }

        if (ovladace.Length > 0) {
            return true;
        }
        return false;
    }

    public bool TestStiskuTlacitka(bool testAxis = true) {
        if (testAxis) {
            // A dead zone of 0.1 on raw axes: a value of 0.05 is ignored and 0.2 counts. Pass
            // false to check only the buttons.
            if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.1f || Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.1f) return true;
        }

        string[] tlacitka = new string[] { "Submit", "Cancel" };
        for (int i = 0, cnt = tlacitka.Length; i < cnt; i++) {
            string tlacitko = tlacitka[i];
            // GetButton is true while the button is held, not only on the frame it is pressed, so
            // a held Submit matches every frame.
            if (Input.GetButton(tlacitko)) return true;
        }
        return false;
    }

    public bool TestDotyku() {
        if (MamDotykoveOvladani() && Input.touchCount > 0) {
            return true;
        }
        return false;
    }

    public bool TestDotykuBegan() {
        if (MamDotykoveOvladani() && Input.touchCount > 0) {
            // Only the first touch is checked, and only on the frame it begins.
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                return true;
            }
        }
        return false;
    }

    private void Init(Scene scene, LoadSceneMode mode) {
        NastavPodlePlatformy();
        if (KonfigurujJoysticky.instance != null) {
            KonfigurujJoysticky.instance.NastavHighlight();
        }
    }

    void NastavPodlePlatformy() {
        // Clears the polling coroutine from an earlier scene, so loading scenes does not stack
        // several of them.
        StopAllCoroutines();
        if (PlatformyManager.MamDesktop ||
            PlatformyManager.MamTV ||
            (Input.mousePresent && !Application.isEditor /* mam mys a neni to editor - potom je to prepinatelne */)
            ) {
            Ovladani = TypOvladani.Tlacitkove;
            NastavGUI(true);
        } else {
            // With the mode still Nezjisteno, the GUI groups are left as the scene set them.
            if (Ovladani == TypOvladani.Dotykove) {
                NastavGUI(false);
            } else if (Ovladani == TypOvladani.Tlacitkove) {
                NastavGUI(true);
            }
            StartCoroutine(PrepinejOvladani());
        }
    }

    /**
     * Pokud je ovladani prazdne a je to V2: a ciste Tlacitkove
     * pak testuju tlacitka do Ovladace, takze prepinani v reálném čase lze vždy
     * */
    IEnumerator TestujTlacitkove() {
        while (true) {
            // Same button check as the second half of PrepinejOvladani, but it changes only the
            // mode, not the GUI or highlights.
            if (Ovladani == TypOvladani.Dotykove || Ovladani == TypOvladani.Nezjisteno) {
                if (TestStiskuTlacitka()) {
                    if (Input.GetKey(KeyCode.Escape)) {
                        // Nehlasit nic, kdyz mam Escape, nedelam nic
                    } else {
                        Ovladani = TypOvladani.Tlacitkove;
                        print("KJoyNas: Klavesa detekovana, nastavuji tlacitkove");
                    }

                }
            }
            yield return null;
        }
    }

    /**
     * Pokud je ovladani prazdne a je to V2: a ciste Tlacitkove
     * pak testuju tlacitka do Ovladace, takze prepinani v reálném čase lze vždy
     * */
    IEnumerator PrepinejOvladani() {
        while (true) {
            // Skipped while no KonfigurujJoysticky exists, since both branches call
            // NastavHighlight on it.
            if (KonfigurujJoysticky.instance != null) {

                if (Ovladani == TypOvladani.Tlacitkove || Ovladani == TypOvladani.Nezjisteno) {
                    if (Input.touchCount > 0) {
                        Ovladani = TypOvladani.Dotykove;
                        NastavGUI(false);
                        KonfigurujJoysticky.instance.NastavHighlight();
                        print("KJoyNas: Touch detekovan, zobrazuji");
                    }
                }

                // Runs in the same frame as the touch check. A touch together with an axis or
                // button press switches to touch, then straight back to button control.
                if (Ovladani == TypOvladani.Dotykove || Ovladani == TypOvladani.Nezjisteno) {
                    if (TestStiskuTlacitka()) {
                        if (Input.GetKey(KeyCode.Escape)) {
                            // Nehlasit nic, kdyz mam Escape, nedelam nic
                        } else {
                            Ovladani = TypOvladani.Tlacitkove;
                            NastavGUI(true);
                            KonfigurujJoysticky.instance.NastavHighlight();
                            print("KJoyNas: Klavesa detekovana, schovavam touch panel");
                        }
                    }
                }
            } //konec null
            yield return null;
        }
    }

    /// <summary>
    /// true shows the button GUI and hides the touch GUI, and false does the opposite. Nothing
    /// happens without a KonfigurujJoysticky instance.
    /// </summary>
    void NastavGUI(bool tlacitkove) {
        if (KonfigurujJoysticky.instance != null) {

            for (int i = 0, cnt = KonfigurujJoysticky.instance.tlacitkoveGUI.Length; i < cnt; i++) {
                GameObject gui = KonfigurujJoysticky.instance.tlacitkoveGUI[i];
                gui.SetActive(tlacitkove);
            }

            for (int i = 0, cnt = KonfigurujJoysticky.instance.dotykoveGUI.Length; i < cnt; i++) {
                GameObject gui = KonfigurujJoysticky.instance.dotykoveGUI[i];
                gui.SetActive(!tlacitkove);
            }
        }
    }
}
