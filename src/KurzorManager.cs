/*
 * Publishes its latest instance through a static field and exposes a flag as Aktivace; a
 * root-level object survives scene loads.
 */
using UnityEngine;

public class KurzorManager : MonoBehaviour
{
    public static KurzorManager instance;
    [Space]
    public bool debugSchovejMys;
    [Space]
    [Range(0f, 10f)] public float casSchovani = 6f;

    private bool aktivni = true;

    public bool Aktivace
    {
        get { return aktivni; }
        set { aktivni = value; }
    }

	private void Awake()
	{
        instance = this;

        // DontDestroyOnLoad applies only to root objects, so a parented instance follows its
        // parent's lifetime.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
