/*
 * Shows or hides an introduction text when the user clicks or taps a collider named buttonBG, and
 * keeps this object's children unrotated. Children are cached once in Start. Every frame their
 * world rotation is zeroed, then a mouse press with no finger down (a phone also reports a touch as
 * a mouse press) or the end of a single-finger touch is raycast from the main camera.
 */
using UnityEngine;


public class introduceButton : MonoBehaviour
{
   
    private Touch m_touch;
    public GameObject introText;
    private Transform[] children;
    private GameObject arCamera;
    private TextMesh tm;
   
    void Start()
    {

        children = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            children[i] = transform.GetChild(i);
        }
        introText = transform.Find("button").Find("Text").gameObject;
        arCamera = GameObject.Find("ARCamera");
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < children.Length; i++)
        {
            // Setting world euler angles cancels any rotation inherited from the parent, so the
            // children stay upright.
            children[i].eulerAngles = Vector3.zero;
        }


        if (Input.GetMouseButtonDown(0) && Input.touchCount == 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            bool isCollider = Physics.Raycast(ray, out hit);

            // Only the name of the first collider hit is checked; a hit on anything else leaves
            // the text unchanged.
            if (isCollider && hit.collider.name == "buttonBG")
            {
                if (!introText.activeSelf)
                {
                    introText.SetActive(true);
                }
                else
                {
                    introText.SetActive(false);
                }
            }
        }


        // Touches act on release and only when exactly one finger is down, so multi-finger
        // gestures never toggle the text.
        if (Input.touchCount == 1)
        {
            m_touch = Input.touches[0];
            if (m_touch.phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(m_touch.position);

                RaycastHit hit;
                bool isCollider = Physics.Raycast(ray, out hit);

                if (isCollider && hit.collider.name == "buttonBG")
                {
                    if (!introText.activeSelf)
                    {
                        introText.SetActive(true);
                    }
                    else
                    {

                        introText.SetActive(false);
                    }
                }
            }
        }
    }
}
