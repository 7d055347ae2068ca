/*
 * Registry of every screen, keyed by class name. Initialize creates one instance of each listed
 * type. UIBase.instance and UIMgr look screens up by that name, so Initialize must run before any
 * screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI类型定义
/// 将所有的UI类型注册进来
/// </summary>
public sealed class UIType
{
    /// <summary>
    /// UIWnd映射
    /// </summary>
    static Dictionary<string, IUIWndBase> m_UIWndMap = new Dictionary<string, IUIWndBase>();

    public static void Initialize()
    {
        AddUIWnd<GUIWndMain>();
        AddUIWnd<GUIWndLoading>();
        AddUIWnd<GUIWndSetting>();
        AddUIWnd<GUIWndGuideTips>();
        AddUIWnd<GUIWndADTips>();
        AddUIWnd<GUIWndCangratulation>();
    }

    static void AddUIWnd<T>() where T : IUIWndBase, new()
    {
        string uIWndName = typeof(T).Name;

        // A second registration of the same type logs an error and keeps the first instance.
        if (!m_UIWndMap.ContainsKey(uIWndName))
        {
            T uIWnd = new T();

            m_UIWndMap.Add(uIWndName, uIWnd);
        }
        else
        {
            Debug.LogErrorFormat("已存在UIWnd[{0}]的实例", uIWndName);
        }
    }

    public static IUIWndBase GetUIWnd(string wndTypeName)
    {
        if (m_UIWndMap.ContainsKey(wndTypeName))
        {
            return m_UIWndMap[wndTypeName];
        }
        // Unknown names return null instead of throwing.
        return null;
    }
    public static bool ContainsUIWnd(string wndTypeName)
    {
        return m_UIWndMap.ContainsKey(wndTypeName);
    }
}
