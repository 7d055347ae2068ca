/*
 * Pool base of the caches: items made from one template through _createItem, handed out by
 * popItem and listed in usedItemList until pushed back, then reset and kept free. Free items
 * beyond maxCount (0 = no limit) are discarded with a warning.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CacheController<TItem, TTemplate>
{
    private int m_InitCount;
    private int m_MaxCount;
    private TTemplate m_Template;
    private List<TItem> m_FreeList = new List<TItem>();

    public List<TItem> usedItemList { get; } = new List<TItem>();

    protected CacheController(int initCount, int maxCount)
    {
        m_InitCount = initCount;
        m_MaxCount = maxCount;
    }

    protected abstract string _warningTxt { get; }

    protected abstract TItem _createItem(TTemplate _template);

    protected abstract void _discardItem(TItem _item);

    protected abstract void _onInit(TTemplate _template);

    protected abstract void _resetItem(TItem _item);

    public void init(TTemplate template)
    {
        m_Template = template;
        _onInit(template);
        for (int i = 0; i < m_InitCount; i++)
        {
            _Free(_createItem(template));
        }
    }

    public TItem popItem()
    {
        TItem item;
        int last = m_FreeList.Count - 1;
        if (last >= 0)
        {
            item = m_FreeList[last];
            m_FreeList.RemoveAt(last);
        }
        else
        {
            item = _createItem(m_Template);
        }
        usedItemList.Add(item);
        return item;
    }

    public void pushBackCacheItem(TItem item)
    {
        usedItemList.Remove(item);
        if (!m_FreeList.Contains(item))
        {
            _Free(item);
        }
    }

    public void pushBackAll()
    {
        while (usedItemList.Count > 0)
        {
            pushBackCacheItem(usedItemList[usedItemList.Count - 1]);
        }
    }

    private void _Free(TItem item)
    {
        _resetItem(item);
        if (m_MaxCount > 0 && m_FreeList.Count >= m_MaxCount)
        {
            _discardItem(item);
            Debug.LogWarning(string.Format("缓存[{0}]已满({1}),丢弃多余的物件", _warningTxt, m_MaxCount));
            return;
        }
        m_FreeList.Add(item);
    }
}
