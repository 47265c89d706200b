/*
 * Pointer event listener for UI objects. Get finds or adds the listener on an object;
 * SetEventHandle keeps one handler and its parameters per EnumTouchEventType, and each pointer
 * event calls the handler of its kind with (this object, the event data, the parameters).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private Dictionary<EnumTouchEventType, OnTouchEventHandle> handles = new Dictionary<EnumTouchEventType, OnTouchEventHandle>();
    private Dictionary<EnumTouchEventType, object[]> handleParams = new Dictionary<EnumTouchEventType, object[]>();

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    //设置事件，同一事件类型只保留最后设置的处理
    public void SetEventHandle(EnumTouchEventType touchType, OnTouchEventHandle handle, params object[] handleParams)
    {
        handles[touchType] = handle;
        this.handleParams[touchType] = handleParams;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        CallHandle(EnumTouchEventType.OnClick, eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        CallHandle(EnumTouchEventType.OnDown, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CallHandle(EnumTouchEventType.OnUp, eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        CallHandle(EnumTouchEventType.OnEnter, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CallHandle(EnumTouchEventType.OnExit, eventData);
    }

    private void CallHandle(EnumTouchEventType touchType, PointerEventData eventData)
    {
        OnTouchEventHandle handle;
        if (handles.TryGetValue(touchType, out handle))
        {
            handle(gameObject, eventData, handleParams[touchType]);
        }
    }
}
