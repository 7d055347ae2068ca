/*
 * Runs a food supply station as a timed loop. Enable loads level values from the building table
 * and starts the loop. Update fills the source pile to its limit, then moves the car to the end
 * point. It moves items one by one into the target pile, drives the car back and waits before
 * starting over. A player standing in the target pile's trigger takes items from it at a fixed
 * rate. ApplyUpgrade reloads capacities and trip time for a new level and reports the change.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// 食物供应站
/// </summary>
public class FoodProvider : Facility, IFacility, IUpgrade
{
    public int provideItemId = 4;
    public float interval = 2f;
    public float moveDuration = 2f;
    public float putDownInterval = 1f;
    public float takeInterval = 0.2f;
    public GameItemPile pile;
    public GameItemPile targetPile;
    public Action onTakeOut;
    public Transform car;
    public Transform start;
    public Transform end;
    /// <summary>
    /// Shared by every state; a finished phase subtracts its own length, so extra time carries into
    /// the next phase.
    /// </summary>
    private float timer;
    /// <summary>
    /// Collects time while the player stays in the target pile's trigger; it is spent in
    /// takeInterval steps.
    /// </summary>
    private float m_TargetPileTimer;
    private int m_BuildInstanceId;
    private Transform m_TakeRawMatPoint;

    /// <summary>
    /// 0 leaves Update idle until Enable runs; states 1 to 5 are fill, go out, unload, come back
    /// and wait.
    /// </summary>
    [SerializeField][Label]
    private int m_State;

    public int buildInstanceId
    {
        get { return m_BuildInstanceId; }
    }

    public Vector3 takeRawMatPoint
    {
        get
        {
            // Uses the station's own position when no take point has been set.
            if (!m_TakeRawMatPoint)
            {
                return transform.position;
            }
            return m_TakeRawMatPoint.position;
        }
    }

    /// <summary>
    /// 仓库建造完成初始化
    /// </summary>
    /// <remarks>
    /// setup all status
    /// </remarks>
    public void Initialize()
    {
        // Both piles set up their counters here; the piles also set themselves up on first use.
        pile.Initialize();
        targetPile.Initialize();

        // Registration is undone in OnDestroy.
        MsgSend.RegisterMsg(MsgType.OnLevelExit, OnLevelExit);
    }

    private void OnLevelExit()
    {
        pile.Clear();
        targetPile.Clear();
    }

    public void Enable()
    {
        // The facility record for this instance holds the current level used for capacities and
        // move time.
        FacilityData data = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetFacilityData(instanceId);

        LoadInfo(data.lv);

        m_State = 1;
    }

    private void OnDestroy()
    {
        MsgSend.UnregisterMsg(MsgType.OnLevelExit, OnLevelExit);
    }

    /// <summary>
    /// One pass through states 1 to 5 makes one delivery trip; the car may be null, and the timing
    /// still runs.
    /// </summary>
    private void Update()
    {
        timer += Time.deltaTime;
        switch (m_State)
        {
            case 1:
                //有空位的情况
                if (!pile.ArriveLimit())
                {
                    //生成食物放入pile中
                    int createNum = pile.limit - pile.currentNum;
                    // Tops the pile up to its limit at once. For example, a limit of 10 with 7
                    // held creates 3 items.
                    for (int i = 0; i < createNum; i++)
                    {
                        GameItem item = Singleton<GameItemMgr>.instance.GenItem(provideItemId);
                        item.Show();
                        pile.JoinNoAnimation(item);
                    }
                }
                m_State = 2;
                break;
            case 2:
                if (car != null)
                {
                    // The fraction can start above 0 because leftover time carries over; Lerp
                    // clamps it at 1 at the end point.
                    car.position = Vector3.Lerp(start.position, end.position, timer / moveDuration);
                }
                
                //移动过去
                if (timer > moveDuration)
                {
                    timer -= moveDuration;
                    m_State = 3;
                }
                break;
            case 3:
                if (timer > putDownInterval)
                {
                    timer -= putDownInterval;
                    GameItem item;
                    // Checks that the target has room before taking, so an item is never removed
                    // without a place to go.
                    if (!targetPile.ArriveLimit() && pile.TakeOut(out item))
                    {
                        targetPile.Join(item);
                        return;
                    }
                    else 
                    {
                        // Leaves unloading when the target is full or the source is empty;
                        // leftover items stay in the source pile for the next trip.
                        m_State = 4;
                    }
                }
                break;
            case 4:
                //回到冰柜点
                if (car != null)
                {
                    car.position = Vector3.Lerp(end.position, start.position, timer / moveDuration);
                }
                if (timer > moveDuration)
                {
                    timer -= moveDuration;
                    m_State = 5;
                }
                break;
            case 5:
                if (timer > interval)
                {
                    timer -= interval;
                    m_State = 1;
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 供应站并没有完全建造完成，种子投入触发条件之一
    /// </summary>
    public bool IsValid()
    {
        return isActiveAndEnabled;
    }

    public void OnTargetPileTriggerStay(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }
        m_TargetPileTimer += Time.deltaTime;
        // A long frame can hand over several items. For example, 0.5 s at a takeInterval of 0.2
        // gives two items and leaves 0.1 s.
        while (m_TargetPileTimer > takeInterval)
        {
            m_TargetPileTimer -= takeInterval;
            PlayerController playerController = GameGlobal.instance.player;
            if (!playerController)
            {
                // The step's time is already used when this return happens, so a missing or full
                // player still uses up time.
                return;
            }
            if (playerController.AlreadyFull())
            {
                return;
            }

            GameItem item;
            if (targetPile.TakeOut(out item))
            {
                playerController.Pick(item);
                // Fires once for each item handed to the player.
                onTakeOut?.Invoke();
            }
        }
    }

    public void ApplyUpgrade(int level)
    {
        LoadInfo(level);

        // The dictionary comes from a pool and is only valid until it is released below.
        Dictionary<string, object> properties = DictionaryPool<string, object>.Get();
        properties.Add("buffid", instanceId);
        properties.Add("buffname", "三轮车");
        properties.Add("levelup", level);
        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", properties);
        DictionaryPool<string, object>.Release(properties);
    }

    private void LoadInfo(int level)
    {
        if (RefData.BuildingTable.ContainsKey(buildId))
        {
            int realLv = level - 1;
            RefData.Building building = RefData.BuildingTable.BuildingsByKey(buildId);

            // Level 0 uses base values. Level n adds the table entry at index n-1. For example, a
            // Capacity of 10 plus CapacityAdd(1) = 5 gives 15 at level 2.
            int capacity = building.Capacity + (level == 0 ? 0 : building.CapacityAdd(realLv));
            targetPile.limit = capacity;

            float moveSpeed = building.MoveSpeed - (level == 0 ? 0 : building.SpeedUp(realLv));
            // The table value is divided by 1000. For example, 2000 gives a 2 s trip, and SpeedUp
            // lowers it.
            moveDuration = moveSpeed / 1000f;

            capacity = building.Capacity2 + (level == 0 ? 0 : building.CapacityAdd2(realLv));
            pile.limit = capacity;
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", buildId);
        }
    }
}
