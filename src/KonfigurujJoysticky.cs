/*
 * Scene singleton that holds the touch and button GUI groups, which KonfigurujJoystickyNastaveni
 * switches on and off. It also suppresses or restores highlight visuals on schovaneSelectable. The
 * first NastavHighlight saves each Selectable's original sprite state, colours and highlight
 * trigger into three parallel lists that share one index. Later calls clear the highlight while
 * the control mode is not button control. When button control returns, they restore the saved
 * values and show the current panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class KonfigurujJoysticky : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the instance that woke last wins and other classes read it through this
    /// field.
    /// </summary>
    public static KonfigurujJoysticky instance = null;

    [Header("Nastaveni")]
    [Tooltip("Nepovinny panel pro skryti a odkryti, kdyz mam Ovladac (klavesnice)")]
    public GameObject[] dotykoveGUI = new GameObject[] { };
    public GameObject[] tlacitkoveGUI = new GameObject[] { };

    [Header("Selectable prvky")]
    public List<Selectable> schovaneSelectable = new List<Selectable>();

    /**
     * Highlight - ZrusHighlight
     * Settery se drzi v listech stejneho indexu
     * */
    List<SpriteState> spriteState = new List<SpriteState>();
    List<ColorBlock> colorBlock = new List<ColorBlock>();
    List<string> animationTrigger = new List<string>();

    bool highlightUlozen = false;
    bool highlightZrusen = false;

    [HideInInspector]
    public GameObject[] touchGUI = new GameObject[] { };

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Null entries are skipped, so index i in each list matches the i-th non-null Selectable, not
    /// its position in schovaneSelectable.
    /// </summary>
    void UlozHighlight() {
        spriteState.Clear();
        colorBlock.Clear();
        animationTrigger.Clear();

        foreach (Selectable s in schovaneSelectable) {
            if (s == null) {
                continue;
            }

            spriteState.Add(s.spriteState);
            colorBlock.Add(s.colors);
            animationTrigger.Add(s.animationTriggers.highlightedTrigger);
        }
    }

    bool MamZrusitHighlight() {
        if (KonfigurujJoystickyNastaveni.instance.MamTlacitkoveOvladani()) {
            return false;
        }
        return true;
    }

    public void NastavHighlight() {
        // Saving happens only once, so the stored values are the originals. A save after
        // suppression would record the cleared highlight.
        if (!highlightUlozen) {
            highlightUlozen = true;
            UlozHighlight();
        }

        if (MamZrusitHighlight()) {
            foreach (Selectable s in schovaneSelectable) {
                if (s == null) {
                    continue;
                }

                SpriteState spriteState = s.spriteState;
                spriteState.highlightedSprite = null;
                s.spriteState = spriteState;

                ColorBlock colorBlock = s.colors;
                // Making the highlight colour equal to the normal colour, with no highlight sprite
                // and the "Normal" trigger, makes a highlighted Selectable look unhighlighted.
                colorBlock.highlightedColor = colorBlock.normalColor;
                s.colors = colorBlock;

                AnimationTriggers animationTriggers = s.animationTriggers;
                animationTriggers.highlightedTrigger = "Normal";
                s.animationTriggers = animationTriggers;
            }
            highlightZrusen = true;
            print("KJoys: Vypinam highlight");
        } else if (highlightZrusen) {
            int i = 0;
            foreach (Selectable s in schovaneSelectable) {
                if (s == null) {
                    continue;
                }

                s.spriteState = spriteState[i];
                s.colors = colorBlock[i];
                AnimationTriggers animationTriggers = s.animationTriggers;
                animationTriggers.highlightedTrigger = animationTrigger[i];
                s.animationTriggers = animationTriggers;
                // i counts only non-null entries, matching the save order. This holds only while
                // the set of non-null Selectables is the same as at the save.
                i++;
            }

            PanelManager panelManager = FindObjectOfType<PanelManager>();
            if (panelManager != null && panelManager.VratSoucasnyPanel() != null) {
                panelManager.ZobrazPanel(panelManager.VratSoucasnyPanel().panel);
            }

            highlightZrusen = false;
            print("KJoys: Zapinam highlight");
        }
    }
}
