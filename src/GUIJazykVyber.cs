using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIJazykVyber : MonoBehaviour
{
    [Space]
    public bool toUpper;

    [Space]
    public Dropdown dropdown;

    /// <summary>
    /// Blocks ProvedZmenu during Start, because setting dropdown.value there raises onValueChanged.
    /// </summary>
    private bool muzuZmenit = false;
    private bool restart = false;

    public void ProvedZmenu()
    {
        if (muzuZmenit)
        {
            PlayerPrefs.SetInt("JazykNastaven", dropdown.value);
            // The dropdown index is used directly as an index into systemovyJazyk.
            GUILokalizaceManager.soucasnyJazyk = GUILokalizaceManager.instance.systemovyJazyk[dropdown.value];
            DialogManager.instance.ZobrazDialog(GUILokalizaceManager.instance.LokalizaceRestart());
            StartCoroutine(Restart());
        }
    }

    IEnumerator Restart()
    {
        restart = true;
        // Two seconds to show the restart dialog. If the object is disabled meanwhile, OnDisable
        // reloads instead, so the restart still happens.
        yield return new WaitForSeconds (2f);
        restart = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnDisable()
    {
        if (restart)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    void Start ()
    {
        bool chineseHns = false;

        foreach (SystemLanguage jazyk in GUILokalizaceManager.instance.systemovyJazyk)
        {
            Dropdown.OptionData vD = null;

        
            // All Chinese variants collapse into one "Chinese" option, placed at the first one
            // encountered.
            if (jazyk == SystemLanguage.ChineseSimplified || jazyk == SystemLanguage.ChineseTraditional || jazyk == SystemLanguage.Chinese)
            {
                if (chineseHns)
                {
                    continue;
                }



                if (toUpper)
                {
                    vD = new Dropdown.OptionData ("CHINESE");
                }
                else
                {
                    vD = new Dropdown.OptionData("Chinese");
                }
                chineseHns = true;

            }
            else if (toUpper)
            {
                vD = new Dropdown.OptionData(jazyk.ToString().ToUpper());
            }
            else
            {
                vD = new Dropdown.OptionData(jazyk.ToString());
            }
            dropdown.options.Add(vD);
        }

        for (int i = 0; i < GUILokalizaceManager.instance.systemovyJazyk.Length; i++)
        {
            if (GUILokalizaceManager.soucasnyJazyk == GUILokalizaceManager.instance.systemovyJazyk[i])
            {
                dropdown.value = i;
            }
        }
        dropdown.RefreshShownValue ();
        muzuZmenit = true;
    }

    void Reset ()
    {
        dropdown = GetComponent<Dropdown>();
    }
}
