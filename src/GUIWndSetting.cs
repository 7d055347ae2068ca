/*
 * Top-layer settings window whose buttons open the SDK dev kit's user agreement, privacy policy
 * and identity pages, open the personal privacy settings window, or close the window. Handlers are
 * bound once in OnInitWnd, and showing or hiding adds nothing.
 */
using ByteDance.Union;
using ByteDance.Union.LGSDKDevKit;
using ByteDance.Union.PersonalPrivacySetting;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIWndSetting : UIBase<GUIMonoSetting, GUIWndSetting>
{
    public override UILayer uiLayer => UILayer.Top;

    protected override string uiAssetPath => "BuildRes/UI/2DUI/Win_Setting";

    protected override void OnHide()
    {
    }

    protected override void OnInitWnd()
    {
        EventTriggerListener.RegBtnClickEvent(wnd.userBtn, OnUserBtnClick);
        EventTriggerListener.RegBtnClickEvent(wnd.privacyBtn, OnPrivacyBtnClick);
        EventTriggerListener.RegBtnClickEvent(wnd.identifyBtn, OnIdentifyBtnClick);
        EventTriggerListener.RegBtnClickEvent(wnd.privacySettingBtn, OnPrivacySettingBtnClick);
        EventTriggerListener.RegBtnClickEvent(wnd.closeBtn, OnCloseBtnClick);
    }

    protected override void OnShow()
    {
    }

    private void OnUserBtnClick(PointerEventData obj)
    {
        DevKitBaseService.OpenUserProtocol();
    }

    private void OnPrivacyBtnClick(PointerEventData obj)
    {
        DevKitBaseService.OpenPrivacyProtocol();
    }

    private void OnPrivacySettingBtnClick(PointerEventData obj)
    {
        // Unlike the other pages, this one goes through the privacy-setting service singleton.
        Singleton<LGPersonalPrivacySettingService>.instance.OpenPersonalPrivacySettingsWindow();
    }

    private void OnIdentifyBtnClick(PointerEventData obj)
    {
        DevKitBaseService.OpenIdentifyProtocol();
    }

    private void OnCloseBtnClick(PointerEventData obj)
    {
        // Close only hides the window; the main screen's settings button can show it again.
        HideWnd();
    }

}
