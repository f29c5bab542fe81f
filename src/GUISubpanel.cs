/*
 * Shows one panel of a group and hides the rest, starting with prvniPanel and with its toggle
 * switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISubpanel : MonoBehaviour
{
    [Space]
    public GameObject prvniPanel;
    [Tooltip ("Toggle pridruzeny k prvnimu panelu, ktery bude vybrany na zacatku")]
    public Toggle prvniToggle;
    [Space]
    [Tooltip("Potrebuju to, abych mohl zbytek vypnout")]
    public GameObject[] subpanel;

    /// <summary>
    /// Only entries of subpanel are touched: a panel outside the array stays as it is, and null
    /// hides them all.
    /// </summary>
    public void Proved(GameObject panel)
    {
        foreach (GameObject sub in subpanel)
        {
            if (sub == panel)
            {
                sub.SetActive(true);
            }
            else
            {
                sub.SetActive(false);
            }
        }
    }

    void Start ()
    {
        if (prvniToggle != null)
        {
            prvniToggle.isOn = true;
        }
        Proved (prvniPanel);
    }
}
