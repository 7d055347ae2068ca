/*
 * Charges coins to raise the player's level. Initialize sets the cost logic to what remains for
 * the current level: the table cost for actor 1001 at that level, minus coins already paid toward
 * the upgrade, or 0 at max level. Initialize also listens for facility unlocks so the labels can
 * refresh, and UnInitialize removes that listener and the callbacks. Each coin tick records the
 * payment in player data. Completion upgrades the player, applies the new level and, unless the
 * max level is reached, sets up the cost for the next level.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
public class UpgradePlayerTrigger : MonoBehaviour
{
	[SerializeField]
    TextMeshPro m_ProgressLabel;

    [SerializeField]
    TextMeshPro m_LvLabel;
	[SerializeField]
	Transform body;
	[SerializeField]
	float m_TweenScale = 1.5f;
	[SerializeField]
	float m_TweenDuration = 0.3f;
	Tweener m_InteractionTween;
	[SerializeField]
    Transform m_TipsRoot;
    [SerializeField]
    string m_Tips = "fku";
    WUGUIWordTips m_UITips;
	SimpleCostLogic m_CostLogic;
	/// <summary>
	/// Set when the player enters and cleared on completion, so the player must leave and re-enter
	/// before paying toward the next level.
	/// </summary>
	bool m_CanTrigger;
	[SerializeField]
	TimeLocker m_TimeLocker;
	public void Initialize()
	{
		int cost = 0;
		int lv = Singleton<PlayerDataManager>.instance.PlayerData.lv;

		if (!Singleton<PlayerDataManager>.instance.PlayerData.ArrivedMaxLv())
			cost = RefData.ActorTable.ActorsByKey(1001).Cost(lv) - Singleton<PlayerDataManager>.instance.PlayerData.upgradeCoins;
		
		m_CostLogic = new SimpleCostLogic();
		m_CostLogic.Setup(cost);
		
		m_CostLogic.onCostOne = OnCostOne;
		m_CostLogic.onCompleted = OnCompleted;
		MsgSend.RegisterMsg(MsgType.OnFacilityUnlock, OnFacilityUnlock);
	}
	public void UnInitialize()
	{
		m_CostLogic.onCostOne = null;
		m_CostLogic.onCompleted = null;
		m_CostLogic = null;
		MsgSend.UnregisterMsg(MsgType.OnFacilityUnlock, OnFacilityUnlock);
		// The reference is cleared without hiding or recycling the tips label.
		m_UITips = null;
	}

	void OnFacilityUnlock()
	{
		Refresh();
	}

	void OnCostOne(int cost)
	{
		// The value handed over by the cost logic is recorded in player data on every tick.
		Singleton<PlayerDataManager>.instance.PlayerData.Cost4Upgrade(cost);
		Singleton<ResEffectMonoMgr>.instance.CreateEffectMono2Cast(SingleEffectType.UnlockCast, transform.position, transform.rotation, transform.position);

		UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);

		Singleton<AudioMgr>.instance.PlaySound(AudioClipName.pay_coin_1);
	}
	
	void OnCompleted()
	{
		m_CanTrigger = false;
		Singleton<PlayerDataManager>.instance.PlayerData.Upgrade();

		int lv = Singleton<PlayerDataManager>.instance.PlayerData.lv;
		int cost = 0;
		bool maxLv = false;
		maxLv = Singleton<PlayerDataManager>.instance.PlayerData.ArrivedMaxLv();
		// If actor 1001 is missing from the table, cost stays 0.
		if (!maxLv && RefData.ActorTable.ContainsKey(1001))
		{
			cost = RefData.ActorTable.ActorsByKey(1001).Cost(lv);
		}

		MonoSingleton<GameGlobal>.instance.player.ApplyUpgrade(lv);

		// At max level the cost logic is not set up again, and OnTriggerStay's ArrivedMaxLv check
		// stops any further ticks.
		if (!maxLv)
		{
			m_CostLogic.Setup(cost);
		}

		// Shows "Max" at the top level, otherwise "Lv" followed by the level, for example "Lv3".
		UGUICommon.setLabelTextPro(m_LvLabel, maxLv ? "Max" : "Lv" + lv);
		UGUICommon.setLabelTextPro(m_ProgressLabel, cost);

		Singleton<SfxMgr>.instance.CreateSfx(SfxType.Unlock, MonoSingleton<GameGlobal>.instance.player.transform);
	}

	void OnTriggerEnter(Collider other)
	{
		if (!GameGlobal.IsPlayer(other.gameObject))
			return;
		m_CanTrigger = true;
		// Unlike UnlockTrigger, only the player's entry resets the lock and enables paying.
		m_TimeLocker.Reset();
		PlayInteractionTween(true);
	}
	void OnTriggerExit(Collider other)
	{
		PlayInteractionTween(false);
	}
	void OnTriggerStay(Collider other)
	{
		// Any failed condition below skips the tick for this frame only, and paying resumes once
		// all conditions hold again.
		if (!MonoSingleton<GameGlobal>.instance.levelMono.CanUpgrade())
			return;

		if (!m_CanTrigger)
			return;
		
		if (!GameGlobal.IsPlayer(other.gameObject))
			return;

		if (MonoSingleton<GameGlobal>.instance.player.m_Joystick.isNeedMove)
			return;

		if (m_TimeLocker.isLock)
			return;

		if (Singleton<PlayerDataManager>.instance.PlayerData.coins == 0)
			return;

		if (Singleton<PlayerDataManager>.instance.PlayerData.ArrivedMaxLv())
			return;

		m_CostLogic.Update();
	}

	public void OnTipsTriggerEnter(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
            return;

        m_UITips = WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>.instance.Create(m_TipsRoot == null ? transform : m_TipsRoot, m_Tips);
    }

    public void OnTipsTriggerExit(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
            return;
        // Guards against an exit with no tips label, for example after UnInitialize cleared it.
        if (m_UITips == null)
            return;
        m_UITips.Hide();
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>.instance.Recycle(m_UITips);
        m_UITips = null;
    }

    public void Unlock()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
	{
		var lv = Singleton<PlayerDataManager>.instance.PlayerData.lv;
		bool maxLv = Singleton<PlayerDataManager>.instance.PlayerData.ArrivedMaxLv();

		UGUICommon.setLabelTextPro(m_LvLabel, maxLv ? "Max" : "Lv" + lv);

		UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);

		MonoSingleton<GameGlobal>.instance.levelMono.CanUpgrade();
		
	}

	/// <summary>
	/// Lets the tween be played forward or back from the component's context menu in the editor.
	/// </summary>
	[ContextMenu("PlayForward")]
	void PlayForward()
	{
		PlayInteractionTween(true);
	}
	[ContextMenu("PlayBack")]
	void PlayBack()
	{
		PlayInteractionTween(false);
	}
	void PlayInteractionTween(bool big)
	{
		if (body == null)
			return;
		if (m_InteractionTween == null)
		{
			// Built once, kept alive and paused, then replayed forward or backward on each enter
			// and exit.
			m_InteractionTween = body.DOScale(m_TweenScale, m_TweenDuration).SetEase(Ease.OutQuart).SetAutoKill(false).Pause();
		}
		if (big)
		{
			m_InteractionTween.PlayForward();
		}
		else
		{
			m_InteractionTween.PlayBackwards();
		}
	}
}
