/*
 * Singleton that owns an UnlockTriggerCache rooted at a new "UnlockTriggerRoot" object. GenTrigger
 * pops a trigger and activates it, and Recycle pushes it back, where the cache's reset deactivates
 * it. Unlock shows a trigger by id if the map holds one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockTriggerMgr : Singleton<UnlockTriggerMgr>
{
	UnlockTriggerCache m_Cache;

	Transform m_Root;
	
	Dictionary<int, UnlockTrigger> m_UnlockTriggerMap;
    public UnlockTriggerMgr()
    {
        if (m_Root == null)
        {
            m_Root = new GameObject("UnlockTriggerRoot").transform;
        }
        m_Cache = new UnlockTriggerCache(m_Root);
        m_UnlockTriggerMap = new Dictionary<int, UnlockTrigger>();
    }

	public void Initliaze()
	{

	}

    public UnlockTrigger GenTrigger()
    {
        var unlockTrigger = m_Cache.popItem();
        unlockTrigger.gameObject.SetActive(true);
        return unlockTrigger;
    }

    public void Recycle(UnlockTrigger trigger)
    {
        m_Cache.pushBackCacheItem(trigger);
    }

    public void Unlock(int triggerId)
    {
        // Ids not in the map are ignored.
        if (m_UnlockTriggerMap.ContainsKey(triggerId))
        {
            m_UnlockTriggerMap[triggerId].Show();
        }
    }
}
