/*
 * Static hub that maps each UILayer to a Canvas and keeps the screen stack in m_UIContext.
 * SetupCanvas must run before any screen loads, since SetCanvas parents new screens to these
 * canvases. PushWnd and PopWnd move names on the stack and call the screens' UIMgrShow and
 * UIMgrHide. A Normal screen is hidden when covered and shown again when it returns to the top.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMgr
{
    static Dictionary<UILayer, Canvas> m_CanvasMap = new Dictionary<UILayer, Canvas>();

    static UIContext m_UIContext = new UIContext();
    public static UIContext uiContext
    {
        get { return m_UIContext; }
    }

    public static void SetupCanvas(CanvasInfo[] infos)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            var info = infos[i];
            // The first canvas given for a layer is kept; later ones are only logged.
            if (!m_CanvasMap.ContainsKey(info.uiLayer))
            {
                m_CanvasMap.Add(info.uiLayer, info.canvas);
            }
            else
            {
                Debug.LogErrorFormat("不存在id[{0}]的数据", info.uiLayer);
            }
        }
    }

    public static void SetCanvas(Transform uiTransform, UILayer uILayer)
    {
        if (m_CanvasMap.ContainsKey(uILayer))
        {
            var canvas = m_CanvasMap[uILayer];
            // Passing false for worldPositionStays keeps the prefab's local layout values under
            // the canvas.
            uiTransform.SetParent(canvas.transform,false);
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", uILayer);
        }
    }

    public static void PushWnd(string uiName)
    {
        string topName = m_UIContext.Peek();
        if (topName == uiName)
        {
            return;
        }
        var hideWnd = UIType.GetUIWnd(topName);
        // An empty stack or an Addition screen on top lets the new screen open over it without
        // hiding anything. The || short-circuit skips reading the null lookup made for an empty
        // name.
        if (string.IsNullOrEmpty(topName) || hideWnd.uiLayer == UILayer.Addition)
        {
            m_UIContext.Push(uiName);
            var showWnd = UIType.GetUIWnd(uiName);
            showWnd.UIMgrShow();
        }
        else
        {
            if (!string.IsNullOrEmpty(topName))
            {
                while (!string.IsNullOrEmpty(topName) && hideWnd.uiLayer == UILayer.Addition)
                {
                    PopWnd(topName);
                    topName = m_UIContext.Peek();
                    hideWnd = UIType.GetUIWnd(topName);
                }
                // Only a Normal screen under the new one is hidden; screens on other layers stay
                // visible.
                if (hideWnd.uiLayer == UILayer.Normal)
                {
                    hideWnd.UIMgrHide();
                }
            }

            m_UIContext.Push(uiName);
            var showWnd = UIType.GetUIWnd(uiName);
            showWnd.UIMgrShow();
        }
    }

    public static void PopWnd(string uiName)
    {
        IUIWndBase hideWnd = UIType.GetUIWnd(uiName);
        string topName = m_UIContext.Peek();
        // A screen that is not on top is hidden, but its name stays in the stack.
        if (uiName == topName)
        {
            m_UIContext.Pop();
            hideWnd.UIMgrHide();
            topName = m_UIContext.Peek();
            if (!string.IsNullOrEmpty(topName))
            {
                var showWnd = UIType.GetUIWnd(topName);
                if (showWnd.uiLayer == UILayer.Normal)
                {
                    showWnd.UIMgrShow();
                }
            }
        }
        else
        {
            hideWnd.UIMgrHide();
        }
    }
}
