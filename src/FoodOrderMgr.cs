/*
 * Tracks live food orders. Create takes an order from a pool, gives it a rising instance id,
 * builds it, records it and broadcasts its id. End removes the order from the list and the map and
 * returns it to the pool. m_List keeps creation order for scans, and m_FoodOrderMap serves id
 * lookups. GetMostNeedFood and GetOrderOfContainsFood look only at orders still recorded.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodOrderMgr : Singleton<FoodOrderMgr>
{
    Dictionary<int, FoodOrder> m_FoodOrderMap = new Dictionary<int, FoodOrder>();

    List<FoodOrder> m_List = new List<FoodOrder>();

    ObjectPool<FoodOrder> m_Pool = new ObjectPool<FoodOrder>(null, null);

    private int m_InstanceIdSpawner;

    internal FoodOrder Create(int diningTableInstanceId, int customerCount)
    {
        var order = m_Pool.Get();
        // The id is pre-incremented, so the first order gets 1, and Clear does not reset the
        // counter.
        order.instanceId = ++m_InstanceIdSpawner;
        order.diningTableInstanceId = diningTableInstanceId;
        order.Build(customerCount);

        Record(order);
        // Listeners are told only after the order is recorded, so GetOrder can find the broadcast
        // id.
        MsgSend.Broadcast(MsgType.OnBuildNewFoodOrder, order.instanceId);

        return order;
    }

    public void Record(FoodOrder order)
    {
        if (!m_FoodOrderMap.ContainsKey(order.instanceId))
        {
            m_List.Add(order);
            m_FoodOrderMap.Add(order.instanceId, order);
            return;
        }

        Debug.LogErrorFormat("已存在id[{0}]的数据", order.instanceId);

    }

    public bool End(FoodOrder order)
    {
        if (m_FoodOrderMap.ContainsKey(order.instanceId))
        {
            m_List.Remove(order);
            m_FoodOrderMap.Remove(order.instanceId);
            // The order goes back to the pool and may be handed out again by Create.
            m_Pool.Release(order);
            Debug.LogFormat("订单[{0}]的结束", order.instanceId);
            return true;
        }
        Debug.LogErrorFormat("不存在instanceId[{0}]的数据", order.instanceId);
        return false;
    }

    public void Clear()
    {
        // Cleared orders are not returned to the pool.
        m_FoodOrderMap.Clear();
        m_List.Clear();
    }

    public int GetMostNeedFood() //处理中的订单所需的食物中需求最大的食物id
    {
        //key:foodId ,value foodCount
        var result = DictionaryPool<int, int>.Get();
        for (int i = 0; i < m_List.Count; i++)
        {
            FoodOrder order = m_List[i];
            var restOrder = ListPool<ItemCountInfo>.Get();
            order.GetRestOrder(restOrder);
            //统计食物的id的总需求数量
            for (int j = 0; j < restOrder.Count; j++)
            {
                var itemInfo = restOrder[j];
                if (result.ContainsKey(itemInfo.itemId))
                {
                    result[itemInfo.itemId] += itemInfo.itemNum;
                }
                else
                {
                    result.Add(itemInfo.itemId, itemInfo.itemNum);
                }
            }
            ListPool<ItemCountInfo>.Release(restOrder);
        }

        //从中先找到出最需要的食物
        int maxNeedFoodId = -1;
        int maxNeedFoodNum = 0;
        foreach (var kv in result)
        {
            var itemId = kv.Key;
            var itemNum = kv.Value;
            // The strict comparison keeps the first food reached at a tie. With no remaining needs
            // the result stays -1.
            if (maxNeedFoodNum < itemNum)
            {
                maxNeedFoodNum = itemNum;
                maxNeedFoodId = itemId;
            }
        }

        DictionaryPool<int, int>.Release(result);

        return maxNeedFoodId;
    }

    public FoodOrder GetOrderOfContainsFood(int foodId)
    {
        for (int i = 0; i < m_List.Count; i++)
        {
            var order = m_List[i];
            // Returns the first order in creation order that still lacks this food.
            if (order.GetRestNeedFoodNum(foodId) > 0)
            {
                return order;
            }
        }
        return null;
    }

    public FoodOrder GetOrder(int instanceId)
    {
        if (!m_FoodOrderMap.ContainsKey(instanceId))
        {
            return null;
        }

        return m_FoodOrderMap[instanceId];
    }

    public List<FoodOrder> GetFoodOrders()
    {
        // The live list is returned, so changes by the caller affect the manager.
        return m_List;
    }

    //检查是不是有进行中的食物订单
    public bool HaveFoodOrder()
    {
        bool hava = false;
        for (int i = 0; i < m_List.Count; i++)
        {
            hava |= m_List[i].status == FoodOrderStatus.Running;
        }
        return hava;
    }
}
