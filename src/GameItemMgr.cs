/*
 * Pools game items per item-table id and runs per-frame update lists for them. The first request
 * for an id loads that id's model, creates a holder object under a shared root and builds a cache
 * for it. Later requests for the same id pop from that cache. Items placed for updating go into an
 * update list and can later move to a waste list. Each list subscribes its handler to the Update
 * message only while it holds items, and drops an item once that item's update method returns
 * true. Recycle returns one item to the cache for its id, while RecycleAll empties every cache and
 * both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameItemMgr : Singleton<GameItemMgr>
{
    /// <summary>
    /// cacheMap
    /// Key ： xx in table
    /// </summary>
    Dictionary<int, GameItemCache> cacheMap = new Dictionary<int, GameItemCache>();

    /// <summary>
    /// Items whose Update() is called every frame until it returns true. AddItem2UpdateWaste moves
    /// items from here to the waste list.
    /// </summary>
    List<GameItem> m_ItemsOfUpdate = new List<GameItem>();
    List<GameItem> m_ItemsOfUpdateWaste = new List<GameItem>();

    Transform m_Root;
    /// <summary>
    /// Created lazily on first access. Unity's null check on a destroyed object also counts as null
    /// here, so a new root is created if the old one was destroyed.
    /// </summary>
    Transform root
    {
        get {
            if(m_Root == null)
            {
                var _root = new GameObject("GameItemMgr");
                m_Root = _root.transform;
            }
            return m_Root;
        }
    }
    #region 
    /// <summary>
    /// Returns null for ids missing from ItemTable. Otherwise the cache for that id is built on
    /// first use, and each call pops one item from it.
    /// </summary>
    public GameItem GenItem(int id)
    {

        if(!RefData.ItemTable.ContainsKey(id))
        {
            return null;
        }

        var _data = RefData.ItemTable.ItemsByKey(id);
        if(!cacheMap.ContainsKey(id))
        {
            var _go = ResourcesMgr.Load<GameObject>(_data.Mode);
            var _holder = new GameObject(_data.NameKey);
            var _transform = _holder.transform;
            _transform.SetParent(root);
            var _cache = new GameItemCache(_transform);
            _cache.init(_go);

            cacheMap.Add(id, _cache);
        }

        var _item = cacheMap[id].popItem();
        // Stamps the table id on the item so Recycle can later find the cache it came from.
        _item.id = id;
        return _item;
    }

    public void AddItem2Update(GameItem item)
    {
        // Registers only when the list goes from empty to non-empty, so the handler is subscribed
        // once. Update unregisters it when the list empties again.
        if(m_ItemsOfUpdate.Count <1 )
        {
            MsgSend.RegisterMsg(MsgType.Update,Update);
        }

        m_ItemsOfUpdate.Add(item);
    }

    void Update()
    {
        // Iterates backwards so RemoveAt(i) does not shift unvisited elements. Going forward would
        // skip the item after each one that is removed.
        for(int i = m_ItemsOfUpdate.Count - 1; i > -1; --i)
        {
            if( m_ItemsOfUpdate[i].Update() )
            {
                m_ItemsOfUpdate.RemoveAt(i);
            }
        }

        if(m_ItemsOfUpdate.Count <1)
        {
            MsgSend.UnregisterMsg(MsgType.Update,Update);
        }
    }

    public void AddItem2UpdateWaste(GameItem item)
    {
        if(m_ItemsOfUpdateWaste.Count <1 )
        {
            MsgSend.RegisterMsg(MsgType.Update,UpdateWaste);
        }

        // Remove does nothing if the item is not in the update list, so items that were never in
        // that list can still be moved to the waste list.
        m_ItemsOfUpdate.Remove(item);
        m_ItemsOfUpdateWaste.Add(item);
    }

    void UpdateWaste()
    {
        for(int i = m_ItemsOfUpdateWaste.Count - 1; i > -1; --i)
        {
            if( m_ItemsOfUpdateWaste[i].UpdateFly2Waste() )
            {
                if(i < 0 || i > m_ItemsOfUpdateWaste.Count - 1)
                {
                    Debug.LogErrorFormat("i[{0}] count[{1}]", i, m_ItemsOfUpdateWaste.Count);
                }
                m_ItemsOfUpdateWaste.RemoveAt(i);
            }
        }

        if(m_ItemsOfUpdateWaste.Count <1)
        {
            MsgSend.UnregisterMsg(MsgType.Update,UpdateWaste);
        }
    }

    #endregion

    #region 回收
    public void RecycleAll()
    {

        foreach(var _cache in cacheMap.Values)
        {
            _cache.pushBackAll();
        }

        // The handlers stay registered here. On the next frame, Update and UpdateWaste each find
        // their list empty and unregister themselves.
        m_ItemsOfUpdate.Clear();
        m_ItemsOfUpdateWaste.Clear();
    }

    public void Recycle(GameItem item)
    {
        // The dictionary indexer throws KeyNotFoundException if no cache exists for item.id, for
        // example for an item that did not come from GenItem.
        cacheMap[item.id].pushBackCacheItem(item);
    }
    #endregion
}
