/*
 * Inspector-only holder of a GUILokalizaceText list and an index limited to -1 through 5.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUILokalizaceExporter : MonoBehaviour
{
    [Space]
    public List<GUILokalizaceText> lokalizaceText = new List<GUILokalizaceText>();

    [Space]
    [Range (-1, 5)]
    public int nactiPouzeLokalizaci = -1;
}
