/*
 * World UI listing what remains of one food order. Setup stores the order ID, and Refresh runs on
 * show and can be called again. It resizes the row list to the order's remaining entries with
 * pooled rows from WUGUIFoodOrderItemMgr and fills each row. OnRecycle returns every row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 某个厨桌的订单UI
/// </summary>
public class WUGUIFoodOrder : WorldUGUIBase
{
    private int m_FoodOrderId;

    private List<WUGUIFoodOrderItem> m_Items;

    /// <summary>
    /// Must run before Show, since OnShow refreshes using this ID.
    /// </summary>
    public void Setup(int foodOrderId)
    {
        this.m_FoodOrderId = foodOrderId;
    }

    protected override void OnHide()
    {
    }

    protected override void OnInit()
    {
        m_Items = new List<WUGUIFoodOrderItem>();
    }

    protected override void OnShow()
    {
        Refresh();
    }

    /// <summary>
    /// 会由FoodOrder进行调用
    /// </summary>
    public void Refresh()
    {
        var foodOrder = Singleton<FoodOrderMgr>.instance.GetOrder(m_FoodOrderId);
        // A finished order logs an error and leaves the rows unchanged.
        if (foodOrder == null)
        {
            Debug.LogErrorFormat("id[{0}]的订单已经结束,请不要再刷新订单UI",m_FoodOrderId);
            return;
        }
        var list = ListPool<ItemCountInfo>.Get();
        foodOrder.GetRestOrder(list);

        while (m_Items.Count < list.Count)
        {
            var item = Singleton<WUGUIFoodOrderItemMgr>.instance.Create();
            // Rows are parented under this order UI so they move with it.
            item.transform.SetParent(transform);
            m_Items.Add(item);
        }

        // Shrinks from the end: 4 rows and 2 entries recycles row 3, then row 2.
        while (m_Items.Count > list.Count)
        {
            var item = m_Items[m_Items.Count - 1];
            m_Items.RemoveAt(m_Items.Count - 1);
            Singleton<WUGUIFoodOrderItemMgr>.instance.Recycle(item);
        }

        for (int i = 0; i < list.Count; i++)
        {
            var info = list[i];
            m_Items[i].Refresh(info.itemId, info.itemNum);
        }

        ListPool<ItemCountInfo>.Release(list);

    }

    public override void OnRecycle()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].RecycleSelf();
        }
        m_Items.Clear();
    }
}
