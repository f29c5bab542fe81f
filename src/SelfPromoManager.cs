/*
 * Shows a list of other games or opens a store page, and can show a one-time campaign image over
 * the menu. Proved starts NactiData, which reads a remote list into static fields, then, depending
 * on platform, builds the icon list or opens a web page. ZobrazPanelIkonek waits for that data and
 * starts one VytvorIkonku per row; the downloads run together, but the shared counter
 * jakouIkonkuVyrabim makes icons get added in file order. For the campaign, Awake calls
 * KampanNastav, which hooks KampanZobraz to the menu panel. From there the flow runs through
 * KampanZobrazCoroutine, KampanZobraz(string) and KampanNastavRozmery, which sizes and shows the
 * image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Networking;

public class SelfPromoManager : MonoBehaviour {

    [Space]
    public DebugNastaveni debug;
    [System.Serializable]
    public class DebugNastaveni {
        [Space]
        [Tooltip("Vzdycky bude kampan provedena")]
        public bool vynutKampan;
        [Tooltip("Nikdy nebude kampan provedena")]
        public bool zakazKampan;
    }


    [Header("Chovani")]
    public ChovaniProvedeni chovaniMobilni;
    public ChovaniProvedeni chovaniDesktop;
    public enum ChovaniProvedeni {
        SeznamHer,
        ZobrazWeb
    } 

    [Header("Fonty")]
    public Font font;

    [Header("Polozky Nastaveni")]
    public bool nadpisUpper;
    public bool popisUpper;

    [Header("Seznam her")]
    [Tooltip("Pouziva taky kampan!")]
    public string nezobrazujHru = "NINJA WARRIOR TEMPLE";

    [Space]
    [Tooltip("Panel kdyz se vracim zpatky (pouze selfpromo)\nNepovinne - jinak se zobrazi posledni panel")]
    public GameObject panelZpet;

    [Header("Zobraz Web")]
    public string webAndroid = "https://store.example/android/games";
    public string webIphone = "https://store.example/ios/games";
    public string webDesktop = "https://games.example/hry.html";
    public int velikostNadpisu = 30;
    public int velikostPopisku = 20;

    [Space]
    [Tooltip("Jinak pouzije Prvni Panel z PM")]
    public GameObject panelZobrazeniKampaneOverride;


    /// <summary>
    /// Overwritten with column 0 of each campaign row while scanning; ProvedKampanZpet stores the
    /// flag under "SelfpromoKampan_" plus this id.
    /// </summary>
    public static string idKampane = string.Empty;
    [Header("Kampan")]
    [Tooltip("Pokud nechci placnout kampan primo, ale jenom zobrazit tlacitko, ktere spusti kampan\n\nVolam: ProvedKampanManualne();\n\nNepovinne")]
    public Button kampanManualneTlacitko;
    [Space]
    [Tooltip("Jazyk se bere z ReklamaManager")]
    public bool deaktivujKampanJazykem;
    [Tooltip("Nepovinne")]
    public GameObject panelKampan;

    [Tooltip("Samotny obrazek s kampani")]
    public RawImage kampanObrazek;
    [Space]
    [Range(0f, 1f)]
    public float kampanNasobic = 1f;
    [Tooltip("Pri kterem volani se provede")]
    [Range(1, 5)]
    public int kampanKdyProvest = 1;
    /// <summary>
    /// Stays true until the first image download starts; after that, KampanZobrazCoroutine skips
    /// reading the list and reuses wwwTexture.
    /// </summary>
    public static bool nactiKampan = true;

    [HideInInspector]
    public GameObject kampanDownloadAndroid;
    [HideInInspector]
    public GameObject kampanDownloadApple;


    [Header("Komponenty scena")]
    [Tooltip("Scaler od Selfproma pro nastaveni vysky")]
    public CanvasScaler scaler;

    public PanelManager panelManager; //PanelManager (objekt ve scene)
    public GameObject panelSelfpromo; //Panel: Self Promo
    [Tooltip("Tlacitko, ktere se schova pro nepodporovane platformy - Nepovinne")]
    public GameObject quarilinGamesTlacitko;
    [Tooltip("Schova nepotrebne GUI\nPo navratu zase zobrazi")]
    public GameObject[] schovejPriZobrazeni;


    [Header("Systemove komponenty")]
    public Transform selfPromoIkonkaPrefab; //SelfPromoIkonka Prefab

    [Space]
    public Transform ikonkyParent; //Objekt: Seznam IkonekViewport

    [Tooltip("Mam na ikonkyParent")]
    public ScrollRect scrollRect; //Parent: Seznam Ikonek
    [Tooltip("Je childem od Ikonky Parent")]
    public Text textLoading; //Text: Loading

    private string dataUrl = "https://games.example/selfpromo/selfpromo.txt";
    private string dataUrlKampan = "https://games.example/selfpromo/kampan/kampan.txt";

    private string downloadAndroidKampan = string.Empty;
    private string downloadIOSKampan = string.Empty;

    /// <summary>
    /// Index of the row allowed to instantiate next; each VytvorIkonku waits until this equals its
    /// own index, then increments it.
    /// </summary>
    private int jakouIkonkuVyrabim = 0;
    private int pocetNactenychPolozek = 0;
    /// <summary>
    /// Set on the first online call of ZobrazSeznamHer, so the icons are built only once.
    /// </summary>
    private bool nacitaniIkonekVolano = false;

    /// <summary>
    /// Set by ProvedKampanManualne; KampanZobraz(string) waits on it when a manual button is
    /// assigned.
    /// </summary>
    private bool kampanManualneKliknuto = false;
    private RectTransform panelIkonek;

    /// <summary>
    /// Static so the loaded list survives for other instances; NactiData fills radky, pocetPolozek,
    /// dataTxt and dataNactena.
    /// </summary>
    public static string[] radky;
    public static int pocetPolozek = 0;
    public static bool dataNactena = false;
    public static string dataTxt;
    public static WWW wwwTexture;
    public static bool kampanZobrazena = false;
    public static SelfPromoManager instance = null;

    public void ProvedBrowser() {
        ZobrazWeb();
    }

    /// <summary>
    /// The data download runs alongside the panel switch, and ZobrazPanelIkonek waits for it; the
    /// analytics event is sent whichever behaviour runs.
    /// </summary>
    public void Proved() {

        if ( Application.internetReachability != NetworkReachability.NotReachable && !dataNactena ) {
            StartCoroutine(NactiData());
        }

        if (PlatformyManager.MamDesktop) {

            switch(chovaniDesktop) {

                case ChovaniProvedeni.SeznamHer:
                    ZobrazSeznamHer();
                    break;

                case ChovaniProvedeni.ZobrazWeb:
                    ZobrazWeb();
                    break;

            }

        }
        else {

            switch (chovaniMobilni) {

                case ChovaniProvedeni.SeznamHer:
                    ZobrazSeznamHer();
                    break;

                case ChovaniProvedeni.ZobrazWeb:
                    ZobrazWeb();
                    break;

            }
        }

        UnityAnalyticsManager.instance.Udalost("Selfpromo", "Kliknuto", "Seznam her");

    }

    /// <summary>
    /// Only hides the icon list; nacitaniIkonekVolano stays true, so reopening shows the already
    /// built icons.
    /// </summary>
    public void ProvedZpet() {
        ikonkyParent.gameObject.SetActive(false);
        textLoading.gameObject.SetActive(false);

        if (panelZpet != null) {
            panelManager.ZobrazPanel(panelZpet);
        }
        else {
            panelManager.ZobrazMinulyPanel(true);
        }


        foreach (GameObject go in schovejPriZobrazeni) {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// The editor uses the Android link, and other platforms leave kam empty. The campaign is then
    /// marked as done through ProvedKampanZpet.
    /// </summary>
    public void ProvedKampan() {

        var kam = string.Empty;

        if ( Application.platform == RuntimePlatform.Android || Application.isEditor ) {
            kam = downloadAndroidKampan;
        }
        else if ( Application.platform == RuntimePlatform.IPhonePlayer) {
            kam = downloadIOSKampan;
        }

        Application.OpenURL(kam);
        UnityAnalyticsManager.instance.Udalost("Selfpromo", "Kampan", kam);
        print("SelfPromo Kampan: Oteviram " + kam);

        ProvedKampanZpet();
    }

    /// <summary>
    /// Writes the flag that KampanZobrazCoroutine checks, so this campaign id is skipped on later
    /// runs; ProvedKampanPozdeji writes nothing, so the same campaign can appear again.
    /// </summary>
    public void ProvedKampanZpet() {
        print("Selfpromo Kampan: Kampan se uz neprovede");
        PlayerPrefs.SetInt("SelfpromoKampan_" + idKampane, 1);
        KampanDoMenu();
    }

    public void ProvedKampanPozdeji() {
        print("Selfpromo Kampan: Provede se pozdeji");
        KampanDoMenu();
    }

    public void ProvedKampanManualne() {
        kampanManualneTlacitko.gameObject.SetActive(false);
        kampanManualneKliknuto = true;
    }

    /// <summary>
    /// Offline, each call shows the no-internet text. Online, loading starts only on the first
    /// call.
    /// </summary>
    void ZobrazSeznamHer() {
        panelManager.ZobrazPanel(panelSelfpromo);
        ikonkyParent.gameObject.SetActive(true);

        foreach(GameObject go in schovejPriZobrazeni ) {
            go.SetActive(false);
        }

        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if ( nacitaniIkonekVolano == false ) {
                nacitaniIkonekVolano = true;
                textLoading.text = GUILokalizaceManager.instance.LokalizaceSelfpromoLoading();
                textLoading.gameObject.SetActive(true);
                StartCoroutine(ZobrazPanelIkonek());
            }
        }
        else {
            textLoading.text = GUILokalizaceManager.instance.LokalizaceSelfpromoNoInternet();
            textLoading.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// On desktop the page opens in a new browser tab through JavaScript. The editor behaves like
    /// Android, and platforms not matched here do nothing.
    /// </summary>
    void ZobrazWeb() {

        if (PlatformyManager.MamDesktop) {
            Application.ExternalEval("window.open('" + webDesktop + "','_blank');");
            print("SelfPromo: Oteviram store Desktop");
        }
        else if (Application.isEditor || Application.platform == RuntimePlatform.Android) {
            Application.OpenURL(webAndroid);
            print("SelfPromo: Oteviram store Android");
        }
        else if ( Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL(webIphone);
            print("SelfPromo: Oteviram store iPhone");
        }

    }

    /// <summary>
    /// The loading text and icon list stay hidden until the list is opened; raycastTarget is turned
    /// off so the text does not catch clicks.
    /// </summary>
    void Awake() {

        instance = this;
        textLoading.font = font;
        textLoading.gameObject.SetActive(false);
        textLoading.raycastTarget = false;

        ikonkyParent.gameObject.SetActive(false);

        panelIkonek = GetComponent<RectTransform>();

        bool MozaikaActive = false;

        if (Application.platform == RuntimePlatform.tvOS || MozaikaActive) {
            if (quarilinGamesTlacitko != null) {
                quarilinGamesTlacitko.SetActive(false);
            }

            print("SelfPromo: Deaktivovano");
        }

        KampanNastav();
    }

    /// <summary>
    /// The campaign is only offered with panelKampan set, outside desktop and tvOS, when the
    /// language check does not disable it, and when the language is not Chinese. In that case
    /// KampanZobraz is registered to run when the menu panel is shown: the override, or else the
    /// first panel.
    /// </summary>
    void KampanNastav () {
        if (kampanManualneTlacitko != null) {
            kampanManualneTlacitko.gameObject.SetActive(false);
        }

        bool kampanVypnutaJazykem = false;
        bool mozaikaPruchodnost = false;

        if ( ReklamaManager.instance != null && ReklamaManager.instance.JazykDeaktivace() && deaktivujKampanJazykem ) {
            kampanVypnutaJazykem = true;
        }

        bool kampanSmer = false;

        if ( panelKampan != null && !kampanVypnutaJazykem && !PlatformyManager.MamDesktop && !mozaikaPruchodnost && !kampanSmer && Application.platform != RuntimePlatform.tvOS) {

            if (GUILokalizaceManager.instance == null || !GUILokalizaceManager.instance.CinskyJazyk) {
                panelManager.NastavMetoduPriZobrazeni(panelZobrazeniKampaneOverride == null ? panelManager.prvniPanel : panelZobrazeniKampaneOverride, KampanZobraz, true);

                if (kampanDownloadAndroid != null || kampanDownloadApple != null) {
                    Debug.Log("<color=red>Smaz tlacitka storu ze SelfProma Kampane! Uz je nepouzivam</color>");
                }
            }
            else {
                print("SelfPromo: Kampan nebude zobrazena");
            }
        }
        else {
            print("SelfPromo: Kampan nebude zobrazena");
        }
    }

    /// <summary>
    /// The counter lives in PlayerPrefs across sessions; a missing key reads as 0, so the first
    /// call stores 1.
    /// </summary>
    void KampanZobraz() {
        PlayerPrefs.SetInt("kampanKdyProvest", PlayerPrefs.GetInt("kampanKdyProvest") + 1);

        if (PlayerPrefs.GetInt("kampanKdyProvest") >= kampanKdyProvest) {

            if (Application.internetReachability != NetworkReachability.NotReachable) {
                StartCoroutine(KampanZobrazCoroutine());
            }
        }
        else {
            print("Kampan se jeste nebude provadet");
        }
    }

    /// <summary>
    /// The first campaign row that is for another game and not yet flagged starts the image load
    /// and ends the scan. If no row qualifies, kampanZobrazena becomes true and nothing more is
    /// tried this run.
    /// </summary>
    IEnumerator KampanZobrazCoroutine() {

        //id|index|odkaz android|odkaz apple|zobrazJenNaPlatforme

        if (!kampanZobrazena) {
            if (nactiKampan) {

                var kampan = new WWW(dataUrlKampan);
                yield return kampan;

                // Columns of each row are id, image URL, Android link, iOS link and the game name
                // at index 4.
                var radkyKampan = kampan.text.Split('\n');

                if (!Application.isEditor) {
                    debug.vynutKampan = false;
                }

                foreach (string radek in radkyKampan) {

                    var polozka = radek.Split(';');

                    idKampane = polozka[0];

                    try {                 
                        // A row with fewer than three columns, such as a trailing empty line,
                        // throws here and ends the coroutine without setting kampanZobrazena.
                        downloadAndroidKampan = polozka[2];  //Android
                    }
                    catch {
                        yield break;
                    }

                    downloadIOSKampan = polozka[3];

                    if (polozka[4].ToUpper() != nezobrazujHru.ToUpper()) {

                        if (PlayerPrefs.GetInt("SelfpromoKampan_" + idKampane) != 1 || debug.vynutKampan) {

                            print("SelfpromoKampan: " + idKampane + " | " + polozka[1] + " | Nacitam");

                            StartCoroutine(KampanZobraz(polozka[1]));

                            yield break;
                        }
                        else {
                            print("SelfpromoKampan: " + idKampane + " | " + polozka[1] + " | Jiz bylo zobrazeno");
                        }
                    }
                }

                kampanZobrazena = true;
            }
            else {
                // The list was read and the image download started on an earlier call, so only the
                // wait and display are repeated with the cached wwwTexture.
                print("SPKampan: Nactena, ale jeste nezobrazena");
                StartCoroutine(KampanZobraz(string.Empty));
            }
        }
        else {
            print("SPKampan: Kampan uz byla zobrazena drive");
        }
    }

    /// <summary>
    /// The empty string passed from the cached path is never used for a download, because
    /// nactiKampan is already false then.
    /// </summary>
    IEnumerator KampanZobraz (string obrazekKampane) {

        if ( kampanManualneTlacitko != null ) {
            //Ceka na kampanManualne
            kampanManualneTlacitko.gameObject.SetActive(true);
            yield return new WaitWhile(() => !kampanManualneKliknuto);
        }

        if ( nactiKampan ) {
            // Cleared before the download so the list and image are fetched at most once per run.
            nactiKampan = false;
            wwwTexture = new WWW(obrazekKampane);
        }

        yield return wwwTexture;

        KampanNastavRozmery();
    }

    /// <summary>
    /// The panel is switched only if the menu panel is still current. Otherwise kampanZobrazena
    /// stays false, and the next menu display tries again with the same texture.
    /// </summary>
    void KampanNastavRozmery() {

        if ( wwwTexture != null && wwwTexture.isDone ) {
            
            // Height-matched scaler: width = refY * w/h, height = refY; e.g. a 2:1 image at
            // reference height 1080 gives 2160 x 1080.
            if ( scaler.matchWidthOrHeight == 1f ) {
                float deleni = (float)wwwTexture.texture.width / wwwTexture.texture.height;
                KampanZobrazObrazek(new Vector2(scaler.referenceResolution.y * deleni, scaler.referenceResolution.y));
            }
            else {
                // Width-matched scaler: width = refX and height = refX * h / w; for example, a
                // 1000 x 500 image at reference width 1920 gives 1920 x 960.
                float deleni = (float)wwwTexture.texture.height / wwwTexture.texture.width;
                KampanZobrazObrazek(new Vector2(scaler.referenceResolution.x, scaler.referenceResolution.x * deleni));
            }

            kampanObrazek.texture = wwwTexture.texture;

            if ( panelManager.VratSoucasnyPanel().panel == (panelZobrazeniKampaneOverride == null ? panelManager.prvniPanel : panelZobrazeniKampaneOverride)) {
                panelManager.ZobrazPanel(panelKampan);
                kampanZobrazena = true;
            }
            else {
                print("SPKampan: Neni zobrazen spravny panel");
            }
        }
    }

    void KampanZobrazObrazek (Vector2 sirkaVyska) {
        sirkaVyska *= kampanNasobic;
        kampanObrazek.GetComponent<RectTransform>().sizeDelta = sirkaVyska;
    }

    void KampanDoMenu() {
        panelManager.ZobrazPanel(panelZobrazeniKampaneOverride == null ? panelManager.prvniPanel : panelZobrazeniKampaneOverride);
    }

    /// <summary>
    /// The text is split on newline, so a trailing newline adds an empty row that
    /// ZobrazIkonkuPodlePlatformy later rejects. On error dataNactena stays false, and the next
    /// Proved call downloads again.
    /// </summary>
    IEnumerator NactiData() {

        var data = new WWW(dataUrl);
        yield return data;

        dataTxt = data.text;
        radky = dataTxt.Split('\n');
        pocetPolozek = radky.Length;

        if (string.IsNullOrEmpty(data.error)) {
            dataNactena = true;
            print("SelfPromo: Nacteno");
        }
        else {
            textLoading.text = GUILokalizaceManager.instance.LokalizaceSelfpromoServerUnavailable();
        }

    }

    /// <summary>
    /// All rows start at once; jakouIkonkuVyrabim, not this loop, sets the order in the list.
    /// </summary>
    IEnumerator ZobrazPanelIkonek() {

        yield return new WaitWhile(() => !dataNactena);
        textLoading.gameObject.SetActive(false);

        for (var i = 0; i < pocetPolozek; i++) {
            StartCoroutine(VytvorIkonku(i));
        }

    }

    /// <summary>
    /// Row columns: 0 icon URL, 1 title, 2 description, 3 web address, 6 tags checked for "VR" and
    /// "TV". A rejected row still waits its turn and increments the counters, because the next row
    /// waits for that index.
    /// </summary>
    IEnumerator VytvorIkonku( int jakaPolozka ) {
        var polozka = radky[jakaPolozka].Split(';');

        if (ZobrazIkonkuPodlePlatformy(polozka)) {

            //Ikonka image
            WWW ikonka = new WWW(polozka[0]);
            yield return ikonka;
            yield return new WaitWhile(() => !ikonka.isDone);

            //Queue
            yield return new WaitUntil(() => jakouIkonkuVyrabim == jakaPolozka);

            //Instantiate
            var ikon = Instantiate(selfPromoIkonkaPrefab);
            ikon.SetParent(ikonkyParent, false);

            //Nova pozice
            var pos = ikon.GetComponent<RectTransform>().localPosition;
            // Sets local z to 0 so the icon lies in the parent's plane.
            pos = new Vector3(pos.x, pos.y, 0);
            ikon.GetComponent<RectTransform>().localPosition = pos;

            //Texture
            var tex = ikonka.texture;

            var ikonSP = ikon.GetComponent<SelfPromoIkonka>();
            ikonSP.ikonka.texture = tex;

            ikonSP.text.font = font;

            if (polozka[6].Contains("VR")) {
                ikonSP.ikonkaVR.SetActive(true);
            } else {
                ikonSP.ikonkaVR.SetActive(false);
            }

            if (nadpisUpper) {
                ikonSP.text.text = "<size=" + velikostNadpisu + ">" + polozka[1].ToUpper() + "</size>\n";
            }
            else {
                ikonSP.text.text = "<size=" + velikostNadpisu + ">" + polozka[1] + "</size>\n";
            }

            //Popisek
            var jazykJeSystemovy = false;
            foreach (SystemLanguage j in GUILokalizaceManager.instance.systemovyJazyk) {
                

                if (j == GUILokalizaceManager.soucasnyJazyk) {
                    jazykJeSystemovy = true;
                    break;
                }
            }

            if ( !jazykJeSystemovy || GUILokalizaceManager.soucasnyJazyk == SystemLanguage.English ) {
                if (popisUpper) {
                    ikonSP.text.text += "<size=" + velikostPopisku + ">" + polozka[2].ToUpper() + "</size>";
                } else {
                    ikonSP.text.text += "<size=" + velikostPopisku + ">" + polozka[2] + "</size>";
                }
            }

            //Web
            ikonSP.webAdresa = polozka[3];

            print("SelfPromo: Nacitam " + ikonSP.webAdresa);
        }
        else {
            yield return new WaitUntil(() => jakouIkonkuVyrabim == jakaPolozka);
        }

        // Both branches reach this point, which releases the row with the next index.
        pocetNactenychPolozek++;
        jakouIkonkuVyrabim++;

        yield return null;
    }

    bool ZobrazIkonkuPodlePlatformy ( string[] sloupce ) {

        // A row with fewer than seven columns, such as a trailing empty line, is not listed.
        if ( sloupce.Length < 7 ) {
            return false;
        }

        //Nezobrazuj Hru
        if ( sloupce[1].ToUpper() == nezobrazujHru.ToUpper() ) {
            return false;
        }

        // On TV platforms only rows whose column 6 contains "TV" are listed.
        if ( PlatformyManager.MamTV && !sloupce[6].Contains("TV")) {
            return false;
        }

        // Rows with an empty web address are dropped.
        if ( sloupce[3].Length == 0 ) {
            return false;
        }

        return true;
    }

}
