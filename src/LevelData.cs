/*
 * Keeps per-level save state: unlocked trigger ids, actors and facilities keyed by instance id,
 * and the customer wave count. Setup methods add entries only for ids in the reference tables, and
 * upgrades stop at the table's cost count. The random helpers draw counts from the level's
 * weights. ParseData and DataToBytes share one field order that PlayerData embeds.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LevelData
{
    /// <summary>
    /// Key into RefData.LevelTable; the random helpers return 0 when this id has no row.
    /// </summary>
    public int id;
    // 已经解锁的建筑,此字典同时充当解锁判定
    public HashSet<int> unlockedTriggerMap;
    // 角色域
    public Dictionary<int, ActorData> actorMap;
    // 设施
    public Dictionary<int, FacilityData> facilityMap;

    // 当前顾客波数
    public int customerBatch;

    public LevelData()
    {
        unlockedTriggerMap = new HashSet<int>();
        actorMap = new Dictionary<int, ActorData>();
        facilityMap = new Dictionary<int, FacilityData>();
    }

    /// <summary>
    /// Adds a level-0 actor only when actorId exists in ActorTable and the instance id is new. A
    /// repeat call keeps the existing entry and its progress, even if actorId differs.
    /// </summary>
    public void SetupActors(int instanceId, int actorId)
    {
        if (!RefData.ActorTable.ContainsKey(actorId))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", actorId);
        }
        else
        {
            if (!actorMap.ContainsKey(instanceId))
            {
                ActorData actorData = new ActorData();
                actorData.instanceId = instanceId;
                actorData.id = actorId;
                actorData.lv = 0;
                actorMap.Add(instanceId, actorData);
            }
        }
    }

    /// <summary>
    /// Same rules as SetupActors, checked against BuildingTable.
    /// </summary>
    public void SetupFacility(int instanceId, int buildId)
    {
        if (!RefData.BuildingTable.ContainsKey(buildId))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", buildId);
        }
        else
        {
            if (!facilityMap.ContainsKey(instanceId))
            {
                FacilityData facilityData = new FacilityData();
                facilityData.instanceId = instanceId;
                facilityData.id = buildId;
                facilityData.lv = 0;
                facilityMap.Add(instanceId, facilityData);
            }
        }
    }

    public bool IsTriggerUnlock(int instanceId)
    {
        return (unlockedTriggerMap.Contains(instanceId));
    }

    /// <summary>
    /// The HashSet ignores repeats, so unlocking twice has no further effect.
    /// </summary>
    public void UnlockTrigger(int instanceId)
    {
        unlockedTriggerMap.Add(instanceId);
    }

    /// <summary>
    /// Raises the level by one and clears the coins paid toward it. The limit is CostLength of the
    /// actor's table row, and the coins paid are not compared with the price here.
    /// </summary>
    public void UpgradeActor(int instanceId)
    {
        if (actorMap.ContainsKey(instanceId))
        {
            ActorData actorData = actorMap[instanceId];
            int maxLv = RefData.ActorTable.ActorsByKey(actorData.id).CostLength;
            if (actorData.lv < maxLv)
            {
                actorData.lv++;
                actorData.upgradeCoins = 0;
            }
            else 
            {
                Debug.LogErrorFormat("角色[{0}]的等级已经最高无法继续升级", instanceId);
            }
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", instanceId);
        }
    }

    public void UpgradeFacility(int instanceId)
    {
        if (facilityMap.ContainsKey(instanceId))
        {
            FacilityData facilityData = facilityMap[instanceId];
            int maxLv = RefData.BuildingTable.BuildingsByKey(facilityData.id).CostLength;
            if (facilityData.lv < maxLv)
            {
                facilityData.lv++;
                facilityData.upgradeCoins = 0;
            }
            else
            {
                Debug.LogErrorFormat("角色[{0}]的等级已经最高无法继续升级", instanceId);
            }
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", instanceId);
        }
    }

    /// <summary>
    /// Forwards the payment to the actor's own Cost4Upgrade; unknown instance ids are only logged.
    /// </summary>
    public void Cost4UpgradeActor(int instanceId, int cost)
    {
        if (actorMap.ContainsKey(instanceId))
        {
            actorMap[instanceId].Cost4Upgrade(cost);
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", instanceId);
        }
    }

    public void Cost4UpgradeFacility(int instanceId, int cost)
    {
        if (facilityMap.ContainsKey(instanceId))
        {
            facilityMap[instanceId].Cost4Upgrade(cost);
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", instanceId);
        }
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for an unknown id, unlike the logging methods above.
    /// </summary>
    public ActorData GetActorData(int instanceId)
    {
        return actorMap[instanceId];
    }

    public FacilityData GetFacilityData(int instanceId)
    {
        return facilityMap[instanceId];
    }

    public void AddCustomerBatch()
    {
        ++customerBatch;
    }

    // 根据关卡的顾客配置,返回随机的顾客数量
    public int GetCustomerCount()
    {
        if (!RefData.LevelTable.ContainsKey(id))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", id);
            return 0;
        }    
        RefData.Level levelRef = RefData.LevelTable.LevelsByKey(id);
        // Waves 1 through CusNumLength use the fixed count CusNum(wave-1); for example,
        // customerBatch 2 reads CusNum(1).
        if (customerBatch <= levelRef.CusNumLength)
        {
            int index = customerBatch - 1;
            return levelRef.CusNum(index);
        }
        else
        {
            // Later waves draw by weight. With CusRatio [2,3,5] the sum is 10; a roll of 4 passes
            // weight 2 (2 left) and stops at weight 3 (-1 left), giving index 1 and a count of 2.
            // Entry i is the weight of count i+1.
            int sum = 0;
            for (int i = 0; i < levelRef.CusRatioLength; i++)
            {
                // 权重
                sum += levelRef.CusRatio(i);
            }
            // Random.Range with int bounds excludes the upper bound, so the roll covers 1 to sum
            // inclusive.
            int ratio = UnityEngine.Random.Range(1, sum + 1);
            int index = -1;
            for (int i = 0; i < levelRef.CusRatioLength; i++)
            {
                ratio -= levelRef.CusRatio(i);
                if (ratio <= 0)
                {
                    index = i;
                    break;
                }
            }
            return index + 1;
        }
    }

    // 根据关卡的食物分布,返回随机的人均食物数量
    public int GetFoodCountPerCustomer()
    {
        // Same weighted draw as the later customer waves, over FoodRatio: entry i is the weight of
        // i+1 foods per customer.
        if (!RefData.LevelTable.ContainsKey(id))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", id);
            return 0;
        }
        RefData.Level levelRef = RefData.LevelTable.LevelsByKey(id);
        int sum = 0;
        for (int i = 0; i < levelRef.FoodRatioLength; i++)
        {
            sum += levelRef.FoodRatio(i);
        }
        int ratio = UnityEngine.Random.Range(1, sum + 1);
        int index = -1;
        for (int i = 0; i < levelRef.FoodRatioLength; i++)
        {
            ratio -= levelRef.FoodRatio(i);
            if (ratio <= 0)
            {
                index = i;
                break;
            }
        }
        return index + 1;
    }

    /// <summary>
    /// Reads id, the trigger count and ids, the actor count with key and ActorData pairs, the
    /// facility count with key and FacilityData pairs, then customerBatch. The collections are
    /// rebuilt, and a duplicate key makes Dictionary.Add throw.
    /// </summary>
    public void ParseData(byte[] dataRowBytes, ref int startIndex)
    {
        id = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);

        // 解析已解锁建筑
        int unlockedTriggerCount = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        unlockedTriggerMap = new HashSet<int>();
        for (int i = 0; i < unlockedTriggerCount; ++i)
        {
            int key = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
            unlockedTriggerMap.Add(key);
        }

        // 解析角色数据
        int actorsCount = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        actorMap = new Dictionary<int, ActorData>(actorsCount);
        for (int i = 0; i < actorsCount; ++i)
        {
            // The dictionary key is read separately from the instanceId stored inside ActorData.
            int key = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
            ActorData actorData = new ActorData();
            actorData.ParseData(dataRowBytes, ref startIndex);
            actorMap.Add(key, actorData);
        }
        
        // 解析设施数据
        int facilitiesCount = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        facilityMap = new Dictionary<int, FacilityData>(facilitiesCount);
        for (int i = 0; i < facilitiesCount; ++i)
        {
            int key = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
            FacilityData facilityData = new FacilityData();
            facilityData.ParseData(dataRowBytes, ref startIndex);
            facilityMap.Add(key, facilityData);
        }

        customerBatch = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
    }

    /// <summary>
    /// Each count is written before its entries so ParseData knows how many to read back.
    /// </summary>
    public void DataToBytes(BinaryWriter bw)
    {
        bw.Write(id);

        // 已解锁的建筑入池
        bw.Write(unlockedTriggerMap.Count);
        foreach (int key in unlockedTriggerMap)
        {
            bw.Write(key);
        }

        // 角色数据入池
        bw.Write(actorMap.Count);
        foreach (var kv in actorMap)
        {
            bw.Write(kv.Key);
            kv.Value.DataToBytes(bw);
        }

        // 设施数据入池
        bw.Write(facilityMap.Count);
        foreach (var kv in facilityMap)
        {
            bw.Write(kv.Key);
            kv.Value.DataToBytes(bw);
        }

        bw.Write(customerBatch);
    }
}
