/*
 * Keeps unique items in insertion order. A HashSet answers Contains quickly, while a parallel List
 * gives indexed access and sorting, and every add, remove and clear updates both. Duplicate adds
 * and removals of absent items log an error instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HashList<T>
{
    private HashSet<T> m_Map;

    protected List<T> m_List;

    public HashList()
    {
        m_Map = new HashSet<T>();
        m_List = new List<T>();
    }

    ~HashList()
    {
        Clear();
    }

    public T this[int idx]
    {
        get
        {
            // An out-of-range index logs an error and returns default(T) rather than throwing.
            if (idx < 0 || idx > m_List.Count - 1)
            {
                Debug.LogErrorFormat("数组越界!数组长度[{0}],索引[{1}]", count, idx);
                return default(T);
            }

            return m_List[idx];
        }
    }

    /// <summary>
    /// 设置一个对象
    /// </summary>
    /// <param name="t"></param>
    public void Add(T t)
    {
        if (!m_Map.Contains(t))
        {
            m_Map.Add(t);
            m_List.Add(t);
        }
        else
        {
            Debug.LogErrorFormat("集合中已存在 t={0} 的元素", t);
        }
    }

    /// <summary>
    /// 移除一个对象
    /// </summary>
    /// <param name="t"></param>
    public void Remove(T t)
    {
        if (m_Map.Contains(t))
        {
            // List removal scans linearly, so Remove costs O(n) even though the membership check
            // is O(1).
            m_List.Remove(t);
            m_Map.Remove(t);
        }
        else
        {
            Debug.LogErrorFormat("集合中不存在 t={0} 的元素", t);
        }
    }

    public bool Contains(T t)
    {
        return m_Map.Contains(t);
    }

    public void Clear()
    {
        // OnClear runs before the containers are emptied, so overrides can still read the items.
        OnClear();
        m_Map.Clear();
        m_List.Clear();
    }

    protected virtual void OnClear()
    {
    }

    public void Sort(Comparison<T> comparison)
    {
        m_List.Sort(comparison);
    }

    public int count
    {
        get { return m_List.Count; }
    }
}
