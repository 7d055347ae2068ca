/*
 * Maps each food id to the facilities that can produce it and picks one facility to supply a food.
 * Setup registers facilities once per build instance id and appends each one under every food it
 * lists. GetFoodFacility then chooses among a food's facilities by stock. Clear resets both the
 * map and the duplicate checker, so Setup can register the same facilities again.
 */
using System.Collections.Generic;

/// <summary>
/// 用于记录食物id与生产食品设施的关系
/// </summary>
public class Food2FoodFacilityInfo : Singleton<Food2FoodFacilityInfo>
{
    /// <summary>
    /// Records build instance ids already registered, so repeated Setup calls do not list a
    /// facility twice.
    /// </summary>
    HashSet<int> m_DuplicateChecker = new HashSet<int>();

    Dictionary<int, List<IFoodFacility>> m_Food2FacilityMap = new Dictionary<int, List<IFoodFacility>>();

    public IFoodFacility GetFoodFacility(int foodId)
    {
        if (m_Food2FacilityMap.ContainsKey(foodId))
        {
            var list = m_Food2FacilityMap[foodId];
            //find out food spawner which has the most food in warehouse
            int maxFoodCount = 0;
            IFoodFacility foodFacility = null;
            // The strict greater-than means ties go to the earliest facility, e.g. counts [0,3,3]
            // pick index 1.
            for (int i = 0; i < list.Count; i++)
            {
                var mapSpawner = list[i];
                if (mapSpawner.productedFoodCount > maxFoodCount)
                {
                    maxFoodCount = mapSpawner.productedFoodCount;
                    foodFacility = mapSpawner;
                }
            }

            // When every facility has 0 produced, no one is chosen and the first registered is
            // used.
            if (foodFacility == null)
            {
                // if spawner in list can not match content in warehouse, return the first
                return list[0];
            }
            return foodFacility;
        }
        // The caller gets null when no facility produces this food.
        return null;
    }

    public void Clear()
    {
        m_DuplicateChecker.Clear();
        m_Food2FacilityMap.Clear();
    }

    public void Setup(params IFoodFacility[] foodFacilities)
    {
        for (int i = 0; i < foodFacilities.Length; i++)
        {
            var spawner = foodFacilities[i];
            var spawnerInstanceId = spawner.buildInstanceId;
            if (m_DuplicateChecker.Contains(spawnerInstanceId))
            {
                continue; // 去重
            }

            m_DuplicateChecker.Add(spawnerInstanceId);

            foreach (var foodId in spawner.foodsOfProducible)
            {
                if (m_Food2FacilityMap.ContainsKey(foodId))
                {
                    m_Food2FacilityMap[foodId].Add(spawner);
                }
                else
                {
                    m_Food2FacilityMap.Add(foodId, new List<IFoodFacility>() { spawner });
                }
            }
        }
    }
}
