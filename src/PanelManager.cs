/*
 * Keeps one of a configured list of UI panels in view by activating the requested panel and
 * deactivating every other listed panel, either at once or after a delay run as a coroutine. Each
 * switch records the previous and current entries and then applies the new entry's settings in
 * order: video ad and banner, pause, selected button and highlight sound, cursor lock, inspector
 * and delegate callbacks, and extra objects to show or hide. The Cancel button runs the current
 * entry's escape button and escape methods. In the editor, OnValidate moves values from hidden old
 * per-panel fields into the grouped settings classes. Awake publishes the static instance, and
 * Start shows the first panel without a sound.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using System.Collections;
using System.Collections.Generic;

public class PanelManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awakened manager and never cleared here.
	/// </summary>
	public static PanelManager instance = null;

    [Space]
    public DebugPM debug;
	[Space]
	public  GameObject prvniPanel;
	[Space]
	public  Panely[] panely;
	[Space]
	public Audio audio;

	/// <summary>
	/// Chooses the highlight path in ProvedZobrazeniPanelu. Every ZobrazPanel and ZobrazPanelExit
	/// overload sets it before a switch, and it is read only when the switch actually runs.
	/// </summary>
	private bool highlightExit = false;
    /// <summary>
    /// Null until a panel whose name equals prvniPanel's name has been shown, then true. Nothing
    /// here sets it back to false except a write through the property.
    /// </summary>
    private bool? prvniPanelZobrazen = null;

	/// <summary>
	/// Only OnValidate reads these, moving them into audio; clearing audioSource there stops the
	/// move from repeating.
	/// </summary>
	[HideInInspector]
	public AudioSource audioSource;
	[HideInInspector]
	public AudioClip audioHighlight, audioHighlightExit;

	/// <summary>
	/// The entry shown before soucasnyPanel. If the same panel is shown again, both fields refer to
	/// that one entry.
	/// </summary>
	Panely minulyPanel;
	Panely soucasnyPanel;

	private float pocitaniCasu = 0f;

    public bool? PrvniPanelZobrazen
    {
        get
        {
            return prvniPanelZobrazen;
        }
        set
        {
            prvniPanelZobrazen = value;
        }
    }

	/// <summary>
	/// NastavPauzu calls these before it changes Time.timeScale, so the callbacks still see the old
	/// time scale.
	/// </summary>
	public delegate void MetodaPauzaAktivace();
	public MetodaPauzaAktivace metodaPauzaAktivace;

	public delegate void MetodaPauzaDeaktivace();
	public MetodaPauzaDeaktivace metodaPauzaDeaktivace;

    /*############################################# Zobrazeni panelu ##################################*/

    public void ZobrazPanel(GameObject jakyPanel)
    {
        // Stopping all coroutines cancels any pending delayed switch, so an older delayed call
        // cannot replace this panel later.
        StopAllCoroutines();
		highlightExit = false;

        ProvedZobrazeniPanelu(jakyPanel);
    }

    /// <summary>
    /// A delay of 0 waits until the end of the current frame. Any other value waits in unscaled
    /// seconds, so the countdown still runs while a pause holds timeScale at 0.
    /// </summary>
    public void ZobrazPanel(GameObject jakyPanel, float zaJakDlouhoZobrazit)
    {
        StopAllCoroutines();
		highlightExit = false;

		StartCoroutine(ProvedZobrazeniPaneluCekej(jakyPanel, zaJakDlouhoZobrazit));
    }

	/// <summary>
	/// With highlightExit set, the switch selects the exit button of the panel being left instead
	/// of the new panel's own button.
	/// </summary>
	public void ZobrazPanelExit(GameObject jakyPanel)
	{
		StopAllCoroutines();
		highlightExit = true;

		ProvedZobrazeniPanelu(jakyPanel);
	}

	public void ZobrazPanelExit(GameObject jakyPanel, float zaJakDlouhoZobrazit)
	{
		StopAllCoroutines();
		highlightExit = true;

		StartCoroutine(ProvedZobrazeniPaneluCekej(jakyPanel, zaJakDlouhoZobrazit));
	}

    /// <summary>
    /// The name resolves to the first listed panel with that GameObject name. An unknown name
    /// yields null, which ProvedZobrazeniPanelu logs and ignores.
    /// </summary>
    public void ZobrazPanel(string jakyPanel)
    {
        ZobrazPanel(NajdiPanelPodleJmena(jakyPanel));
    }

    public void ZobrazPanel(string jakyPanel, float zaJakDlouhoZobrazit)
    {
        // Coroutines still stop before the lookup, so an unknown name cancels a pending delayed
        // switch and then shows nothing.
        ZobrazPanel(NajdiPanelPodleJmena(jakyPanel), zaJakDlouhoZobrazit);
    }

    public void ZobrazEscapePanel()
    {
		// Does nothing while any DialogOkno exists in the scene or before any panel has been
		// shown.
		if (FindObjectOfType<DialogOkno>() == null && soucasnyPanel != null)
		{
			Panely stisknutyPanel = soucasnyPanel;
			if (soucasnyPanel.escapeButton != null)
			{
				// Both the escape button and the escape methods can run for a single press when
				// both are set; the methods are the pressed panel's, even when the button switches panels.
				soucasnyPanel.escapeButton.onClick.Invoke();
			}
			if (stisknutyPanel.escapeMetody != null)
			{
				stisknutyPanel.escapeMetody.Proved();
			}
		}
    }

    /// <summary>
    /// The parameter shadows the field of the same name. True routes the call through
    /// ZobrazPanelExit. Two calls swap between the two panels: after A then B, the first call shows
    /// A and sets minulyPanel to B, and the second shows B again.
    /// </summary>
    public void ZobrazMinulyPanel(bool highlightExit = false)
    {
		if (minulyPanel != null)
		{
			if (highlightExit)
			{
				ZobrazPanelExit(minulyPanel.panel);
			}
			else
			{
				ZobrazPanel(minulyPanel.panel);
			}
		}
		else
		{
			Debug.Log("<color=red>" + "PanelManager: Zadny minuly panel nebyl nastaven!" + "</color>");
		}
    }

	public void SchovejPanely()
	{
		// soucasnyPanel and minulyPanel stay unchanged, so Cancel still acts on the hidden current
		// entry.
		foreach (Panely panel in panely)
		{
			panel.panel.SetActive(false);
		}
	}

	public Panely VratSoucasnyPanel()
	{
		return soucasnyPanel;
	}

	public void NastavMetoduPriZobrazeni(Panely.MetodaZobrazPanel metoda, bool pridejMetodu = true)
	{
		// Each entry is handled through the GameObject overload, so a method passed here is
		// attached to every panel.
		foreach (Panely panel in panely)
		{
			NastavMetoduPriZobrazeni(panel.panel, metoda, pridejMetodu);
		}
	}

	public void NastavMetoduPriZobrazeni(string jmenoPanelu, Panely.MetodaZobrazPanel metoda, bool pridejMetodu = true)
	{
		foreach (Panely panel in panely)
		{
			if (panel.panel.name == jmenoPanelu)
			{
				// Adding appends to the delegate's invocation list. Replacing discards every
				// method attached earlier, including ones from the all-panels overload.
				if (pridejMetodu)
				{
					panel.metodaZobrazPanel += metoda;
				}
				else
				{
					panel.metodaZobrazPanel = metoda;
				}

				// Only the first entry with a matching name is changed.
				return;
			}
		}

		Debug.Log("<color=red>" + "PanelManager: Panel "+ jmenoPanelu +" nebyl nalezen. Metoda neprirazena</color>");
	}

	public void NastavMetoduPriZobrazeni(GameObject panel, Panely.MetodaZobrazPanel metoda, bool pridejMetodu = true)
	{
		foreach (Panely panelIteration in panely)
		{
			// Matches by reference, not by name, and stops at the first matching entry.
			if (panelIteration.panel == panel)
			{
				if (pridejMetodu)
				{
					panelIteration.metodaZobrazPanel += metoda;
				}
				else
				{
					panelIteration.metodaZobrazPanel = metoda;
				}

				return;
			}
		}

		Debug.Log("<color=red>" + "PanelManager: Panel "+ panel.name +" nebyl nalezen. Metoda neprirazena</color>");
	}

    /*######################################################### Editor #####################################*/

	void OnValidate() {

		/* Zvuky */

		if (audioSource != null)
		{
			// Runs only while the hidden audioSource is set; setting it to null afterwards makes
			// the move one-time.
			audio.source = audioSource;
			audio.highlight = audioHighlight;
			audio.highlightExit = audioHighlightExit;

			audioSource = null;
		}

		/* Old tlacitka */

		if (panely == null)
		{
			// The array can be null while the component is first created in the editor.
			return;
		}

		foreach(Panely p in panely)
		{
            /* Normal */

            if (p.GUIVyber.vyber == null && p.GUIVyber.vyberNahradni == null && p.GUIVyber.vyberExit == null && p.GUIVyber.vyberExitNahradni == null)
            {
                // Copies only when all four new selection fields are empty and at least one old
                // field is set. Clearing the old fields keeps a later validation from copying
                // empty values back over new ones.
                if (p.highlight != null || p.highlightNahradni != null || p.highlightExit != null || p.highlightExitNahradni != null)
                {
                    p.GUIVyber.vyber = p.highlight;
                    p.GUIVyber.vyberNahradni = p.highlightNahradni;
                    p.GUIVyber.vyberExit = p.highlightExit;
                    p.GUIVyber.vyberExitNahradni = p.highlightExitNahradni;

                    p.highlight = null;
                    p.highlightNahradni = null;
                    p.highlightExit = null;
                    p.highlightExitNahradni = null;
                }
            }

            /* VR */

            if (p.VR.schovejKurzor == false && p.VR.tlacitkoJeEscapeButton == false && p.VR.GUITransformace.Length == 0)
            {
                // Runs only while every VR field still holds its default, so it cannot overwrite
                // VR settings made later in the inspector; the old fields are cleared once moved.
                p.VR.schovejKurzor = p.schovejKurzorVR;
                p.VR.tlacitkoJeEscapeButton = p.triggerJeEscapeButton;
                p.VR.GUITransformace = p.GUITransformace;

                p.schovejKurzorVR = false;
                p.triggerJeEscapeButton = false;
                p.GUITransformace = string.Empty;
            }

            /* Zvuk */

            if (p.zvuk.deaktivace == false && p.zvuk.vyber == null && p.zvuk.vyberExit == null)
            {
                // All-default sound settings count as unmigrated. For example, an old bezZvuku of
                // true becomes deaktivace = true, and after that the condition fails on every
                // later validation.
                p.zvuk.deaktivace = p.bezZvuku;
                p.zvuk.vyber = p.audioHighlight;
                p.zvuk.vyberExit = p.audioHighlightExit;

                p.bezZvuku = false;
                p.audioHighlight = null;
                p.audioHighlightExit = null;
            }

            /* Reklama */

            if (p.reklamaZobrazeni.aktivni == false && p.reklamaZobrazeni.cas == 0f)
            {
                // A panel with ads switched off and a time of 0 looks unmigrated, so the old
                // values are cleared once copied and a later validation copies nothing back.
                p.reklamaZobrazeni.aktivni = p.reklama;
                p.reklamaZobrazeni.cas = p.reklamaCas;

                p.reklama = false;
                p.reklamaCas = 0f;
            }
        }
    }

    /*######################################################### Inicializace ##############################*/

    void Awake() {
        instance = this;
    }

    void Start() {
        // With false, the first panel is shown only if nothing has been shown yet, for example by
        // a switch made from another component's Awake. The switch plays no highlight sound.
        ZobrazPrvniPanel(false);
    }

    /// <summary>
    /// The default true reshows prvniPanel even over a panel already in view, again without sound.
    /// </summary>
    public void ZobrazPrvniPanel(bool vynut = true)
    {
        if (prvniPanel != null)
        {
            if (soucasnyPanel == null || vynut)
            {
                ProvedZobrazeniPanelu(prvniPanel, false);
            }
        }
    }

    /*######################################################### Input #####################################*/

    void Update() {
        // Uses the legacy Input manager, so a button named Cancel must exist in the input
        // settings.
        if (Input.GetButtonDown("Cancel"))
        {
            ZobrazEscapePanel();
        }
    }

    /*######################################################### Panely #####################################*/

    GameObject NajdiPanelPodleJmena(string jmenoPanelu)
    {
        // An empty name is only logged. The search still runs and normally falls through to the
        // null return.
        if (jmenoPanelu.Length == 0)
        {
            Debug.Log("<color=red>" + "PanelManager: Nebylo zadano jmeno panelu" + "</color>");
        }

        foreach (Panely panel in panely)
        {
            if (panel.panel.name == jmenoPanelu)
            {
                return panel.panel;
            }
        }

        Debug.Log("<color=red>" + "PanelManager: Panel " + jmenoPanelu + " nebyl nalezen" + "</color>");

        return null;
    }

	/*############################################## Zobrazeni ##################################*/

    private IEnumerator ProvedZobrazeniPaneluCekej(GameObject jakyPanel, float zaJakDlouhoZobrazit)
    {
        // Example: 0.5 waits half a real second, even at timeScale 0, and then switches. 0 defers
        // the switch to the end of the frame.
        if (zaJakDlouhoZobrazit == 0f)
        {
            yield return new WaitForEndOfFrame();
        }
        else
        {
            yield return new WaitForSecondsRealtime(zaJakDlouhoZobrazit);
        }

        ProvedZobrazeniPanelu(jakyPanel);
    }

	private void NastavPauzu()
	{
		// With Vypnuto neither branch runs, and timeScale keeps whatever value it had.
		if (soucasnyPanel.pauza == Panely.Pauza.Aktivace)
		{
			if (metodaPauzaAktivace != null)
			{
				metodaPauzaAktivace();
			}

			Time.timeScale = 0f;
		}
		else if (soucasnyPanel.pauza == Panely.Pauza.Deaktivace)
		{
			if (metodaPauzaDeaktivace != null)
			{
				metodaPauzaDeaktivace();
			}

			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// zvuk is false only on the first-panel path, and it silences the highlight sounds.
	/// </summary>
	void ProvedZobrazeniPanelu(GameObject jakyPanel, bool zvuk = true)
    {
        if (jakyPanel == null)
        {
            Debug.Log("<color=red>" + "PanelManager: Zadny panel nebyl prepnut" + "</color>");

            return;
        }

        if (ReklamaManager.instance != null)
        {
            // While an ad is shown, switches are dropped, not queued. A delayed switch that
            // finishes during an ad is lost.
            if (ReklamaManager.instance.JeReklamaZobrazena())
            {
                return;
            }
        }

        /* Update */

        foreach (Panely p in panely)
        {
            /* Panely */

            if (p.panel == jakyPanel)
            {
                // Every other entry in the list is deactivated in the else branch, including
                // entries visited before this match.
                minulyPanel = soucasnyPanel;
                soucasnyPanel = p;

                soucasnyPanel.panel.SetActive(true);

                /* Reklama */

                if (soucasnyPanel.reklamaZobrazeni.aktivni)
                {
                    if (ReklamaManager.instance != null)
                    {
                        // cas is limited to 0..2 in the inspector. A value of 0 uses
                        // ReklamaManager's overload without a delay.
                        if (soucasnyPanel.reklamaZobrazeni.cas > 0f)
                        {
                            ReklamaManager.instance.ZobrazReklamu(soucasnyPanel.reklamaZobrazeni.cas);
                        }
                        else
                        {
                            ReklamaManager.instance.ZobrazReklamu();
                        }
                    }
                }

                // Vypnuto leaves the banner in whatever state it has. Zobraz and Schovej show or
                // hide it only when UnityAds_moje.instance exists.
                if (soucasnyPanel.reklamaZobrazeni.banner != Panely.Reklama.BannerNastaveni.Vypnuto)
                {
					if (UnityAds_moje.instance != null)
					{
						if (soucasnyPanel.reklamaZobrazeni.banner == Panely.Reklama.BannerNastaveni.Zobraz)
						{
							UnityAds_moje.instance.ZobrazBanner();
						}
						else if (soucasnyPanel.reklamaZobrazeni.banner == Panely.Reklama.BannerNastaveni.Schovej)
						{
							UnityAds_moje.instance.SchovejBanner();
						}
					}
                }

                /* Pauza */

                NastavPauzu();

                /* GUI */

                if (soucasnyPanel.GUIVyber.vyber == null) {
                    // With no main selection configured, the selection is cleared so that a button
                    // from the previous panel does not stay selected.
                    if (EventSystem.current != null)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                    }
                }
                else
                {
					// This branch needs the new panel's vyber to be set, yet it selects the exit
					// button of minulyPanel, the panel being left. If there is no previous panel,
					// nothing is selected and no sound plays.
					if (highlightExit)
					{
						if (minulyPanel != null)
						{
							HighlightTlacitka(minulyPanel, true);

							// The panel's own exit clip comes first, with the global exit clip as
							// fallback. Both play through audio.source.
							if (zvuk && soucasnyPanel.zvuk.deaktivace == false)
							{
								if (soucasnyPanel.zvuk.vyberExit != null)
								{
									audio.source.PlayOneShot(soucasnyPanel.zvuk.vyberExit);
								}
								else if (audio.highlightExit != null)
								{
									audio.source.PlayOneShot(audio.highlightExit);
								}
							}
						}
					}
					else
					{
						// Normal path: the new panel's own vyber is selected, or its substitute if
						// vyber is unusable.
						HighlightTlacitka(soucasnyPanel, false);

	                    if (zvuk && soucasnyPanel.zvuk.deaktivace == false)
	                    {
							if (soucasnyPanel.zvuk.vyber != null)
							{
								audio.source.PlayOneShot(soucasnyPanel.zvuk.vyber);
							}
							else if (audio.highlight != null)
							{
								audio.source.PlayOneShot(audio.highlight);
							}
	                    }
					}
                }

                // Reads the panel-level schovejKurzor, not VR.schovejKurzor. The cursor is changed
                // only when KurzorManager.instance exists.
                if (KurzorManager.instance != null)
                {
                    if (soucasnyPanel.schovejKurzor)
                    {
                        KurzorManager.instance.Aktivace = false;
                        Cursor.lockState = CursorLockMode.Locked;
                        Cursor.visible = false;
                    }
                    else
                    {
                        KurzorManager.instance.Aktivace = true;
                        Cursor.lockState = CursorLockMode.None;
                        Cursor.visible = true;
                    }
                }

                /* Metody */

                if (p.metody.GetPersistentEventCount() > 0)
                {
                    // Invoked only when listeners are assigned in the inspector. Listeners added
                    // only at runtime with AddListener leave the count at 0 and are skipped.
                    p.metody.Invoke();
                }

                // The delegate runs after the UnityEvent, and both run before the extra objects
                // are shown or hidden.
                if (p.metodaZobrazPanel != null)
                {
					p.metodaZobrazPanel();
                }

                /* Zobraz / Schovej */

                if (p.zobrazSchovej.zobraz != null)
                {
                    // Null entries are skipped. The show list runs before the hide list, so an
                    // object in both lists ends up hidden.
                    foreach (GameObject panel in p.zobrazSchovej.zobraz)
                    {
						if (panel != null)
						{
		                    panel.SetActive(true);
						}
                    }
                }

                if (p.zobrazSchovej.schovej != null)
                {
                    foreach (GameObject panel in p.zobrazSchovej.schovej)
                    {
						if (panel != null)
						{
							panel.SetActive(false);
						}
                    }
                }
            }
            else
            {
                p.panel.SetActive(false);
            }
        }

        // Compares names, so any object sharing prvniPanel's name also sets the flag. It is set
        // only after every callback of this switch has run.
        if (prvniPanel != null && jakyPanel.name == prvniPanel.name)
        {
            PrvniPanelZobrazen = true;
        }
    }

	void HighlightTlacitka(Panely panel, bool exitHighlight)
	{
		// Even on the exit path the panel's main vyber must be set. Without it, the selection is
		// left as it was.
		if (EventSystem.current != null && panel.GUIVyber.vyber != null)
		{
			if (exitHighlight)
			{
				if (NahradniTlacitko(panel.GUIVyber.vyberExit))
				{
					if (panel.GUIVyber.vyberExitNahradni != null)
					{
						EventSystem.current.SetSelectedGameObject(panel.GUIVyber.vyberExitNahradni);
					}
					else
					{
						Debug.Log("<color=red>" + "Nahradni Exit tlacitko nebylo nastaveno, ale je volano! " + "</color>" + panel.panel.name);
					}
				}
				else
				{
					// An empty vyberExit passes the usability test as false, so null is selected
					// and the highlight is cleared.
					EventSystem.current.SetSelectedGameObject(panel.GUIVyber.vyberExit);
				}
			}
			else
			{
				if (NahradniTlacitko(panel.GUIVyber.vyber))
				{
					if (panel.GUIVyber.vyberNahradni != null)
					{
						EventSystem.current.SetSelectedGameObject(panel.GUIVyber.vyberNahradni);
					}
					else
					{
						// The missing substitute is logged only when KonfigurujJoystickyNastaveni
						// reports button control. The selection is left unchanged either way.
						if (KonfigurujJoystickyNastaveni.instance.MamTlacitkoveOvladani())
						{
							Debug.Log("<color=red>" + "Nahradni tlacitko nebylo nastaveno, ale je volano! " + "</color>" + panel.panel.name);
						}
					}
				}
				else
				{
					EventSystem.current.SetSelectedGameObject(panel.GUIVyber.vyber);
				}
			}
		}
	}

	/// <summary>
	/// Returns true when the button is set but its own active flag is off or its Selectable is not
	/// interactable; null returns false. activeSelf ignores parents, so a button hidden only by an
	/// inactive parent still counts as usable.
	/// </summary>
	bool NahradniTlacitko(GameObject tlacitkoHighlight)
	{
		if (tlacitkoHighlight != null)
		{
			if (tlacitkoHighlight.activeSelf == false)
			{
				return true;
			}
			else if (tlacitkoHighlight.GetComponent<Selectable>() != null && tlacitkoHighlight.GetComponent<Selectable>().interactable == false)
			{
				return true;
			}
		}

		return false;
	}

	/*######################################################### Tridy #####################################*/

    [System.Serializable]
    public class DebugPM
    {
        [Space]
        public bool vypisVybrane;
        public bool vypisSoucasnyPanel;

        [Space]
        [Tooltip("Nastavi jako docasny prvni panel")]
        public bool testPanelAktivni;
        public GameObject testPanel;
    }

	[System.Serializable]
	public class Audio
	{
		[Space]
		public AudioClip highlight;
		public AudioClip highlightExit;

		[Space]
		public AudioSource source;
	}

    [System.Serializable]
    public class Panely
    {
		[Header("Editor")]
		[Tooltip("Pro rychle nalezeni")]
		public string popis;
		
        /* Nastaveni */

		[Header("Nastaveni")]
		[Tooltip("Prefix nebo Postfix \"OLD\" nezobrazi tlacitko pro rychlou navigaci")]
		public GameObject panel;

        public enum Pauza
        {
            Vypnuto,
            Aktivace,
            Deaktivace
        }
		[Tooltip("Vypnuto - Nic se nebude delat" + "\nAktivace - Pauza se aktivuje" + "\nDeaktivace - Pauza se deaktivuje")]
		public Pauza pauza;

		[Space]
		[Tooltip("Uzamkne a schova kurzor")]
		public bool schovejKurzor;

		/* Escape */

		[Header("Escape")]
		[Tooltip("Jake tlacitko se provadi navrat (Cancel, ESC, Back)")]
		public Button escapeButton;

		/// <summary>
		/// Proved runs after the escape button's onClick when both are set.
		/// </summary>
		public MetodyManager escapeMetody;

		/* Reklama */

		[Space]
		public Reklama reklamaZobrazeni;

		[System.Serializable]
		public class Reklama
		{
            [Header("Video reklama")]
            [Tooltip("Zobrazi se reklama pri aktivaci panelu?")]
            public bool aktivni;
            [Tooltip("Za jak dlouho zobrazi")]
			[Range(0.0f, 2.0f)]
            public float cas;

            [Header("Banner reklama")]
            public BannerNastaveni banner;
			public enum BannerNastaveni
			{
				Vypnuto,
				Zobraz,
				Schovej
			}
		}

        /* GUI */

		[Tooltip("At dulezite panely snadneji zakliknu")]
		[Range(1, 3)]
		public int tlacitkoVelikost = 1;

		[Space]
		public VyberGUI GUIVyber;

		[System.Serializable]
		public class VyberGUI
		{
			[Header("Normal")]
			[Tooltip("Co bude vybrane na soucasnem panelu pri jeho zobrazeni")]
			public GameObject vyber;
			[Tooltip("Kdyz je hlavni highlight deaktivni nebo schovany")]
			public GameObject vyberNahradni;

			[Header("Exit")]
			[Tooltip("Co bude vybrane, kdyz se zobrazi novy panel" + "\nNevyplnuj pro deaktivaci highlight")]
			public GameObject vyberExit;
			[Tooltip("Kdyz je hlavni highlight exit deaktivni nebo schovany")]
			public GameObject vyberExitNahradni;
		}

		/* Zvuk */

		[Space]
		public Zvuk zvuk;

		[System.Serializable]
		public class Zvuk
		{
			[Space]
			public bool deaktivace;

			[Space]
			public AudioClip vyber;
			public AudioClip vyberExit;
		}

		/* VR */

		[Space]
		public VRGUI VR;

		[System.Serializable]
		public class VRGUI
		{
			[Space]
			public bool schovejKurzor;

			[Space]
			[Tooltip("VR Trigger (tap) bude volat Escape Button, musi byt vyplnen" + "\n\nDaydream nepouziva, protoze ma vlastni zpet" + "\nStandalone taky nepouziva, protoze ma ovladac")]
			public bool tlacitkoJeEscapeButton;

			[Tooltip("Jmeno transformacniho setu - Nepovinne")]
			public string GUITransformace = string.Empty;
		}

		/* Zobraz / Schovej */

		[Space]
		public ZobrazSchovej zobrazSchovej;

		[System.Serializable]
		public class ZobrazSchovej
		{
			[Space]
			public GameObject[] zobraz;
			public GameObject[] schovej;
		}

		/* Metody */

		[Space]
		[Tooltip("Metody ktere se zobrazi po zobrazeni panelu (pred delegatovou metodou)")]
		public UnityEvent metody;

        public delegate void MetodaZobrazPanel();
        /// <summary>
        /// Filled at runtime by NastavMetoduPriZobrazeni and called on every switch to this panel.
        /// </summary>
        public MetodaZobrazPanel metodaZobrazPanel;

        /* Skryte */

        [HideInInspector]
        public GameObject highlight, highlightNahradni, highlightExit, highlightExitNahradni;
        [HideInInspector]
        public bool schovejKurzorVR, triggerJeEscapeButton;

		[HideInInspector]
		public string GUITransformace = string.Empty;

        [HideInInspector]
        public bool bezZvuku;
        [HideInInspector]
        public AudioClip audioHighlight, audioHighlightExit;

        [HideInInspector]
        public bool reklama;
        [HideInInspector]
        public float reklamaCas;
    }
}
