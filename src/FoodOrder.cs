/*
 * Holds one table's food order. Build draws a random set of foods for the current level and sums
 * their prices. TryFill counts delivered foods against expected counts. Status goes Completed,
 * then Placing after Build, Running after Run, and Completed again after End. Build only runs from
 * Completed, so a reused order must be ended before it is rebuilt. Build adds each food id to both
 * count maps together, so they always share keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodOrder
{
    public int instanceId;
    public int diningTableInstanceId;

    /// <summary>
    /// A new order starts as Completed so its first Build is allowed.
    /// </summary>
    public FoodOrderStatus status = FoodOrderStatus.Completed;

    private int totalFoodCount;
    private int currentFoodCount;

    private int totalPrice;

    // key:foodId, value:foodNum
    private Dictionary<int, int> currentFoodMap = new Dictionary<int, int>();
    private Dictionary<int, int> expectFoodMap = new Dictionary<int, int>();

    private List<ItemCountInfo> expectFoodList = new List<ItemCountInfo>();

    /// <summary>
    /// Appends only foods still short, e.g. 3 expected with 1 delivered adds 2. It does not clear
    /// result, so callers pass an empty list.
    /// </summary>
    public void GetRestOrder(List<ItemCountInfo> result)
    {
        for (int i = 0; i < expectFoodList.Count; i++)
        {
            var foodInfo = expectFoodList[i];
            int foodId = foodInfo.itemId;
            int foodCount = foodInfo.itemNum;
            int currentFoodCount = currentFoodMap[foodId];
            if (currentFoodCount < foodCount)
            {
                result.Add(new ItemCountInfo
                {
                    itemId = foodId,
                    itemNum = foodCount - currentFoodCount,
                });
            }
        }
    }

    /// <summary>
    /// 尝试填补订单
    /// </summary>
    /// <param name="foodId"></param>
    /// <returns></returns>
    public bool TryFill(int foodId)
    {
        // Counts only while below the expected amount, so delivered never exceeds expected and
        // IsAllComplete can test for equality.
        if (IsNeed(foodId))
        {
            currentFoodMap[foodId]++;
            currentFoodCount++;
            return true;
        }

        return false;
    }

    public void Build(int customerCount)
    {
        if (status != FoodOrderStatus.Completed)
        {
            Debug.LogErrorFormat("只有在订单[{0}]完成的情况下 才可以重新构建订单", instanceId);
            return;
        }
        // Pooled orders keep their old counts, so every count is reset before a new mix is drawn.
        currentFoodMap.Clear();
        expectFoodMap.Clear();
        expectFoodList.Clear();
        totalPrice = 0;
        totalFoodCount = 0;
        currentFoodCount = 0;

        var levelData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData;
        if (!RefData.LevelTable.ContainsKey(levelData.id))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", levelData.id);
            return;
        }

        var levelRefData = RefData.LevelTable.LevelsByKey(levelData.id);

        //获取订单的食物的总数
        int foodCount = 0;
        // Beyond the table's listed batches, the size is summed per customer. Otherwise the
        // batch's fixed size is used and customerCount is ignored. With 3 entries, batch 2 reads
        // FoodNum(1).
        if (levelData.customerBatch > levelRefData.FoodNumLength)
        {
            for (int i = 0; i < customerCount; i++)
            {
                foodCount += levelData.GetFoodCountPerCustomer();
            }
        }
        else
        {
            foodCount = levelRefData.FoodNum(levelData.customerBatch - 1);
        }

        for (int i = 0; i < foodCount; i++)
        {
            var foodId = GetOneRandomFood();
            if (expectFoodMap.ContainsKey(foodId))
            {
                expectFoodMap[foodId] += 1;
            }
            else
            {
                expectFoodMap.Add(foodId, 1);
                currentFoodMap.Add(foodId, 0);
            }

            // The price is added once per food drawn, so two of a food priced 5 add 10.
            totalPrice += GetFoodUnitPrice(foodId);
        }
        totalFoodCount = foodCount;

        foreach (var kv in expectFoodMap)
        {
            var foodId = kv.Key;
            var foodNum = kv.Value;
            expectFoodList.Add(new ItemCountInfo
            {
                itemId = foodId,
                itemNum = foodNum,
            });
        }

        // Only after the lists are filled does the order become Placing.
        status = FoodOrderStatus.Placing;
    }

    public void Run()
    {
        status = FoodOrderStatus.Running;
    }


    #region 提供给订单管理类的接口

    internal void End()
    {
        status = FoodOrderStatus.Completed;
    }

    #endregion

    public bool IsComplete(int foodId)
    {
        if (!expectFoodMap.ContainsKey(foodId))
        {
            Debug.LogErrorFormat("订单不存在id[{0}]的[{1}]", foodId,
                RefData.ItemTable.ItemsByKey(foodId).NameKey);
            return false;
        }

        // Logs and returns false for a food that is not part of this order.
        return currentFoodMap[foodId] == expectFoodMap[foodId];
    }

    public bool IsNeed(int foodId)
    {
        if (!expectFoodMap.ContainsKey(foodId))
        {
            return false;
        }
        return currentFoodMap[foodId] < expectFoodMap[foodId];
    }

    public bool IsAllComplete()
    {
        return currentFoodCount == totalFoodCount;
    }

    public int Earning()
    {
        return totalPrice;
    }

    /// <summary>
    /// 获取食物的单价
    /// </summary>
    /// <param name="foodId"></param>
    /// <returns></returns>
    private int GetFoodUnitPrice(int foodId)
    {
        // An unknown item adds 0 to the order's price rather than failing Build.
        int price = 0;
        if (RefData.ItemTable.ContainsKey(foodId))
        {
            price = RefData.ItemTable.ItemsByKey(foodId).Price;
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", foodId);
        }

        return price;
    }

    public bool IsGiveEnough(int foodId)
    {
        if (currentFoodMap.ContainsKey(foodId) && expectFoodMap.ContainsKey(foodId))
        {
            return currentFoodMap[foodId] >= expectFoodMap[foodId];
        }
        Debug.LogErrorFormat("不存在id[{0}]的数据", foodId);
        return false;
    }

    public int GetRestNeedFoodNum(int foodId)
    {
        if (currentFoodMap.ContainsKey(foodId) && expectFoodMap.ContainsKey(foodId))
        {
            return expectFoodMap[foodId] - currentFoodMap[foodId];
        }
        return 0;
    }

    /// <summary>
    /// 根据食物生产比例表 生成一个食物id
    /// </summary>
    /// <returns></returns>
    public int GetOneRandomFood()
    {
        if (RefData.LevelTable.ContainsKey(Singleton<PlayerDataManager>.instance.PlayerData.currentLevel))
        {
            var levelRefData =
                RefData.LevelTable.LevelsByKey(Singleton<PlayerDataManager>.instance.PlayerData.currentLevel);
            var list = ListPool<RefData.StructItemlList>.Get();
            // Only unlocked foods take part, and totalHitValue is the sum of their weights.
            int totalHitValue = 0;
            for (int i = 0; i < levelRefData.JuiceRatioLength; i++)
            {
                var juiceRatio = levelRefData.JuiceRatio(i).Value;
                var foodId = juiceRatio.ItemId;
                var foodNum = juiceRatio.ItemNum;//比例值
                //检查食物是否解锁
                if (Singleton<FoodUnlockData>.instance.IsFoodUnlock(foodId))
                {
                    totalHitValue += foodNum;
                    list.Add(juiceRatio);
                }
            }

            //获取命中物体的随机值
            var randomValue = Random.Range(1, totalHitValue + 1);
            int targetIndex = -1;
            //根据随机的命中值获取命中的物体
            for (int i = 0; i < list.Count; i++)
            {
                // This subtracts weights until the value reaches 0. With weights A=2 and B=3,
                // values 1 to 2 pick A and values 3 to 5 pick B.
                randomValue -= list[i].ItemNum;
                if (randomValue <= 0)
                {
                    targetIndex = i;
                    break;
                }
            }

            // When no listed food is unlocked the loop finds nothing, and any unlocked food is
            // used instead.
            if (targetIndex == -1)
            {
                Debug.LogErrorFormat("生成食物失败,请检查当前关卡表中的食物生成配置和实际场景中解锁的食物id是否匹配");
                return Singleton<FoodUnlockData>.instance.GetRandomUnlockedFood();
            }
            var result = list[targetIndex];

            ListPool<RefData.StructItemlList>.Release(list);

            return result.ItemId;
        }

        // Returns -1 when the current level has no table entry.
        return -1;
    }

    public override string ToString()
    {
        return string.Format("instanceId:{0}\nstatus:{1}\ntotal:{2}\ncurrent:{3}\ntotalPrice:{4}\ntable:{5}", instanceId, status, totalFoodCount, currentFoodCount, totalPrice, diningTableInstanceId);
    }
}
