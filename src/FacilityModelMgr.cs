/*
 * Builds upgrade views of the current level's facilities. It mirrors the actor models but reads
 * the building table and player facility data. FacilityModelMgr.Update rebuilds every model, and
 * FacilityModel.Upgrade updates player data first, then syncs its level from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FacilityModelMgr : Singleton<FacilityModelMgr>
{
    Dictionary<int, FacilityModel> map = new Dictionary<int, FacilityModel>();

    public void Update()
    {
        // Cleared and refilled each call, so earlier FacilityModel references are no longer
        // tracked.
        map.Clear();
        var facilityMap = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.facilityMap;
        foreach (var kv in facilityMap)
        {
            var instanceId = kv.Key;
            var facilityData = kv.Value;
            var facilityModel = new FacilityModel();
            facilityModel.instanceId = facilityData.instanceId;
            facilityModel.id = facilityData.id;
            facilityModel.lv = facilityData.lv;
            facilityModel.Update();
            // Coins already stored on the facility reduce what is still owed, e.g. 200 minus 50
            // gives 150.
            facilityModel.upgradeNeedMoney -= facilityData.upgradeCoins;
            map.Add(instanceId, facilityModel);
        }
    }

    public FacilityModel GetFacilityModel(int instanceId)
    {
        // Throws for an instance id not present when Update last ran.
        return map[instanceId];
    }
}

public class FacilityModel
{
    public int instanceId;
    public int id;
    public int lv;
    public int maxLv;
    public int upgradeNeedMoney;

    public void Update()
    {
        if (RefData.BuildingTable.ContainsKey(id))
        {
            var building = RefData.BuildingTable.BuildingsByKey(id);
            // With 4 cost entries, levels 0 to 3 have a cost and level 4 is the cap with cost 0.
            maxLv = building.CostLength;
            upgradeNeedMoney = lv < maxLv ? building.Cost(lv) : 0;
        }
    }

    public void Upgrade()
    {
        if (ArriveMaxLv())
        {
            Debug.LogErrorFormat("角色[{0}]的等级已经最高[{1}]无法继续升级", instanceId, lv);
            return;
        }

        Singleton<PlayerDataManager>.instance.PlayerData.UpgradeFacility(instanceId);
        //同步等级数据
        var facilityData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetFacilityData(instanceId);
        lv = facilityData.lv;
        // This recomputes the cost for the new level straight from the table.
        Update();
    }

    public bool ArriveMaxLv()
    {
        return lv == maxLv;
    }
}
