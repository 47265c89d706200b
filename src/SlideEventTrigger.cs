/*
 * Forwards pointer drags as per-event screen-pixel deltas on x and y to two callbacks, then sends
 * zero to both when the drag ends. setMoveAction must be called before any drag, because both
 * handlers invoke the delegates directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SlideEventTrigger : MonoBehaviour, IDragHandler,
                                    IInitializePotentialDragHandler, IEndDragHandler
{
    System.Action<float> BtnMoveX;
    System.Action<float> BtnMoveY;
    Vector2 LastMousePosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void setMoveAction(System.Action<float> btnMoveX, System.Action<float> btnMoveY)
    {
        BtnMoveX = btnMoveX;
        BtnMoveY = btnMoveY;
    }


    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        // Fires on press before dragging starts, so the first OnDrag delta is measured from the
        // press point.
        LastMousePosition = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            LastMousePosition = eventData.position;
        }
        else
        {
            LastMousePosition = eventData.position;
        }
        // Zero on both axes tells the receivers the movement has stopped.
        BtnMoveX(0);
        BtnMoveY(0);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Deltas are forwarded only in the Windows editor and on Android; elsewhere only the last
        // position is tracked. Example: last (100,200), now (110,200) gives BtnMoveX(10), and
        // BtnMoveY is not called.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.Android)
        {
            if (eventData.position.x != LastMousePosition.x)
            {
                BtnMoveX(eventData.position.x - LastMousePosition.x);
            }
            if (eventData.position.y != LastMousePosition.y)
            {
                BtnMoveY(eventData.position.y - LastMousePosition.y);
            }
        }

        LastMousePosition = eventData.position;
    }
}
