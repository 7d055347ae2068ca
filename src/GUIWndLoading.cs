/*
 * Top-layer loading window whose age tip panel opens from the age button and closes when its
 * background is tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIWndLoading : UIBase<GUIMonoLoading, GUIWndLoading>
{
    public override UILayer uiLayer => UILayer.Top;

    protected override string uiAssetPath => "BuildRes/UI/2DUI/Win_loading";

    protected override void OnHide()
    {
    }

    protected override void OnInitWnd()
    {
        EventTriggerListener.RegBtnClickEvent(wnd.ageBtn, OnAgeBtnClick);
        EventTriggerListener.RegBtnClickEvent(wnd.ageBg, OnAgeBgClick);
    }

    protected override void OnShow()
    {

        // Reset on each show, so the tip never stays open from a previous visit.
        UGUICommon.setGameObjEnable(wnd.ageTips, false);
    }

    private void OnAgeBtnClick(PointerEventData obj)
    {
        UGUICommon.setGameObjEnable(wnd.ageTips, true);
    }

    private void OnAgeBgClick(PointerEventData obj)
    {
        UGUICommon.setGameObjEnable(wnd.ageTips, false);
    }
}
