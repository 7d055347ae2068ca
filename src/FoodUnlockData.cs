/*
 * Tracks which foods are unlocked by building food facilities. Setup records each facility's
 * producible foods under its build instance id. UnlockFoodByBuild then adds those foods to the
 * unlocked set. Setup must come before unlocking a facility, or the unlock is logged and ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodUnlockData : Singleton<FoodUnlockData>
{
    // KEY: FoodFacility instanceId
    // VALUE:foodIds
    private Dictionary<int, int[]> m_FoodFacility2FoodIdsMap = new Dictionary<int, int[]>();

    //已解锁的食物id
    private HashSet<int> m_UnlockFoodIdMap = new HashSet<int>();

    //已解锁的食物id
    private List<int> m_UnlockFoodIds = new List<int>();

    public void Setup(params IFoodFacility[] foodFacilities)
    {
        for (int i = 0; i < foodFacilities.Length; i++)
        {
            var spawner = foodFacilities[i];
            if (!m_FoodFacility2FoodIdsMap.ContainsKey(spawner.buildInstanceId))
            {
                // On a repeated instance id, the first registration is kept and later ones are
                // logged.
                m_FoodFacility2FoodIdsMap.Add(spawner.buildInstanceId, spawner.foodsOfProducible);
            }
            else
            {
                Debug.LogErrorFormat("食品设施与食物id映射表中已存在instanceId[{0}]的数据", spawner.buildInstanceId);
            }
        }
    }

    public void Clear()
    {
        m_UnlockFoodIdMap.Clear();
        m_UnlockFoodIds.Clear();
        m_FoodFacility2FoodIdsMap.Clear();
    }

    public void UnlockFoodByBuild(int buildInstanceId)
    {
        if (!m_FoodFacility2FoodIdsMap.ContainsKey(buildInstanceId))
        {
            Debug.LogErrorFormat("解锁失败!食品设施与食物id映射表中不存在instanceId[{0}]的数据", buildInstanceId);
            return;
        }
        foreach (var foodId in m_FoodFacility2FoodIdsMap[buildInstanceId])
        {
            // The set keeps each food once, while the list keeps unlock order for random picks.
            if (!m_UnlockFoodIdMap.Contains(foodId))
            {
                m_UnlockFoodIdMap.Add(foodId);
                m_UnlockFoodIds.Add(foodId);
            }
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy.
    /// </summary>
    public List<int> GetUnlockFoodIds() => m_UnlockFoodIds;

    public bool IsFoodUnlock(int foodId)
    {
        return m_UnlockFoodIdMap.Contains(foodId);
    }

    public int GetRandomUnlockedFood()
    {
        if (m_UnlockFoodIds.Count < 1)
        {
            Debug.LogErrorFormat("没有解锁的食物");
            return -1;
        }
        // The int overload excludes the max, so any index from 0 to Count-1 can be chosen.
        return m_UnlockFoodIds[Random.Range(0, m_UnlockFoodIds.Count)];
    }
}
