/*
 * Builds a plain-text share message and, outside the editor, sends it through an Android
 * ACTION_SEND intent started from Unity's current activity. Start hides the share buttons on TV or
 * desktop, or on iPhone when iOS support is off, then swaps the subject, title and message for
 * localized versions where localization components are assigned. Proved fires the Inspector
 * listeners and the code delegate before composing the text. OnValidate moves the older single
 * button reference into the button list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class SdileniManager : MonoBehaviour {

    [Space]
    public TextNastaveni text;

    [Space]
    public Lokalizace lokalizace;

    [Space]
    [Tooltip("Metody kdyz kliknu na tlacitko sdileni")]
    public UnityEvent metody;

    [System.Serializable]
    public class TextNastaveni {
        [Space]
        [Tooltip("Predmet u emailu")]
        public string predmet = "Try this game!";
        [Tooltip("Titulek se prakticky nepouziva")]
        public string titulek = "Try this game!";
        [Tooltip("Text samotne zpravy")]
        public string zpravy = "Beat my record!";
    }

    [System.Serializable]
    public class Lokalizace {
        [Space]
        public GUILokalizaceText predmet;
        public GUILokalizaceText titulek;
        public GUILokalizaceText zpravy;
    }

    public delegate void Metoda();

    // Bool promene -------------------------------------
    [Space]
    public bool iOSPodpora = true;

    [HideInInspector]
    public GameObject tlacitko;

    [Header("Odkaz")]
    [Tooltip("Prida na konec odkaz pro stazeni hry")]
    public bool pridejOdkaz = true;
    [Space]
    public string odkazAndroid = string.Empty;
    public string odkazIos = string.Empty;

    /// <summary>
    /// Set from code and called by Proved right after the Inspector event, and only when it is not
    /// null.
    /// </summary>
    public Metoda metoda;

    [Header("Komponenty")]
    [Tooltip("Pro skryti pri nepodpore - Nepovinne")]
    public List<GameObject> tlacitka = new List<GameObject>();

    // Metody a ostatni tady ------------------------------------

    // Metoda na zavolani okna pro sdileni vlema textem a zpravou
    public void Proved() {
        // GetPersistentEventCount counts only listeners set in the Inspector, so listeners added
        // only at runtime are not fired here.
        if (metody.GetPersistentEventCount() > 0) metody.Invoke();
        if (metoda != null) metoda();

        string zpravy = text.zpravy;

        // The iOS link is used on iPhone and the Android link on every other platform; for example
        // "Beat my record!" becomes "Beat my record! " plus the link, even when the link is empty.
        if (pridejOdkaz) zpravy += " " + (Application.platform == RuntimePlatform.IPhonePlayer ? odkazIos : odkazAndroid);

        // In the editor the message is only logged and no intent is built.
        if (Application.isEditor) {
            Debug.Log("<color=white>SdileniManager: " + zpravy + "</color>");
            return;
        }

        AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), text.predmet);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), text.titulek);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), zpravy);

        // startActivity needs an Android activity, which UnityPlayer exposes as the static
        // currentActivity.
        AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
        currentActivity.Call ("startActivity", intentObject);
    }

    void Start() {
        if (PlatformyManager.MamTV || PlatformyManager.MamDesktop) SchovejTlacitka();
        if (!iOSPodpora && Application.platform == RuntimePlatform.IPhonePlayer) SchovejTlacitka();

        // Lokalizace textu

        if (lokalizace.predmet != null) text.predmet = lokalizace.predmet.VratLokalizaci(text.predmet);
        // Each lookup receives the current default text, and a missing component keeps that
        // default.
        if (lokalizace.titulek != null) text.titulek = lokalizace.titulek.VratLokalizaci(text.titulek);
        if (lokalizace.zpravy != null) text.zpravy = lokalizace.zpravy.VratLokalizaci(text.zpravy);
    }
    
    void SchovejTlacitka() {
        if (tlacitko != null) tlacitko.SetActive(false);

        // Null entries are skipped.
        foreach (GameObject t in tlacitka) if (t != null) t.SetActive(false);
    }

    // Pridani na pole vsechny inputy co jsou skryte pro kompatibilitu old verze
    private void OnValidate() {
        // Clearing the field after moving it means later validations add no duplicate entry.
        if (tlacitko != null) {
            tlacitka.Add(tlacitko);
            tlacitko = null;
            print("SDILENI MANAGER: CONVERTED");
        }
    }
}
