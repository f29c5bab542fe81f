/*
 * Swaps a renderer's material for novyMaterial when the graphics level is below (nizsi) or above
 * (vyssi) stupenGrafiky, and puts the saved material back otherwise. Proved runs on Start when
 * autoProved is set, and KvalitaOvladani calls it again after each level change.
 */
using UnityEngine;

public class KvalitaMaterial : MonoBehaviour
{
    [Header("Nastaveni")]
    public TypPorovnani typPorovnani;
    [Range(0, 5)]
    public int stupenGrafiky;
    public Material novyMaterial;

    public enum TypPorovnani { nizsi, vyssi }

    [Header("Komponenty")]
    public Renderer meshRenderer;

    /// <summary>
    /// Null until the first swap, so a restore does nothing on an object that was never swapped.
    /// </summary>
    Material puvodniMaterial;

    public void Proved()
    {
        if (meshRenderer != null)
        {
            switch (typPorovnani)
            {
                case TypPorovnani.nizsi:
                    // The comparison is strict: with stupenGrafiky 2, level 1 swaps, while level 2
                    // restores or keeps the original.
                    if (KvalitaSystem.instance.StupenGrafiky < stupenGrafiky)
                    {
                        // Reading meshRenderer.material gives the renderer's own instance; it is
                        // kept only once, so a call while already swapped keeps the original.
                        if (puvodniMaterial == null) { puvodniMaterial = meshRenderer.material; }
                        meshRenderer.material = novyMaterial;
                    }
                    else
                    {
                        if (puvodniMaterial != null)
                        {
                            meshRenderer.material = puvodniMaterial;
                        }
                    }
                    break;
                case TypPorovnani.vyssi:
                    // With stupenGrafiky 2, only level 3 or higher swaps.
                    if (KvalitaSystem.instance.StupenGrafiky > stupenGrafiky)
                    {
                        if (puvodniMaterial == null) { puvodniMaterial = meshRenderer.material; }
                        meshRenderer.material = novyMaterial;
                    }
                    else
                    {
                        if (puvodniMaterial != null)
                        {
                            meshRenderer.material = puvodniMaterial;
                        }
                    }
                    break;
            }
        }
    }

    [Space]
    public bool autoProved = true;

    void Start()
    {
        if (autoProved)
        {
            Proved();
        }
    }

    private void Reset()
    {
        // Reset runs when the component is added or reset in the editor and fills in the renderer
        // on the same object.
        meshRenderer = GetComponent<Renderer>();
    }
}
