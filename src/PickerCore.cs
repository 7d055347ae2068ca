/*
 * Carried stack of game items. Pick adds an item, flies it onto the dish at itemHeight times its
 * slot, and shows the max marker and fires onArriveMax at capacity; PutDown, DiscardOne and
 * Discard remove items and fire onPutdown. Three records must stay in step: m_ItemMap groups items
 * by id in pooled lists for lookup, m_ItemList keeps pick order for layout, and currentNum holds
 * the count. Initialize runs lazily from Pick and PutDown and hides the dish and marker only the
 * first time.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PickerCore
{
    [SerializeField] private Transform m_Dish;

    public int maxCount = 8;

    [SerializeField] private float m_MaxMarkOffset = 1;
    
    [SerializeField] private Transform m_MaxMark;

    /// <summary>
    /// Per-id lists come from ListPool and are released as soon as they empty, so any key present
    /// here maps to at least one item.
    /// </summary>
    private Dictionary<int, List<GameItem>> m_ItemMap = new Dictionary<int, List<GameItem>>();

    /// <summary>
    /// Pick order of every carried item; the item at index i belongs at itemHeight * i above the
    /// dish.
    /// </summary>
    private List<GameItem> m_ItemList = new List<GameItem>();

    /// <summary>
    /// Matches m_ItemList.Count after each operation; all capacity checks compare it with maxCount.
    /// </summary>
    [Label] public int currentNum = 0;

    public event System.Action onArriveMax;

    public event System.Action onPutdown;

    private bool inited = false;

    public void Initialize()
    {
        if (inited)
        {
            return;
        }

        inited = true;
        m_Dish?.gameObject.SetActive(false);
        if (m_MaxMark != null)
        {
            m_MaxMark?.gameObject.SetActive(false);
        }
    }

    public void Pick(GameItem itemGo)
    {
        Initialize();
        // When full, the pick is dropped without any change to the item or the stack.
        if (AlreadFull())
        {
            return;
        }

        currentNum++;

        if (!m_ItemMap.ContainsKey(itemGo.id))
        {
            m_ItemMap.Add(itemGo.id, ListPool<GameItem>.Get());
        }

        m_ItemMap[itemGo.id].Add(itemGo);
        m_ItemList.Add(itemGo);

        // Slots start at zero height: with itemHeight 0.3, the third item (currentNum 3) lands 0.6
        // above the dish.
        Vector3 targetPos = Vector3.up * GameDisplayParams.instance.itemHeight * (currentNum - 1);

        itemGo.Fly2Target(m_Dish, targetPos);

        itemGo.transform.SetAsLastSibling();
        itemGo.transform.localRotation = Quaternion.identity;

        m_Dish?.gameObject.SetActive(this.currentNum > 0);

        if (m_MaxMark != null)
        {
            // The marker sits one item height above the top item plus m_MaxMarkOffset, so 8 items
            // at height 0.3 with offset 1 put it 3.4 above the dish; it is visible only at
            // capacity.
            m_MaxMark.position = m_Dish.position
                                 + Vector3.up * GameDisplayParams.instance.itemHeight * currentNum
                                 + Vector3.up * m_MaxMarkOffset;
            m_MaxMark?.gameObject.SetActive(currentNum >= maxCount);
        }

        if (currentNum >= maxCount)
        {
            onArriveMax?.Invoke();
        }
    }

    public bool PutDown(int itemId, out GameItem itemGo)
    {
        Initialize();
        itemGo = null;
        if (currentNum < 1)
        {
            return false;
        }

        if (!m_ItemMap.ContainsKey(itemId))
        {
            return false;
        }

        List<GameItem> itemList = m_ItemMap[itemId];

        // Takes the most recently picked item of that id, which need not be the top of the whole
        // stack.
        var finalIdx = itemList.Count - 1;
        itemGo = itemList[finalIdx];
        itemList.RemoveAt(finalIdx);

        m_ItemList.Remove(itemGo);

        if (itemList.Count == 0)
        {
            ListPool<GameItem>.Release(itemList);
            m_ItemMap.Remove(itemId);
        }

        currentNum--;
        // Snaps the remaining items back into contiguous slots in pick order, closing any gap left
        // by removing from the middle.
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].transform.position = m_Dish.position + Vector3.up * GameDisplayParams.instance.itemHeight * i;
        }

        m_Dish?.gameObject.SetActive(this.currentNum > 0);
        RefreshMaxMark();
        onPutdown?.Invoke();
        return true;
    }

    private void RefreshMaxMark()
    {
        if (m_MaxMark != null)
        {
            m_MaxMark?.gameObject.SetActive(currentNum >= maxCount);
        }
    }

    internal bool AlreadFull()
    {
        return currentNum >= maxCount;
    }

    internal bool HaveSpecifyFood(int foodId)
    {
        return m_ItemMap.ContainsKey(foodId) && m_ItemMap[foodId].Count > 0;
    }

    internal int GetCount(int id)
    {
        if (!m_ItemMap.ContainsKey(id))
        {
            return 0;
        }

        return m_ItemMap[id].Count;
    }

    internal void Discard()
    {
        currentNum = 0;
        // Every carried item is recycled and every pooled list returned before the map is cleared.
        foreach (var list in m_ItemMap.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Recycle();
            }

            ListPool<GameItem>.Release(list);
        }

        m_ItemMap.Clear();
        m_ItemList.Clear();
        onPutdown?.Invoke();
        RefreshMaxMark();
    }

    internal bool DiscardOne(out GameItem item)
    {
        item = null;
        if (currentNum < 1)
        {
            return false;
        }

        currentNum--;

        // After the decrement, currentNum is the index of the last picked item, so the top of the
        // stack is removed and no relayout is needed.
        item = m_ItemList[currentNum];
        m_ItemList.RemoveAt(currentNum);
        var list = m_ItemMap[item.id];
        list.Remove(item);
        if (list.Count == 0)
        {
            ListPool<GameItem>.Release(list);
            m_ItemMap.Remove(item.id);
        }

        onPutdown?.Invoke();
        RefreshMaxMark();
        return true;
    }

    public Vector3 Top
    {
        get
        {
            int extrIdx;
            // Below capacity this is the top item's own slot; at capacity it moves one slot
            // higher. With itemHeight 0.3, 3 of 8 items gives 0.6 and 8 of 8 gives 2.4.
            if (currentNum < maxCount)
            {
                extrIdx = 0;
            }
            else
            {
                extrIdx = 1;
            }

            return m_Dish.position + Vector3.up * GameDisplayParams.instance.itemHeight * (currentNum - 1 + extrIdx);
        }
    }

    internal Dictionary<int, List<GameItem>> GetAllItem()
    {
        // Returns the live map rather than a copy; changes made through it do not update
        // currentNum or m_ItemList.
        return m_ItemMap;
    }
}
