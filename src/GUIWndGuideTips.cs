/*
 * World-layer tip that shows a text and hides itself after wnd.delay seconds. It counts time
 * through an Update message that is registered only while the tip is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIWndGuideTips : UIBase<GUIMonoGuideTips, GUIWndGuideTips>
{
    private float m_Timer;
    public override UILayer uiLayer => UILayer.World;

    protected override string uiAssetPath => "BuildRes/UI/2DUI/Win_GuideTips";

    protected override void OnHide()
    {
        MsgSend.UnregisterMsg(MsgType.Update, Update);
    }

    protected override void OnInitWnd()
    {
    }

    protected override void OnShow()
    {
        MsgSend.RegisterMsg(MsgType.Update, Update);
    }


    public void Show(string des)
    {
        ShowWnd();
        UGUICommon.setLabelText(wnd.desLabel, des);
        // Reset on every Show, so a new text restarts the countdown.
        m_Timer = 0;
    }

    private void Update()
    {
        m_Timer += Time.deltaTime;
        // With a delay of 3 and 0.016 s frames, it hides on frame 188, when the sum first exceeds
        // 3.
        if (m_Timer > wnd.delay)
        {
            HideWnd();
        }
    }

}
