/*
 * Normal-layer main screen showing coins, the picker list and a timed buff panel. It listens for
 * coin, level-exit and per-second messages only while shown, so OnShow refreshes the coin label to
 * catch changes missed while hidden. The per-second listener runs only while the buff panel is
 * visible, and ShowBuff keeps the two in step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIWndMain : UIBase<GUIMonoMain, GUIWndMain>
{
    private GUISubWndPick m_Pick;
    public override UILayer uiLayer => UILayer.Normal;

    protected override string uiAssetPath => "BuildRes/UI/2DUI/Win_Main";

    protected override void OnHide()
    {
        MsgSend.UnregisterMsg(MsgType.OnCoinChange, OnCoinChange);
        MsgSend.UnregisterMsg(MsgType.OnLevelExit, OnLevelExit);
        MsgSend.UnregisterMsg(MsgType.OnPerSecond, OnPerSecond);
    }

    protected override void OnInitWnd()
    {
        // The pick sub-view is optional; later calls use m_Pick?. so a missing one just skips list
        // updates.
        if(wnd.pick)
        {
            m_Pick = new GUISubWndPick(wnd.pick);
        }

        EventTriggerListener.RegBtnClickEvent(wnd.guideGo, OnGuideGoClick);
        EventTriggerListener.RegBtnClickEvent(wnd.settingBtn , OnSettingBtnClick);
    
        UGUICommon.setGameObjEnable(wnd.buffGo, false);
    }

    private void OnSettingBtnClick(PointerEventData obj)
    {
        GUIWndSetting.instance.ShowWnd();
    }

    private void OnGuideGoClick(PointerEventData obj)
    {
        // The overlay hides itself when tapped; nothing here shows it again.
        UGUICommon.setGameObjEnable(wnd.guideGo, false);
    }

    protected override void OnShow()
    {
        MsgSend.RegisterMsg(MsgType.OnCoinChange, OnCoinChange);
        MsgSend.RegisterMsg(MsgType.OnLevelExit, OnLevelExit);
        // Resumes the countdown only if the buff panel was left visible.
        if (wnd.buffGo != null && wnd.buffGo.activeSelf) MsgSend.RegisterMsg(MsgType.OnPerSecond, OnPerSecond);

        RefreshCoin();
    }

    private void OnLevelExit()
    {
        m_Pick?.HideAll();
    }

    private void OnCoinChange()
    {
        RefreshCoin();
    }

    public void RefreshCoin()
    {
        UGUICommon.setLabelText(wnd.coinLabel, Singleton<PlayerDataManager>.instance.PlayerData.coins);
    }

    public void RefreshPick(PickerCore pick)
    {
        m_Pick?.Refresh(pick);
    }

    public void RefreshBuff()
    {
        var restTime = MonoSingleton<GameGlobal>.instance.player.buffRestTime;

        if (restTime > 0)
        {
            // Uses whole seconds: 65.7 left is formatted as 65. At 0 or less the label keeps its
            // last text.
            string restTimeStr = TimeHelper.FormatTimeSToStr((int)restTime);
            UGUICommon.setLabelText(wnd.buffDurationLabel, restTimeStr);
        }
    }

    public void ShowBuff(bool show)
    {
        // Ignored while unloaded or hidden, so a buff change at that time leaves the panel as it
        // was.
        if (!isLoaded || !isShow) return;

        UGUICommon.setGameObjEnable(wnd.buffGo, show);
        if (show)
        {
            MsgSend.RegisterMsg(MsgType.OnPerSecond, OnPerSecond);
        }
        else
        {
            MsgSend.UnregisterMsg(MsgType.OnPerSecond, OnPerSecond);
        }
    }

    private void OnPerSecond()
    {
        RefreshBuff();
    }
}
