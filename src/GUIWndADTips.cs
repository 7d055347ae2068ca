/*
 * Ad prompt window on the Addition layer. Showing it reports a button-show analytics event, cancel
 * just closes it, and watch closes it, then starts an ad that fires onWatchAdSuc.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIWndADTips : UIBase<GUIMonoADTips, GUIWndADTips>
{
    public override UILayer uiLayer => UILayer.Addition;

    protected override string uiAssetPath => "BuildRes/UI/2DUI/Win_AdTips";

    public event Action onWatchAdSuc;

    protected override void OnHide()
    {
    }

    protected override void OnInitWnd()
    {
        EventTriggerListener.RegBtnClickEvent(wnd.cancleBtn, OnCancleBtnClick);
        EventTriggerListener.RegBtnClickEvent(wnd.watchBtn, OnWatchBtnClick);
    }

    protected override void OnShow()
    {
        // The dictionary comes from a pool and is released after the report, so it must not be
        // kept.
        var dic = DictionaryPool<string, object>.Get();
        dic.Add("ad_type", "激励视频");
        dic.Add("ad_position", "buff");
        dic.Add("ad_position_type", "buff_movespeedup");
        dic.Add("rit_id", 0);
        ThirdPartSdkMgr.EReport("ohayoo_game_button_show", dic);
        DictionaryPool<string, object>.Release(dic);
    }

    private void OnCancleBtnClick(PointerEventData obj)
    {
        HideWnd();
    }

    private void OnWatchBtnClick(PointerEventData obj)
    {
        HideWnd();
        // The event's current subscribers are passed as one delegate value, so handlers added
        // afterwards are not called for this ad.
        ThirdPartSdkMgr.ShowAd(onWatchAdSuc);
    }
}
