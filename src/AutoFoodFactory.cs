/*
 * Produces one item of genProductId every productInterval seconds into a single GameItemPile until
 * the pile reaches its limit, without using any raw material. A player standing in the trigger
 * collects items from that pile, and other code can take them through the IFoodFacility members.
 * Initialize must run first, because it sets up the pile and subscribes to level exit, which
 * empties the pile. Enable and ApplyUpgrade both go through LoadInfo to set capacity and
 * production speed for a level from the building table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 自动制作饮料的工厂
/// </summary>
public class AutoFoodFactory : Facility, IFoodFacility, IUpgrade
{
    public float triggerInterval = 0.3f;
    public float productInterval = 1f;
    public int rawMaterialUpperLimit = 8;
    private float m_TriggerTimer;
    private float m_ProductTimer;

    public int genProductId;

    [SerializeField] private GameItemPile m_Pile;
    [SerializeField] private int[] m_FoodsOfProducible;

    public void Initialize()
    {
        m_Pile.Initialize();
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
        FacilityData facilityData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetFacilityData(instanceId);
        LoadInfo(facilityData.lv);
    }

    void Update()
    {
        // While the pile is full, production pauses and the timer does not advance, so emptying
        // the pile does not release a burst of backlogged items.
        if (m_Pile.ArriveLimit())
        {
            return;
        }
        m_ProductTimer += Time.deltaTime;
        // The loop turns accumulated time into whole intervals and keeps the remainder; with
        // productInterval 1 and a 2.3 s frame gap, two items are made and 0.3 s carries over.
        while (m_ProductTimer > productInterval)
        {
            m_ProductTimer -= productInterval;
            GameItem product = Product();
            m_Pile.Join(product);
        }
    }

    void OnTriggerStay(Collider other) // 会在碰撞时被自动调用
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }

        m_TriggerTimer += Time.deltaTime;
        while (m_TriggerTimer > triggerInterval)
        {
            m_TriggerTimer -= triggerInterval;
            var player = GameGlobal.instance.player;
            if (!player)
            {
                return;
            }

            // A full player skips this interval without leaving the loop, so any later intervals
            // in the same frame are still counted down.
            if (player.AlreadyFull())
            {
                continue;
            }

            if (m_Pile.TakeOut(out GameItem item))
            {
                player.Pick(item);
            }
        }
    }

    GameItem Product()
    {
        GameItem target = GameItemMgr.instance.GenItem(genProductId);
        // New items appear at the factory's own position before joining the pile.
        target.transform.position = transform.position;
        target.Show();
        return target;
    }

    #region interface IFoodFacility
    public int buildInstanceId => instanceId;

    public int genFoodId => genProductId;

    public int[] foodsOfProducible => m_FoodsOfProducible;

    public int productedFoodCount => m_Pile.currentNum;

    public Vector3 GetTakeFoodPoint() => transform.position;

    public bool TryTakeOutFood(out GameItem outItem) => m_Pile.TakeOut(out outItem);
    #endregion interface IFoodFacility

    #region interface IFacility
    public bool IsValid() => isActiveAndEnabled;

    public void ApplyUpgrade(int level)
    {
        LoadInfo(level);
        Dictionary<string, object> param = DictionaryPool<string, object>.Get();
        param.Add("buffid", instanceId);
        param.Add("buffname", "饮料机");
        param.Add("levelup", level);
        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", param);
        DictionaryPool<string, object>.Release(param);
    }

    void LoadInfo(int level)
    {
        if (RefData.BuildingTable.ContainsKey(buildId))
        {
            int levelIndex = level - 1;
            RefData.Building buildData = RefData.BuildingTable.BuildingsByKey(buildId);
            // Level 0 uses the base values; level n adds CapacityAdd(n-1) to the capacity and
            // subtracts SpeedUp(n-1) from the speed value.
            int cap = buildData.Capacity + (level == 0 ? 0 : buildData.CapacityAdd(levelIndex));
            m_Pile.limit = cap;
            productInterval = buildData.MoveSpeed - (level == 0 ? 0 : buildData.SpeedUp(levelIndex));
            // The result is read as milliseconds: MoveSpeed 1500 with SpeedUp(0) of 300 at level 1
            // gives 1.2 s per item.
            productInterval /= 1000f;
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", buildId);
        }
    }
    #endregion interface IFacility
}
