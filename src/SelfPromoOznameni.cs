/*
 * Moves the object's RectTransform back and forth along x or y by a sine offset each frame while
 * animuj is true; speed, range and axis are hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfPromoOznameni : MonoBehaviour {

    [HideInInspector]
    public TypAnimace typAnimace;
    [HideInInspector]
    public float rychlostAnimace;
    [HideInInspector]
    public float rozsahAnimace;
    [HideInInspector]
    public bool animuj = true;

    public enum TypAnimace {
        Horizontalni,
        Vertikalni
    }

    [Header("Komponenty")]
    public Text text;

    RectTransform rt;

    // Use this for initialization
    void Start () {
        rt = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {

        if (animuj) {
            // The offset is added to the current position rather than set from a start point, so
            // each frame moves by at most rozsahAnimace units and the object drifts as these steps
            // add up.
            float jakMoc = Mathf.Sin(Time.time * rychlostAnimace) * rozsahAnimace;

            switch (typAnimace) {
                case TypAnimace.Horizontalni:
                    rt.localPosition = new Vector3(rt.localPosition.x + jakMoc, rt.localPosition.y, rt.localPosition.z);
                    break;

                case TypAnimace.Vertikalni:
                    rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y + jakMoc, rt.localPosition.z);
                    break;
            }
        }
    }
}
