/*
 * Stores values under unique keys in a Dictionary and also keeps the values in a List in insertion
 * order, so items can be looked up by key or walked by index and sorted. Add ignores a key that is
 * already present and logs an error; Remove logs when the key is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListAndMap<TKey, TValue>
{
    private Dictionary<TKey, TValue> m_Map;

    protected List<TValue> m_List;

    public ListAndMap()
    {
        m_Map = new Dictionary<TKey, TValue>();
        m_List = new List<TValue>();
    }

    ~ListAndMap()
    {
        Clear();
    }
    
    public TValue Get(TKey key)
    {
        if (m_Map.ContainsKey(key))
        {
            return m_Map[key];
        }

        // default(TValue) is returned for a missing key, which cannot be told apart from a stored
        // default value.
        return default(TValue);
    }

    public bool TryGetValue(TKey instanceId, out TValue item)
    {
        return m_Map.TryGetValue(instanceId, out item);
    }

    public TValue this[int idx]
    {
        get
        {
            if (idx < 0 || idx > m_List.Count - 1)
            {
                // Unlike HashList, an out-of-range index returns default silently, without
                // logging.
                return default(TValue);
            }

            return m_List[idx];
        }
    }

    /// <summary>
    /// 设置一个对象
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void Add(TKey key, TValue value)
    {
        if (!m_Map.ContainsKey(key))
        {
            m_Map.Add(key, value);
            m_List.Add(value);
        }
        else
        {
            Debug.LogErrorFormat("集合中已存在 key={0} 的元素", key);
        }
    }

    /// <summary>
    /// 移除一个对象
    /// </summary>
    /// <param name="key"></param>
    public void Remove(TKey key)
    {
        if (m_Map.ContainsKey(key))
        {
            // The list is searched by value, removing its first entry equal to this key's value;
            // this takes O(n).
            m_List.Remove(m_Map[key]);
            m_Map.Remove(key);
        }
        else
        {
            Debug.LogErrorFormat("集合中不存在 key={0} 的元素", key);
        }
    }

    public bool Contains(TKey key)
    {
        return m_Map.ContainsKey(key);
    }

    public void Clear()
    {
        // OnClear runs before both containers are emptied, giving subclasses a last look at the
        // values.
        OnClear();
        m_Map.Clear();
        m_List.Clear();
    }

    protected virtual void OnClear()
    {

    }

    public void Sort(Comparison<TValue> comparison)
    {
        // Only the list order changes; key lookups are unaffected.
        m_List.Sort(comparison);
    }

    public int count
    {
        get { return m_List.Count; }
    }
}
