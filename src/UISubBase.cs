/*
 * Show and hide wrapper around an existing MonoBehaviour inside a screen, with no loading. OnInit
 * runs inside the constructor, before any subclass constructor body. m_IsShow starts false
 * regardless of the object's active state, so HideWnd before the first ShowWnd does nothing.
 */
using UnityEngine;
/// <summary>
/// 界面基础组件
/// </summary>
public abstract class UISubBase<TUIMono> where TUIMono : MonoBehaviour
{
    private bool m_IsShow = false;
    private TUIMono m_Wnd;

    public bool isShow { get { return m_IsShow; } }
    public TUIMono wnd { get { return m_Wnd; } }
    public UISubBase(TUIMono _wnd)
    {
        m_Wnd = _wnd;

        OnInit();
    }

    public abstract void OnInit();

    public void HideWnd()
    {
        if (!isShow) return;

        m_IsShow = false;

        m_Wnd.gameObject.SetActive(false);

        OnHide();
    }

    public void ShowWnd()
    {
        if (isShow) return;
        m_IsShow = true;

        m_Wnd.gameObject.SetActive(true);

        OnShow();
    }

    public abstract void OnShow();
    public abstract void OnHide();
}
