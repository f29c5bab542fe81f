/*
 * Invokes an inspector-configured UnityEvent through Proved; popis is not read here.
 */
using UnityEngine;

public class MetodyManager : MonoBehaviour
{
    [Space]
    public UnityEngine.Events.UnityEvent metoda;

    [Space]
    public string popis = string.Empty;

    public void Proved()
    {
        metoda.Invoke();
    }
}
