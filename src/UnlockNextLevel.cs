/*
 * Charges the player coins to unlock the next level. Initialize must run first because the trigger
 * callbacks and RefreshUI read m_CostLogic. While a player stands inside and has coins, each stay
 * event ticks the cost logic. Each coin spent plays an effect and a sound and refreshes the label.
 * On completion, the trigger records its unlock and shows the congratulation window. If the level
 * has a car, the joystick is disabled, the car is called, and the player auto-walks to the
 * boarding spot. Whichever arrival comes second hides the player and the window and boards the
 * car, and the car's drive-away enters the next level. Without a car, the next level is entered
 * immediately.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
public class UnlockNextLevel : BaseObjectInGame
{
	public int needCoins;

    [SerializeField]
    TextMeshPro m_ProgressLabel;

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
	/// Counts the car's and the player's arrival callbacks. It is reset to 0 on each completion,
	/// and boarding happens on the second arrival.
	/// </summary>
	int m_ArrivedCount;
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
		
		UIBase<GUIMonoCangratulation, GUIWndCangratulation>.instance.ShowWnd();

		var car = MonoSingleton<GameGlobal>.instance.levelMono.car;
		var player = MonoSingleton<GameGlobal>.instance.player;
		if (car)
		{
			MonoSingleton<GameGlobal>.instance.player.m_Joystick.gameObject.SetActive(false);
			m_ArrivedCount = 0;
			// Both callbacks share the counter, so their order does not matter. For example, the
			// car arrives (count 1), then the player arrives (count 2) and boarding starts.
			car.Call(()=>{
				++m_ArrivedCount;
				if (m_ArrivedCount == 2)
				{
					player.gameObject.SetActive(false);
					UIBase<GUIMonoCangratulation, GUIWndCangratulation>.instance.HideWnd();

					car.GetOn(()=>{
						//男主离开
						int nextLevel;
						// The next level is entered only if NextLevel reports one. Otherwise the
						// player stays hidden and nothing further happens.
						if (Singleton<PlayerDataManager>.instance.PlayerData.NextLevel(out nextLevel))
						MonoSingleton<GameGlobal>.instance.EnterLevel(nextLevel);
					});
				}
			});

			player.AutoMove(car.boardingLocation, ()=>{
				// Tells the car the player is there, so the car's status-2 wait can end once its
				// stop time has also passed.
				car.ArrivedBoardingLocation();
				++m_ArrivedCount;
				if (m_ArrivedCount == 2)
				{
					player.gameObject.SetActive(false);
					UIBase<GUIMonoCangratulation, GUIWndCangratulation>.instance.HideWnd();

					car.GetOn(()=>{
						//男主离开
						int nextLevel;
						if (Singleton<PlayerDataManager>.instance.PlayerData.NextLevel(out nextLevel))
						MonoSingleton<GameGlobal>.instance.EnterLevel(nextLevel);
					});
				}
			});
		}
		else
		{
			int nextLevel;
			if (Singleton<PlayerDataManager>.instance.PlayerData.NextLevel(out nextLevel))
			MonoSingleton<GameGlobal>.instance.EnterLevel(nextLevel);
			UIBase<GUIMonoCangratulation, GUIWndCangratulation>.instance.HideWnd();
		}

		// The effect and sound play right at completion in both branches, not when the car drives
		// away.
		Singleton<SfxMgr>.instance.CreateSfx(SfxType.NextLevel, transform);

		Singleton<AudioMgr>.instance.PlaySound(AudioClipName.Gift);
	}

	void OnTriggerEnter(Collider other)
	{
		// Enter and Exit play the tween for any collider, while Stay only reacts to the player.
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

		// With zero coins the tick is skipped, so the cost logic does not advance.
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
        // Expects m_UITips to have been created by OnTipsTriggerEnter for this player.
        m_UITips.Hide();
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>.instance.Recycle(m_UITips);
        m_UITips = null;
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
		UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);
	}

	void PlayInteractionTween(bool big)
	{
		if (body == null)
			return;
		// The tween is built once, kept alive and paused. PlayForward scales body up to
		// m_TweenScale and PlayBackwards returns it to the scale it had when the tween was built.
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
