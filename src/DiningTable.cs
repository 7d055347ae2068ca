/*
 * Runs one dining table through a repeating cycle of customers and a food order. Canvass seats a
 * new batch of customers and creates an order, and PlaceOrder starts that order and shows its UI.
 * While the player stands in the trigger, carried foods the order still lacks are moved onto the
 * table pile. Consume removes one food at a time; once the pile is empty and the order is
 * Completed, the customers are notified and coins are spawned. The next time the player touches
 * the table, the coins are collected, the order is ended with FoodOrderMgr, money is granted and
 * Canvass starts the next cycle.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 用餐桌
/// </summary>
public class DiningTable : BaseObjectInGame, IFacility
{
    public float triggerInterval = 0.3f;
    private float m_TriggerTimer;

    private FoodOrder m_Order;
    private WUGUIFoodOrder m_UI;
    [SerializeField] private Transform m_UIRoot;

    [SerializeField] private GameItemPile m_Pile;

    Tweener joinFoodTweener;

    public Transform body;

    public int buildInstanceId => instanceId;

    public void Initialize()
    {
        m_Pile.Initialize();
        // The scale tween is created paused and with auto-kill off, so Join and Consume can rewind
        // and replay the same instance.
        joinFoodTweener = transform.DOScale(Vector3.one * targetScale, pickTweenDuration);
        joinFoodTweener.SetEase(pickCurve);
        joinFoodTweener.Pause();
        joinFoodTweener.SetAutoKill(false);
        MsgSend.RegisterMsg(MsgType.OnLevelExit, OnLevelExit);
    }

    private void OnLevelExit()
    {
        m_Pile.Clear();
    }

    private void OnDestroy()
    {
        MsgSend.UnregisterMsg(MsgType.OnLevelExit, OnLevelExit);
    }

    public void Enable()
    {
        Canvass();
    }

    void OnTriggerStay(Collider other) // 会在碰撞时被自动调用
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }

        // Collection runs first and clears m_Order before Canvass, so Canvass creates a fresh
        // order for the new customers.
        if (haveCoin)
        {
            haveCoin = false;
            int earning = m_Order.Earning();
            Singleton<FoodOrderMgr>.instance.End(m_Order);
            m_Order = null;
            Singleton<PlayerDataManager>.instance.PlayerData.Gain(earning);
            WorldUGUIMgrBase<WUGUIRewardTips, WUGUIRewardTipsMgr>.instance.Create(GameGlobal.instance.player.transform, 5, earning);
            Canvass();
            // The group id is cached and the field set to -1 before the explosion is requested, so
            // the table no longer holds the id of collected coins.
            int groupIdCached = coinGroupId;
            coinGroupId = -1;
            Singleton<CoinMgr>.instance.Explosion(groupIdCached, transform.position, 5);
            Singleton<AudioMgr>.instance.PlaySound(2);
            onCollectMoney?.Invoke();
        }

        if (m_Order == null)
        {
            return;
        }

        if (m_Order.status != FoodOrderStatus.Running)
        {
            return;
        }

        // Food is delivered only while the order is Running, and each elapsed triggerInterval
        // moves at most one food.
        m_TriggerTimer += Time.deltaTime;
        while (m_TriggerTimer > triggerInterval)
        {
            m_TriggerTimer -= triggerInterval;
            var player = GameGlobal.instance.player;
            if (!player)
            {
                return;
            }

            var list = ListPool<ItemCountInfo>.Get();
            m_Order.GetRestOrder(list);
            for (int i = 0; i < list.Count; i++)
            {
                ItemCountInfo itemCountInfo = list[i];
                int id = itemCountInfo.itemId;
                int lackNum = itemCountInfo.itemNum;
                // A food is handed over only if the player carries it and the order still lacks
                // it. The loop stops at the first food for which TryFill returns true, and the
                // pooled list is returned afterwards.
                if (player.GetSpecifyFoodCount(id) > 0 && lackNum > 0)
                {
                    player.PutDown(id, out GameItem item);
                    Join(item);
                    if (m_Order.TryFill(id))
                    {
                        RefreshUI();
                        break;
                    }
                }
            }
            ListPool<ItemCountInfo>.Release(list);

            // Once every item is filled, the order is ended and its UI removed; the table then
            // waits for Consume to empty the pile.
            if (m_Order.IsAllComplete())
            {
                m_Order.End();
                HideUI();
            }
        }
    }

    internal void HideUI()
    {
        if (m_UI != null)
        {
            m_UI.Hide();
            WorldUGUIMgrBase<WUGUIFoodOrder, WUGUIFoodOrderMgr>.instance.Recycle(m_UI);
            m_UI = null;
        }
    }

    public Vector3 GetWaiterServerPoint()
    {
        return transform.position;
    }

    internal bool HaveFood() => m_Pile.currentNum > 0;

    public void Join(GameItem item)
    {
        m_Pile.Join(item);
        onTakeIn?.Invoke();

        joinFoodTweener?.Rewind();
        joinFoodTweener?.Play();
    }

    #region interface IFacility
    public bool IsValid() => isActiveAndEnabled;
    #endregion interface IFacility

    public void Consume()
    {
        if (m_Pile.TakeOut(out GameItem item))
        {
            // Completion fires on the item that empties the pile, and only if the order is
            // Completed by then.
            if (m_Pile.currentNum < 1 && m_Order.status == FoodOrderStatus.Completed)
            {
                OnFoodOrderComplete();//本次订单全部吃完
                onEatEnough?.Invoke();
            }
            item.Recycle();

            joinFoodTweener?.Rewind();
            joinFoodTweener?.Play();
        }
    }

    public void PlaceOrder()
    {
        // Only a Placing order is started. The UI is created once, under m_UIRoot or under the
        // table itself when m_UIRoot is unset, and then reused.
        if (m_Order.status == FoodOrderStatus.Placing)
        {
            if (m_UI == null)
            {
                m_UI = WorldUGUIMgrBase<WUGUIFoodOrder, WUGUIFoodOrderMgr>.instance.Create(m_UIRoot ? m_UIRoot : transform);
                m_UI.Init();
            }
            m_Order.Run();
            m_UI.Setup(m_Order.instanceId);
            m_UI.Show();
        }
    }

    public void RefreshUI()
    {
        if (m_UI != null)
        {
            m_UI.Refresh();
        }
    }

    void OnFoodOrderComplete()
    {
        for (int i = 0; i < customers.Count; i++)
        {
            customers[i].NotifyOrderCompleted();
        }
        int earning = m_Order.Earning();
        int index = -1;
        // Each CoinGainNum entry's ItemId is subtracted from the earning in turn, and the first
        // entry that brings it to zero or below supplies ItemNum as the coin count. With earning
        // 50 and entries 20 and 40, 50-20=30 and then 30-40=-10, which picks the second entry. If
        // no entry gets there, 10 coins are used.
        for (int i = 0; i < RefData.GeneralTable.Instance.CoinGainNumLength; i++)
        {
            earning -= RefData.GeneralTable.Instance.CoinGainNum(i).Value.ItemId;
            if (earning <= 0)
            {
                index = i;
                break;
            }
        }
        int coinCount = index != -1 ? RefData.GeneralTable.Instance.CoinGainNum(index).Value.ItemNum : 10;
        coinGroupId = Singleton<CoinMgr>.instance.Create(transform.position + Vector3.up, coinCount);
        haveCoin = true;

        // The customer list is cleared so that the next Canvass starts a new one.
        customers.Clear();

        Singleton<SfxMgr>.instance.CreateSfx(3, transform.position + sfxOffset, Quaternion.identity);
    }

    private bool haveCoin;
    /// <summary> 金币组id, 通过产生金币获取得id </summary>
    private int coinGroupId;

    List<ActorCustomer> customers = new List<ActorCustomer>();

    public void Canvass()
    {
        Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.AddCustomerBatch();
        int customerCount = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetCustomerCount();
        for (int i = 0; i < customerCount; i++)
        {
            ActorCustomer customer = Singleton<ActorMgr>.instance.CreateCustomer(instanceId, transform.position, GetSeat(),
                GameGlobal.instance.levelMono.GetCustomerBornPoint());
            customers.Add(customer);
        }
        // An existing order is kept, so calling Canvass again adds customers without replacing the
        // order.
        if (m_Order == null)
        {
            m_Order = Singleton<FoodOrderMgr>.instance.Create(instanceId, customerCount);
        }
    }

    public AnimationCurve pickCurve;
    public float targetScale = 1.2f;
    public float pickTweenDuration = 0.2f;

    public System.Action onTakeIn;
    public System.Action onEatEnough;
    public System.Action onCollectMoney;

    public Vector3 sfxOffset;

    public Transform[] seats;
    [SerializeField] [Label] private int seatIdx = -1;
    public Vector3 GetSeat()
    {
        if (seats == null || seats.Length == 0)
        {
            return transform.position;
        }
        // Seats are handed out round-robin. seatIdx starts at -1, so the first call uses seat 0,
        // and with three seats the fourth call wraps back to 0. An empty array or a null entry
        // falls back to the table position.
        seatIdx++;
        seatIdx %= seats.Length;
        if (seats[seatIdx] != null)
        {
            return seats[seatIdx].position;
        }
        else
        {
            return transform.position;
        }
    }
}
