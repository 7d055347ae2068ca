/*
 * Drives an upgrade pad for one actor or food facility, found through upgradeInstanceId. While the
 * player stands still on the pad with coins, OnTriggerStay steps SimpleCostLogic. Each payment is
 * recorded in the level save data. On completion the model's level is raised, applied to the scene
 * object, and the cost for the next level is loaded. Initialize must run before Show, Refresh or
 * the trigger callbacks, since they read m_CostLogic; UnInitialize detaches the callbacks and the
 * message listener.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UpgradeTrigger : MonoBehaviour
{
    public int upgradeInstanceId;
    [SerializeField]
    private TextMeshPro m_ProgressLabel;
    [SerializeField]
    private TextMeshPro m_LvLabel;
    [SerializeField]
    private Transform body;
    Tweener m_InteractionTween;
    [SerializeField]
    private Transform m_TipsRoot;
    WUGUIWordTips m_UITips;
    SimpleCostLogic m_CostLogic;
    /// <summary>
    /// Set on entry and cleared after each completed upgrade, so one stay pays for at most one
    /// level; the player must leave and re-enter for the next.
    /// </summary>
    bool m_CanTrigger;
    [SerializeField]
    private TimeLocker m_TimeLocker;

    public void Initialize() {
        int needMoney = 0;
        GameObjectType type = GameGlobal.instance.levelMono.GetGameObjType(upgradeInstanceId);
        if (type == GameObjectType.Actor) {
            ActorModel actorModel = ActorModelMgr.instance.GetActorModel(upgradeInstanceId);
            // needMoney stays 0 at max level and for object types other than Actor and
            // FoodFacility.
            needMoney = actorModel.ArriveMaxLv() ? 0 : actorModel.upgradeNeedMoney;
        } else if (type == GameObjectType.FoodFacility) {
            FacilityModel facilityModel = FacilityModelMgr.instance.GetFacilityModel(upgradeInstanceId);
            needMoney = facilityModel.ArriveMaxLv() ? 0 : facilityModel.upgradeNeedMoney;
        }
        m_CostLogic = new SimpleCostLogic();
        m_CostLogic.Setup(needMoney);
        m_CostLogic.onCostOne = OnCostOne;
        m_CostLogic.onCompleted = OnCompleted;
        // Refreshes the labels whenever a facility unlock message is sent. It must be paired with
        // the unregister in UnInitialize.
        MsgSend.RegisterMsg(MsgType.OnFacilityUnlock, OnFacilityUnlock);
    }

    public void UnInitialize() {
        m_CostLogic.onCostOne = null;
        m_CostLogic.onCompleted = null;
        m_CostLogic = null;
        MsgSend.UnregisterMsg(MsgType.OnFacilityUnlock, OnFacilityUnlock);
        m_UITips = null;
    }

    void OnFacilityUnlock() {
        Refresh();
    }

    /// <summary>
    /// Called by SimpleCostLogic for each payment step with that step's amount. The amount is
    /// recorded in the level data for the matching object type, and the remaining amount is shown.
    /// </summary>
    void OnCostOne(int cost) {
        GameObjectType type = GameGlobal.instance.levelMono.GetGameObjType(upgradeInstanceId);
        if (type == GameObjectType.Actor) {
            PlayerDataManager.instance.PlayerData.currentLevelData.Cost4UpgradeActor(upgradeInstanceId, cost);
        } else if (type == GameObjectType.FoodFacility) {
            PlayerDataManager.instance.PlayerData.currentLevelData.Cost4UpgradeFacility(upgradeInstanceId, cost);
        }
        ResEffectMonoMgr.instance.CreateEffectMono2Cast(SingleEffectType.UnlockCast, transform.position, transform.rotation, transform.position);
        UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);
        AudioMgr.instance.PlaySound(4);
    }

    void OnCompleted() {
        m_CanTrigger = false;
        int lv = 0;
        int needMoney = 0;
        bool isMaxLv = false;
        GameObjectType type = GameGlobal.instance.levelMono.GetGameObjType(upgradeInstanceId);
        if (type == GameObjectType.Actor) {
            ActorModel actorModel = ActorModelMgr.instance.GetActorModel(upgradeInstanceId);
            // The model is upgraded first, so lv, upgradeNeedMoney and ArriveMaxLv below all
            // reflect the new level.
            actorModel.Upgrade();
            lv = actorModel.lv;
            needMoney = actorModel.upgradeNeedMoney;
            isMaxLv = actorModel.ArriveMaxLv();
            if (isMaxLv) {
                Unlock();
            }
        } else if (type == GameObjectType.FoodFacility) {
            FacilityModel facilityModel = FacilityModelMgr.instance.GetFacilityModel(upgradeInstanceId);
            facilityModel.Upgrade();
            lv = facilityModel.lv;
            needMoney = facilityModel.upgradeNeedMoney;
            isMaxLv = facilityModel.ArriveMaxLv();
            if (isMaxLv) {
                Unlock();
            }
        }
        // The scene object receives the new level; it must be in LevelMono's IUpgrade map or the
        // lookup throws.
        GameGlobal.instance.levelMono.GetUpgradeObj(upgradeInstanceId).ApplyUpgrade(lv);
        // At max level the cost logic is left as is, and OnTriggerStay stops stepping it.
        if (!isMaxLv) {
            m_CostLogic.Setup(needMoney);
        }
        UGUICommon.setLabelTextPro(m_LvLabel, isMaxLv ? "Max" : "Lv" + lv);
        UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);
        BaseObjectInGame obj = GameGlobal.instance.levelMono.GetGameObj(upgradeInstanceId);
        SfxMgr.instance.CreateSfx(3, obj.transform, null);
    }

    void OnTriggerEnter(Collider other) {
        if (!GameGlobal.IsPlayer(other.gameObject)) return;
        m_CanTrigger = true;
        // Re-entering resets m_TimeLocker, whose isLock then holds back payments in OnTriggerStay.
        m_TimeLocker.Reset();
        PlayInteractionTween(true);
    }

    void OnTriggerExit(Collider other) {
        PlayInteractionTween(false);
    }

    /// <summary>
    /// Payment proceeds only when upgrading is enabled and the player has entered since the last
    /// completion. The player must also not be dragging the joystick, the time locker must be
    /// released and coins must be non-zero. Maxed models are skipped. Each passing call steps
    /// m_CostLogic once.
    /// </summary>
    void OnTriggerStay(Collider other) {
        if (!GameGlobal.instance.levelMono.CanUpgrade()) return;
        if (!m_CanTrigger) return;
        if (!GameGlobal.IsPlayer(other.gameObject)) return;
        if (GameGlobal.instance.player.m_Joystick.isNeedMove) return;
        if (m_TimeLocker.isLock) return;
        if (PlayerDataManager.instance.PlayerData.coins == 0) return;

        GameObjectType type = GameGlobal.instance.levelMono.GetGameObjType(upgradeInstanceId);
        if (type == GameObjectType.Actor) {
            if (ActorModelMgr.instance.GetActorModel(upgradeInstanceId).ArriveMaxLv()) return;
        } else if (type == GameObjectType.FoodFacility) {
            if (FacilityModelMgr.instance.GetFacilityModel(upgradeInstanceId).ArriveMaxLv()) return;
        }
        m_CostLogic.Update();
    }

    /// <summary>
    /// Called from a separate tips collider. It creates the floating text under m_TipsRoot, or
    /// under this object when that is unset.
    /// </summary>
    public void OnTipsTriggerEnter(Collider other) {
        if (!GameGlobal.IsPlayer(other.gameObject)) return;
        m_UITips = WUGUIWordTipsMgr.instance.Create(m_TipsRoot == null ? transform : m_TipsRoot, m_Tips);
    }

    public void OnTipsTriggerExit(Collider other) {
        if (!GameGlobal.IsPlayer(other.gameObject)) return;
        // An exit with no matching enter, or one after UnInitialize, finds no tips and returns.
        if (m_UITips == null) return;
        m_UITips.Hide();
        WUGUIWordTipsMgr.instance.Recycle(m_UITips);
        m_UITips = null;
    }

    public void Unlock() {
    }

    /// <summary>
    /// Refresh reads m_CostLogic, so Initialize must have run first.
    /// </summary>
    public void Show() {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Refresh() {
        int lv = 0;
        bool isMaxLv = false;
        GameObjectType type = GameGlobal.instance.levelMono.GetGameObjType(upgradeInstanceId);
        if (type == GameObjectType.Actor) {
            ActorModel actorModel = ActorModelMgr.instance.GetActorModel(upgradeInstanceId);
            lv = actorModel.lv;
            isMaxLv = actorModel.ArriveMaxLv();
        } else if (type == GameObjectType.FoodFacility) {
            FacilityModel facilityModel = FacilityModelMgr.instance.GetFacilityModel(upgradeInstanceId);
            lv = facilityModel.lv;
            isMaxLv = facilityModel.ArriveMaxLv();
        }
        UGUICommon.setLabelTextPro(m_LvLabel, isMaxLv ? "Max" : "Lv" + lv);
        UGUICommon.setLabelTextPro(m_ProgressLabel, m_CostLogic.rest);
    }

    [ContextMenu("PlayForward")]
    void PlayForward() {
        PlayInteractionTween(true);
    }

    [ContextMenu("PlayBack")]
    void PlayBack() {
        PlayInteractionTween(false);
    }

    /// <summary>
    /// The tween is built once, lazily, with auto-kill off and paused, so it can be replayed.
    /// Entering scales the body up to m_TweenScale and leaving rewinds it. It does nothing when
    /// body is unset.
    /// </summary>
    void PlayInteractionTween(bool big) {
        if (body == null) return;
        if (m_InteractionTween == null) {
            m_InteractionTween = body.DOScale(m_TweenScale, m_TweenDuration);
            m_InteractionTween.SetEase(Ease.OutQuart);
            m_InteractionTween.SetAutoKill(false);
            m_InteractionTween.Pause();
        }
        if (big) {
            m_InteractionTween.PlayForward();
        } else {
            m_InteractionTween.PlayBackwards();
        }
    }

    [SerializeField]
    private float m_TweenScale = 1.5f;
    [SerializeField]
    private float m_TweenDuration = 0.3f;
    [SerializeField]
    private string m_Tips = "fku";
}
