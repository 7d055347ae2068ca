/*
 * Builds upgrade views of the current level's actors. ActorModelMgr.Update rebuilds one ActorModel
 * per actor record, and each model reads its cap and next cost from the actor table. Upgrade
 * writes the new level to player data first, then re-reads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorModelMgr : Singleton<ActorModelMgr>
{
    Dictionary<int, ActorModel> map = new Dictionary<int, ActorModel>();

    public void Update()
    {
        // The map is rebuilt from scratch, so models fetched before this call go stale and are
        // dropped from it.
        map.Clear();
        var actorMap = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.actorMap;
        foreach (var kv in actorMap)
        {
            var instanceId = kv.Key;
            var actorData = kv.Value;
            var actorModel = new ActorModel();
            actorModel.instanceId = actorData.instanceId;
            actorModel.id = actorData.id;
            actorModel.lv = actorData.lv;
            actorModel.Update();
            // Coins already paid toward this upgrade come off the table cost: a cost of 100 with
            // 30 stored leaves 70.
            actorModel.upgradeNeedMoney -= actorData.upgradeCoins;
            map.Add(instanceId, actorModel);
        }
    }

    public ActorModel GetActorModel(int instanceId)
    {
        // An id absent at the last Update throws KeyNotFoundException.
        return map[instanceId];
    }
}

public class ActorModel
{
    public int instanceId;
    public int id;
    public int lv;
    public int maxLv;
    public int upgradeNeedMoney;

    public void Update()
    {
        if (RefData.ActorTable.ContainsKey(id))
        {
            var actor = RefData.ActorTable.ActorsByKey(id);
            maxLv = actor.CostLength;
            // maxLv is the number of cost entries, so levels below it index a cost. With 5
            // entries, lv 2 costs Cost(2) and lv 5 costs 0.
            upgradeNeedMoney = lv < maxLv ? actor.Cost(lv) : 0;
        }
    }

    public void Upgrade()
    {
        if (ArriveMaxLv())
        {
            Debug.LogErrorFormat("角色[{0}]的等级已经最高无法继续升级", instanceId);
            return;
        }

        Singleton<PlayerDataManager>.instance.PlayerData.UpgradeActor(instanceId);
        //同步等级数据
        var actorData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetActorData(instanceId);
        lv = actorData.lv;
        Update();
    }

    public bool ArriveMaxLv()
    {
        // This needs Update to have run, since maxLv stays 0 until then.
        return lv == maxLv;
    }
}

public struct ItemCountInfo
{
    public ItemCountInfo(int itemId, int itemCount)
    {
        this.itemId = itemId;
        this.itemNum = itemCount;
    }

    public int itemId;
    public int itemNum;
}
