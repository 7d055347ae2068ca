/*
 * Base for screens that load a prefab on demand, parent it to the canvas of their uiLayer, and
 * show or hide it. Each concrete TUIWnd has its own static s_UIWndName, and instance fetches the
 * single registered object of that name from UIType. ShowWnd and HideWnd send World, Normal_Pre
 * and Top screens straight to UIMgrShow and UIMgrHide. Other layers go through UIMgr's stack,
 * which calls back into those two methods. Subclasses supply the asset path, the layer and the
 * OnInitWnd, OnShow and OnHide hooks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 这更像是叫UIBase
/// </summary>
public abstract class UIBase<TUIMono, TUIWnd> : IUIWndBase where TUIMono : MonoBehaviour
where TUIWnd : class, IUIWndBase
{

    protected abstract string uiAssetPath { get; }
    public abstract UILayer uiLayer { get; }

    protected abstract void OnInitWnd();

    protected abstract void OnShow();
    protected abstract void OnHide();

    private TUIMono m_Wnd;
    private bool m_IsShow;
    private bool m_IsLoaded;

    /// <summary>
    /// Static fields exist once per closed generic type, so each window class keys the registry and
    /// the UIMgr stack by its own type name.
    /// </summary>
    private static string s_UIWndName = typeof(TUIWnd).Name;

    public TUIMono wnd
    {
        get
        {
            return m_Wnd;
        }
    }
    public bool isShow
    {
        get
        {
            return m_IsShow;
        }
    }

    public bool isLoaded
    {
        get
        {
            return m_IsLoaded;
        }
    }

    public static TUIWnd instance
    {
        get
        {

            // Returns null, with an error logged, when the name is missing from UIType or maps to
            // another type.
            if (UIType.ContainsUIWnd(s_UIWndName))
            {
                var uiWnd = UIType.GetUIWnd(s_UIWndName);
                if (uiWnd is TUIWnd)
                {
                    return uiWnd as TUIWnd;
                }
                else
                {
                    Debug.LogErrorFormat("{0} 类型异常", s_UIWndName);
                }
            }
            Debug.LogErrorFormat("{0} 未注册", s_UIWndName);
            return null;
        }
    }

    public void Load()
    {
        if (!m_IsLoaded)
        {
            // Loading happens once. If the prefab lacks a TUIMono, m_IsLoaded stays false and the
            // canvas and init steps are skipped.
            var prefab = ResourcesMgr.Load<GameObject>(uiAssetPath);
            var uiGo = GameObject.Instantiate(prefab);
            m_Wnd = uiGo.GetComponent<TUIMono>();
            if (m_Wnd == null)
            {
                Debug.LogErrorFormat("不存在id[{0}]的数据", uiAssetPath);
                GameObject.Destroy(uiGo);
                return;
            }
            m_IsLoaded = true;
            UIMgr.SetCanvas(uiGo.transform, uiLayer);
            InitWnd();
        }
    }

    public void InitWnd()
    {
        // Screens start hidden until UIMgrShow activates them. Any child named CloseMask or
        // CloseBtn hides the screen when clicked.
        wnd.gameObject.SetActive(false);

        Transform closeMask = wnd.transform.Find("CloseMask");
        Transform closeBtn = wnd.transform.Find("CloseBtn");

        EventTriggerListener.RegBtnClickEvent(closeMask, OnCloseUIClick);
        EventTriggerListener.RegBtnClickEvent(closeBtn, OnCloseUIClick);

        OnInitWnd();
    }

    private void OnCloseUIClick(PointerEventData obj)
    {
        HideWnd();
    }

    public void ShowWnd()
    {
        switch (uiLayer)
        {
            case UILayer.World:
            case UILayer.Normal_Pre:
            case UILayer.Top:
                UIMgrShow();
                break;
            default:
                UIMgr.PushWnd(s_UIWndName);
                break;
        }

    }

    public void HideWnd()
    {
        switch (uiLayer)
        {
            case UILayer.World:
            case UILayer.Normal_Pre:
            case UILayer.Top:
                UIMgrHide();
                break;
            default:
                UIMgr.PopWnd(s_UIWndName);
                break;
        }
    }

    public void UIMgrShow()
    {
        if (m_IsShow)
        {
            return;
        }
        if (!m_IsLoaded)
        {
            Load();
            if (!m_IsLoaded) return;
        }
        m_IsShow = true;
        m_Wnd.gameObject.SetActive(true);
        // Moving to the last sibling makes this screen draw above the others on the same canvas.
        m_Wnd.transform.SetAsLastSibling();
        OnShow();
    }

    public void UIMgrHide()
    {
        if (!m_IsShow)
        {
            return;
        }
        m_IsShow = false;
        m_Wnd.gameObject.SetActive(false);
        OnHide();
    }
}
