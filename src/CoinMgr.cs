/*
 * Creates, launches and updates coins. Initialize loads the coin prefab and builds the pool, and
 * it must run before Create. Create takes coins from the pool into a numbered group. Explosion
 * launches every coin of a group and then forgets that group. While any coin is flying, the
 * manager stays subscribed to the Update message and steps each playing coin. It unsubscribes once
 * the playing list empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinMgr : Singleton<CoinMgr>
{
    /// <summary>
    /// Maps a group id to its coins; an entry lives from Create until Explosion.
    /// </summary>
    private Dictionary<int, List<CoinItem>> m_Map = new Dictionary<int, List<CoinItem>>();
    /// <summary>
    /// Only ever increases, so each Create call gets a new id starting at 1.
    /// </summary>
    private int groupId;
    private CoinCache m_Cache;
    private List<CoinItem> playingCoins = new List<CoinItem>();

    public void Initialize()
    {
        GameObject coinTemp = ResourcesMgr.Load<GameObject>("BuildRes/GoldCoin/Prefabs/GoldCoin");
        Transform coinRoot = new GameObject("CoinRoot").transform;
        m_Cache = new CoinCache(coinRoot);
        // The pool gets its template here; popItem depends on this call.
        m_Cache.init(coinTemp);
    }

    public int Create(Vector3 position, int count)
    {
        groupId++;
        // The list comes from a shared pool and goes back to it in Explosion.
        List<CoinItem> coins = ListPool<CoinItem>.Get();
        m_Map.Add(groupId, coins);
        
        Vector3 createPos = position;
        for (int i = 0; i < count; i++)
        {
            // Coins stack upward from the given position. With y = 1, a space of 0.5 and a count
            // of 3, they sit at y 1, 1.5 and 2.
            createPos.y = position.y + i * GameDisplayParams.instance.coinPhysics.space;
            CoinItem item = m_Cache.popItem();
            item.transform.position = createPos;//暂时不考虑只有一个情况
            // A reused coin may still carry motion from its last explosion, so velocity is zeroed
            // before it is shown.
            item.rigidbody.velocity = Vector3.zero;
            item.rigidbody.angularVelocity = Vector3.zero;
            item.gameObject.SetActive(true);
            coins.Add(item);
        }
        return groupId;
    }

    public void Recycle(CoinItem item)
    {
        m_Cache.pushBackCacheItem(item); 
    }

    public void RecycleAll()
    {
        // Returns all pooled coins and stops the update subscription in one step.
        m_Cache.pushBackAll();
        playingCoins.Clear();
        MsgSend.UnregisterMsg(MsgType.Update, Update);
    }

    internal void Explosion(int groupId, Vector3 explosionPosition, float radius)
    {
        // The id must come from Create and must not have been exploded already, or the dictionary
        // indexer throws KeyNotFoundException.
        List<CoinItem> list = m_Map[groupId];
        for (int i = 0; i < list.Count; i++)
        {
            list[i].PlayPhysicsEffect(explosionPosition, radius);
        }
        m_Map.Remove(groupId);
        // The group list goes back to the pool after its coins are launched, so callers must not
        // keep the id.
        ListPool<CoinItem>.Release(list);
    }

    public void AddPlay(CoinItem item)
    {
        // Subscribes only when the list goes from empty to non-empty, so Update is registered once
        // per burst of playing coins.
        if (playingCoins.Count == 0)
        {
            MsgSend.RegisterMsg(MsgType.Update, Update);
        }
        playingCoins.Add(item);
    }

    public void Update()
    {
        // Iterates backward so RemoveAt does not shift unvisited entries.
        for (int i = playingCoins.Count - 1; i > -1; i--)
        {
            if (playingCoins[i].Update())
            {
                //完成表现，被回收
                playingCoins.RemoveAt(i);
                if (playingCoins.Count == 0)
                {
                    MsgSend.UnregisterMsg(MsgType.Update, Update);
                }
            }
        }
    }
}
