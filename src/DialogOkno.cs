using UnityEngine;

/// <summary>
/// Component on the root of an open dialog window: closes it after cas seconds of real time or on Cancel.
/// </summary>
public class DialogOkno : MonoBehaviour
{
	public float cas = 3f;
	public bool zavritCancel = true;

	[Tooltip("Pri zavreni vrati cas (Time.timeScale = 1)")]
	public bool pauza;

	float konec;

	void Start()
	{
		konec = Time.realtimeSinceStartup + cas;
	}

	void Update()
	{
		if (Time.realtimeSinceStartup >= konec || (zavritCancel && Input.GetButtonDown("Cancel")))
		{
			print("DO: Zaviram dialog");
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (pauza)
		{
			Time.timeScale = 1f;
		}
	}
}
