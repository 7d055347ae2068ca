/*
 * Lazily created single ad button that follows a world target. The first Show or Hide loads and
 * instantiates the prefab, puts it on the WorldOp canvas and binds its click to open the ad prompt
 * window. Show then sets the target and registers the widget's LateUpdate tracking, which Hide
 * removes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WGUIWndAdTips
{
    private static WGUIWndAdTips m_Instance;

    private WGUIMonoAdTips m_Wnd;

    public static WGUIWndAdTips instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new WGUIWndAdTips();

            }
            return m_Instance;
        }
    }

    private bool m_Inited = false;
    public void Init()
    {
        m_Inited = true;
        var prefab= ResourcesMgr.Load<WGUIMonoAdTips>("BuildRes/UI/2DUI/WGUIAdBtn");
        m_Wnd = GameObject.Instantiate(prefab);

        UIMgr.SetCanvas(m_Wnd.transform,UILayer.WorldOp);
        EventTriggerListener.RegBtnClickEvent(m_Wnd.btn, OnClick);
    }

    private void OnClick(PointerEventData obj)
    {
        GUIWndADTips.instance.ShowWnd();
    }

    public void Hide()
    {
        if (!m_Inited)
        {
            Init();
        }
        m_Wnd.Hide();
        MsgSend.UnregisterMsg(MsgType.LateUpdate, m_Wnd.OnLateUpdate);
    }

    public void Show(Transform target)
    {
        if(!m_Inited)
        {
            Init();
        }
        // The target is set before LateUpdate registration, since OnLateUpdate reads
        // target.position.
        m_Wnd.SetupTarget(target);
        m_Wnd.Show();
        MsgSend.RegisterMsg(MsgType.LateUpdate, m_Wnd.OnLateUpdate);
    }
}
