/*
 * Registers facilities that need raw material refills, keyed by buildInstanceId, and finds the one
 * with the most room to fill. Add throws on a duplicate id and Get throws on an unknown one,
 * following Dictionary behaviour; GetFacilities hands out the live dictionary itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 食物设施管理器
/// </summary>
public class FoodFacilityMgr : Singleton<FoodFacilityMgr>
{
    /// <summary>
    /// 这里主要存储需要补充原材料的设施，自动制作类的暂时不加进来(加进来会权重设危险)
    /// </summary>
    private Dictionary<int, IFillRawMatFoodFacility> map = new Dictionary<int, IFillRawMatFoodFacility>();

    public void Setup(params IFillRawMatFoodFacility[] facilities)
    {
        for (int i = 0; i < facilities.Length; i++)
        {
            var facility = facilities[i];
            Add(facility);
        }
    }

    public void Add(IFillRawMatFoodFacility facility)
    {
        map.Add(facility.buildInstanceId, facility);
    }

    public IFillRawMatFoodFacility Get(int instanceId)
    {
        return map[instanceId];
    }

    public Dictionary<int, IFillRawMatFoodFacility> GetFacilities()
    {
        return map;
    }


    public void Clear()
    {
        map.Clear();
    }

    public bool TryGetFacilityOfMostNeedFillRawMat(out IFillRawMatFoodFacility facility)
    {
        // Only valid facilities count, and the strict greater-than keeps the first one met on a
        // tie, so with needs of 3, 5 and 5 the first 5 wins. If nothing needs filling, facility
        // stays null and false is returned.
        int maxFill = 0;
        facility = null;
        foreach (var candidate in map.Values)
        {
            if (candidate.IsValid())
            {
                if (candidate.needFillCount > maxFill)
                {
                    maxFill = candidate.needFillCount;
                    facility = candidate;
                }
            }
        }
        if (maxFill == 0)
        {
            return false;
        }
        return true;
    }
}
