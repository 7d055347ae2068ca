/*
 * Charges coins to unlock a set of scene objects. While the player stands still inside, after the
 * TimeLocker delay and with coins available, each stay event ticks the cost logic, whose per-coin
 * callback plays an effect and a sound and refreshes the label. On completion, the trigger records
 * its unlock in player data, runs Unlock and reports an analytics event. Unlock activates each
 * object in nextUnlockObjs and sets up whatever components that object carries: facilities,
 * further unlock triggers, IUnlock items, upgrade triggers and next-level triggers. It then
 * releases the tips label, hides this trigger and fires onUnlock. Initialize must run before the
 * trigger or RefreshUI is used.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
public class UnlockTrigger : BaseObjectInGame
{
	public int needCoins;

    [SerializeField]
    TextMeshPro m_ProgressLabel;
	
	public GameObject[] nextUnlockObjs;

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
	
	/// <summary>
	/// Reset on every enter, so paying only starts after lockDuration seconds inside the trigger.
	/// </summary>
	[SerializeField]
	TimeLocker m_TimeLocker;

	/// <summary>
	/// Invoked at the end of Unlock, but only when nextUnlockObjs is not null.
	/// </summary>
	public System.Action onUnlock;

	SimpleCostLogic m_CostLogic;
	public void Initialize()
	{
		m_CostLogic = new SimpleCostLogic();
		
		m_CostLogic.Setup(needCoins);
		
		m_CostLogic.onCostOne = OnCostOne;
		m_CostLogic.onCompleted = OnCompleted;
	}

	void OnCostOne(int rest)
	{
		Singleton<ResEffectMonoMgr>.instance.CreateEffectMono2Cast(SingleEffectType.UnlockCast, transform.position, transform.rotation, transform.position);

		RefreshUI();

		Singleton<AudioMgr>.instance.PlaySound(AudioClipName.pay_coin_1);
	}
	

	void OnCompleted()
	{
		Singleton<PlayerDataManager>.instance.PlayerData.UnlockTrigger(instanceId);
		Unlock();
		// The report carries this trigger's instanceId and an unlock flag of 1, and the pooled
		// dictionary goes back to its pool after EReport.
		var dic = DictionaryPool<string, object>.Get();
		dic.Add("buffname", "锁");
		dic.Add("buffid", instanceId);
		dic.Add("unlock", 1);
		ThirdPartSdkMgr.EReport("melravan_game_bufflevelup", dic);
		DictionaryPool<string, object>.Release(dic);
	}

	void OnTriggerEnter(Collider other)
	{
		// Any collider entering resets the lock, not only the player.
		m_TimeLocker.Reset();
		PlayInteractionTween(true);
	}
	void OnTriggerExit(Collider other)
	{
		PlayInteractionTween(false);
	}
	void OnTriggerStay(Collider other)
	{
		if (!GameGlobal.IsPlayer(other.gameObject))
			return;

		// Payment only ticks while the joystick reports no movement, so the player has to stand
		// still.
		if (MonoSingleton<GameGlobal>.instance.player.m_Joystick.isNeedMove)
			return;

		if (m_TimeLocker.isLock)
			return;

		if (Singleton<PlayerDataManager>.instance.PlayerData.coins == 0)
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
        m_UITips.Hide();
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>.instance.Recycle(m_UITips);
        m_UITips = null;
    }

    public void Unlock()
    {
		// If nextUnlockObjs is null, nothing here runs, including Hide and onUnlock, so the
		// trigger stays visible.
		if (nextUnlockObjs != null)
		{
			foreach (var unlockObj in nextUnlockObjs)
			{
				// Null entries are logged with this object as context and skipped, and the
				// remaining entries are still processed.
				if (unlockObj == null)
				{
					Debug.LogError("解锁参数不能为空", gameObject);
					continue;
				}
				
				unlockObj.SetActive(true);
				//解锁
				var facility = unlockObj.GetComponent<IFacility>();
				if (facility != null)
				{
					// Initialize runs before Enable on each facility.
					facility.Initialize();
					facility.Enable();

					// A food facility unlocks its food by build id, raises the level's food
					// facility count and refreshes upgrade triggers. A dining table raises the
					// table count and also refreshes them. Other facility types are only
					// initialized and enabled.
					if (facility is IFoodFacility)
					{
						var foodFacility = (facility as IFoodFacility);
						Singleton<FoodUnlockData>.instance.UnlockFoodByBuild(foodFacility.buildInstanceId);
						MonoSingleton<GameGlobal>.instance.levelMono.AddFoodFacilityCount();
						MonoSingleton<GameGlobal>.instance.levelMono.RefreshAllUpgradeTriggers();
					}
					else if (facility is DiningTable)
					{
						MonoSingleton<GameGlobal>.instance.levelMono.AddDiningTableCount();
						MonoSingleton<GameGlobal>.instance.levelMono.RefreshAllUpgradeTriggers();
					}
					
				}

				var trigger = unlockObj.GetComponent<UnlockTrigger>();
				if (trigger)
				{
					// A nested trigger is shown only if player data does not already mark it as
					// unlocked.
					if (Singleton<PlayerDataManager>.instance.PlayerData.IsTriggerUnlock(trigger.instanceId))
					{
						trigger.Hide();
					}
					else
					{
						trigger.Show();
						trigger.RefreshUI();
					}
				}

				var item = unlockObj.GetComponent<IUnlock>();
				if (item != null)
				{
					item.Unlock();
				}

				var upgradeable = unlockObj.GetComponent<IUpgrade>();
				if (upgradeable != null)
				{
					// Upgradeable objects are expected to also carry BaseObjectInGame. The upgrade
					// trigger lookup may return null, which the ?. calls allow.
					var instanceId = unlockObj.GetComponent<BaseObjectInGame>().instanceId;
					var upgradeTrigger = Singleton<UpgradeTriggerMgr>.instance.Get(instanceId);
					if (MonoSingleton<GameGlobal>.instance.levelMono.CanUpgrade())
					{
						upgradeTrigger?.Show();
					}
					else
					{
						upgradeTrigger?.Hide();
					}
				}

				var nextLevelTrigger = unlockObj.GetComponent<UnlockNextLevel>();
				if (nextLevelTrigger != null)
				{
					nextLevelTrigger.Show();
				}

				// One unlock sfx is created for each non-null object.
				Singleton<SfxMgr>.instance.CreateSfx(SfxType.Unlock, unlockObj.transform);
			}

			// Releases a tips label that is still showing, so it does not stay on screen after
			// this trigger is hidden.
			if(m_UITips != null)
			{
				m_UITips.Hide();
				WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>.instance.Recycle(m_UITips);
				m_UITips = null;
			}

			Hide();

			onUnlock?.Invoke();
		}
    }

    public void Show()
    {
        gameObject.SetActive(true);
        RefreshUI();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshUI()
	{
		// Reads m_CostLogic, so it needs Initialize to have run first.
		UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);
	}

	void PlayInteractionTween(bool big)
	{
		if (body == null)
			return;
		if (m_InteractionTween == null)
		{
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
