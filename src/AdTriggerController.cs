/*
 * Creates one ad trigger from a prefab and keeps it inactive, then counts time through the Update
 * message. Once more than showInterval seconds have passed while the trigger is hidden, it moves
 * the trigger to the level's ad position and activates it. A successful ad watch gives the player
 * a move speed buff and hides the trigger again, which restarts the countdown. Enable needs the
 * player and the tips window to exist, and a level must be loaded by the time the interval first
 * runs out.
 */
using UnityEngine;

public class AdTriggerController : Singleton<AdTriggerController>
{
    public ADBuffTrigger adTrigger;
    public float showInterval = 30;
    private float m_Timer;
    private bool m_IsTriggerShow;

    public void Enable()
    {
        var triggerPrefab = ResourcesMgr.Load<ADBuffTrigger>("BuildRes/InteractionObj/AdTrigger");
        adTrigger = GameObject.Instantiate(triggerPrefab);
        adTrigger.gameObject.SetActive(false);

        MsgSend.RegisterMsg(MsgType.Update, Update);
        UIBase<GUIMonoADTips, GUIWndADTips>.instance.onWatchAdSuc += GameGlobal.instance.player.AddMoveSpeedBuff;
        UIBase<GUIMonoADTips, GUIWndADTips>.instance.onWatchAdSuc += HideAdTrigger;
    }

    private void Update()
    {
        // The timer is frozen while the trigger is shown, so only hidden time counts toward the
        // next appearance.
        if (m_IsTriggerShow)
            return;

        m_Timer += Time.deltaTime;

        if (m_Timer > showInterval)
        {
            m_Timer = 0;
            ShowAdTrigger();
        }
    }

    private void ShowAdTrigger()
    {
        m_IsTriggerShow = true;
        adTrigger.transform.position = GameGlobal.instance.levelMono.GetAdPos();
        adTrigger.gameObject.SetActive(true);
    }

    private void HideAdTrigger()
    {
        // Resetting the timer here makes each gap start fresh after a watched ad, even if Update
        // had left a remainder.
        m_IsTriggerShow = false;
        m_Timer = 0;
        adTrigger.gameObject.SetActive(false);
    }
}
