/*
 * Tracks whether a drag may move something: while a UI drag continues, canmove follows
 * controller.instance.count, and ending the drag always clears it. The last component to run Start
 * becomes the shared static instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Gamecontroller : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public static Gamecontroller instance;
    // Start is called before the first frame update
    public bool canmove;
    public GameObject BGao;
    void Start()
    {
        instance = this;
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
        }
    }
    void OnMouseDrag()
    {

    }
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {

        // A count of 1 enables moving and 2 or more disables it; 0 or a negative count leaves
        // canmove as it was.
        if (controller.instance.count == 1)
        {
            Debug.Log(controller.instance.count);
            canmove = true;
        }
        if (controller.instance.count >= 2)
        {
            Debug.Log(controller.instance.count);
            canmove = false;
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        canmove = false;
    }
}
