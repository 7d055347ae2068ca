/*
 * Attaches one pointer-event component to a UI object and passes the EventSystem's click, down and
 * up callbacks on to public delegate fields. Static Get finds or adds that component, and each Reg
 * helper goes through Get and appends a handler with +=, so callers never add the component
 * themselves.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮点击、按下与抬起事件
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// These are multicast delegates, and assigning one with = instead of += drops every handler
    /// already registered.
    /// </summary>
    public Action<PointerEventData> onBtnClick;
    public Action<PointerEventData> onBtnDown;
    public Action<PointerEventData> onBtnUp;

    public Action<PointerEventData> onBeginDrag;
    public Action<PointerEventData> onDrag;
    public Action<PointerEventData> onEndDrag;

    //---------------------注册按钮事件								
    public static EventTriggerListener Get(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        // GetComponent comes first so that repeated calls reuse one listener per object instead of
        // stacking several.
        EventTriggerListener trigger = go.GetComponent<EventTriggerListener>();
        // The Unity object's boolean is false when no listener was found, and only then is a new
        // one added.
        if (!trigger)
            trigger = go.AddComponent<EventTriggerListener>();
        return trigger;
    }

    public static EventTriggerListener Get(Component mono)
    {
        if (mono == null)
        {
            return null;
        }

        EventTriggerListener trigger = mono.GetComponent<EventTriggerListener>();
        if (!trigger)
            trigger = mono.gameObject.AddComponent<EventTriggerListener>();
        return trigger;
    }

    //---------------按钮点击、按下与抬起事件实现---------
    public void OnPointerClick(PointerEventData eventData)
    {
        // The null check stops an object with no handlers from throwing when it is tapped.
        if (onBtnClick != null)
        {
            onBtnClick(eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onBtnDown != null)
        {
            onBtnDown(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onBtnUp != null)
        {
            onBtnUp(eventData);
        }
    }

    public static void RegBtnClickEvent(GameObject _go, Action<PointerEventData> _btnClickEvent)
    {
        if (_go == null || _btnClickEvent == null)
            return;

        // Each call appends, so registering the same handler twice runs it twice per click; a null
        // input returns before any component is added.
        EventTriggerListener.Get(_go).onBtnClick += _btnClickEvent;
    }

    public static void RegBtnClickEvent(Component _com, Action<PointerEventData> _btnClickEvent)
    {
        if (_com == null || _btnClickEvent == null)
            return;

        EventTriggerListener.Get(_com).onBtnClick += _btnClickEvent;
    }

    public static void RegBtnDownEvent(GameObject _go, Action<PointerEventData> _btnDownEvent)
    {
        if (_go == null || _btnDownEvent == null)
            return;

        EventTriggerListener.Get(_go).onBtnDown += _btnDownEvent;
    }

    public static void RegBtnDownEvent(Component _com, Action<PointerEventData> _btnDownEvent)
    {
        if (_com == null || _btnDownEvent == null)
            return;

        EventTriggerListener.Get(_com).onBtnDown += _btnDownEvent;
    }

    public static void RegBtnUpEvent(GameObject _go, Action<PointerEventData> _btnUpEvent)
    {
        if (_go == null || _btnUpEvent == null)
            return;

        EventTriggerListener.Get(_go).onBtnUp += _btnUpEvent;
    }

    public static void RegBtnUpEvent(Component _com, Action<PointerEventData> _btnUpEvent)
    {
        if (_com == null || _btnUpEvent == null)
            return;

        EventTriggerListener.Get(_com).onBtnUp += _btnUpEvent;
    }
}
