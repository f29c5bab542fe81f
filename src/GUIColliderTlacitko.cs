/*
 * Makes a 3D collider act as a press-and-release button. Each frame Update casts a ray from the
 * camera through the mouse position or the first touch and compares the nearest hit with tlacitko.
 * It invokes the dolu events on a press and the nahoru events on a release. Nothing happens in a
 * frame where any pointer is over an EventSystem UI element. The camera comes from the kamera
 * field or is looked up by tag, and nahoru can also fire anywhere on screen or when the component
 * is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class GUIColliderTlacitko : MonoBehaviour
{
    [Header ("Komponenty")]
    public Collider tlacitko;
    public Camera kamera;

    [Header ("Metody")]
    public Dolu dolu;
    public Nahoru nahoru;

    [Space]
    public string kameraTag = "<off>";

    [Space]
    [HideInInspector]
    public UnityEvent metody;
    [HideInInspector]
    public UnityEvent metodyNahoru;

    [System.Serializable]
    public class Dolu
    {
        [Space]
        public UnityEvent metody;
    }
    [System.Serializable]
    public class Nahoru
    {
        [Space]
        [Tooltip ("Nepotrebuju pouzit collider pro jeji zavolani, muze probehnout kdekoliv na obrazovce (zvednout prst uz muzu mimo collider)")]
        public bool kdekoliv;
        [Tooltip("Nahoru se zavola, kdyz az kdyz se GO schova")]
        public bool onDisable;
        [Space]
        public UnityEvent metody;
    }


    /// <summary>
    /// Fills kamera only while it is unset, so an assigned camera wins and a camera found once is
    /// reused on later calls.
    /// </summary>
    void NajdiKameru ()
    {
        if (kamera == null && kameraTag != "<off>")
        {
            kamera = GameObject.FindGameObjectWithTag (kameraTag).GetComponent<Camera> ();
        }
    }
    void Update()
    {
        //ne pres multitouch
        for (int i = 0, len = Input.touches.Length; i < len; i++)
        {
            Touch touch = Input.touches[i];
            // A single touch over UI ends the whole frame's handling, so a collider behind the UI
            // cannot be pressed through it.
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                return;
            }
        }
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }



        // Set whenever a mouse branch invokes events; the touch branches below run only while it
        // is still false, so a frame that handled the mouse skips the touch path.
        bool znoveNastaven = false;
        if (Input.GetMouseButtonDown(0))
        {
            NajdiKameru();
            Ray ray;
            RaycastHit hit;
            ray = kamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // Only the first collider the ray hits counts, so another collider in front of
                // tlacitko blocks the press.
                if (hit.collider == tlacitko)
                {
                    dolu.metody.Invoke();
                    znoveNastaven = true;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // With kdekoliv set, the release fires on any mouse-up, even when the press did not
            // start on the collider.
            if (nahoru.kdekoliv)
            {
                nahoru.metody.Invoke();
                znoveNastaven = true;
            }
            else
            {
                NajdiKameru();
                Ray ray;
                RaycastHit hit;
                ray = kamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider == tlacitko)
                    {
                        nahoru.metody.Invoke();
                        znoveNastaven = true;
                    }
                }
            }
        }

        if (Input.touchCount > 0 && !znoveNastaven)
        {
            // Only touch index 0 is read, so other fingers never press or release the button.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                NajdiKameru();
                Ray ray;
                RaycastHit hit;
                ray = kamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider == tlacitko)
                    {
                        dolu.metody.Invoke();
                        znoveNastaven = true;
                    }
                }
            }
        }
        if (Input.touchCount > 0 && !znoveNastaven)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (nahoru.kdekoliv)
                {
                    nahoru.metody.Invoke();
                    znoveNastaven = true;
                }
                else
                {
                    NajdiKameru();
                    Ray ray;
                    RaycastHit hit;
                    ray = kamera.ScreenPointToRay(Input.GetTouch(0).position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider == tlacitko)
                        {
                            nahoru.metody.Invoke();
                            znoveNastaven = true;
                        }
                    }
                }
            }
        }

    }

    void OnDisable()
    {
        // With onDisable set, the release events fire when the component or its object is
        // disabled, whatever the pointer is doing.
        if (nahoru.onDisable && nahoru.metody != null)
        {
            nahoru.metody.Invoke();
        }
    }
}
