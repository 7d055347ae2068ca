/*
 * Creates and recycles actors by table id, keeping one ActorCache per id whose clones sit under a
 * per-id child of a root object made on first access. The first request for an id loads its model
 * and builds that cache, and every request then pops an instance, stamps the id, initializes it
 * and shows it. Recycle returns an actor to the cache matching its actorId, so that id must not
 * change in between. A second map tracks actors registered by instance id outside the pools.
 */
using UnityEngine;
using System.Collections.Generic;


public class ActorMgr : Singleton<ActorMgr>
{
    Dictionary<int, ActorCache> m_CacheMap = new Dictionary<int, ActorCache>();
    private Transform m_Root;
    private Transform root
    {
        get
        {
            // Unity's overloaded null check also recreates the root if its GameObject was
            // destroyed.
            if (m_Root == null)
            {
                m_Root = new GameObject("ActorMgr").transform;
            }
            return m_Root;
        }
    }
    public ActorBase CreateActor(int id)
    {
        // Ids absent from ActorTable return null and create no cache.
        if (!RefData.ActorTable.ContainsKey(id))
        {
            return null;
        }
        if (m_CacheMap.ContainsKey(id))
        {
            var actor = m_CacheMap[id].popItem();
            actor.actorId = id;
            actor.Initialize();
            actor.gameObject.SetActive(true);
            return actor;
        }
        var mConf = RefData.ActorTable.ActorsByKey(id);
        var template = ResourcesMgr.Load<ActorBase>(mConf.Model);
        // Each id gets its own holder object, named after the id, under the shared root.
        Transform sampleRoot = new GameObject(id.ToString()).transform;
        sampleRoot.SetParent(root);
        var cache = new ActorCache(sampleRoot);
        cache.init(template);
        m_CacheMap.Add(id, cache);
        var item = cache.popItem();
        item.actorId = id;
        item.Initialize();
        item.gameObject.SetActive(true);
        return item;
    }
    internal void Recycle(GameObject gameObject)
    {
        var actor = gameObject.GetComponent<ActorBase>();
        Recycle(actor);
    }

    internal void Recycle(ActorBase actor)
    {
        if(actor == null)
        {
            Debug.LogErrorFormat("不能为null");
            return;
        }
        if (!m_CacheMap.ContainsKey(actor.actorId))
        {
            Debug.LogErrorFormat("没有id[{0}]的actorCache", actor.actorId);
            return;
        }
        m_CacheMap[actor.actorId].pushBackCacheItem(actor);
    }

    int customerIdx = 0;
    public ActorCustomer CreateCustomer(int dining, Vector3 tablePoint, Vector3 seatPoint, Vector3 bornPoint)
    {
        // The index wraps before use, so with three customers successive calls pick entries 0, 1,
        // 2, 0.
        customerIdx = customerIdx % RefData.GeneralTable.Instance.CustomersLength;
        var actorId = RefData.GeneralTable.Instance.Customers(customerIdx);
        var customer = CreateActor(actorId) as ActorCustomer;
        customer.transform.position = bornPoint;
        customer.Setup(dining, tablePoint, seatPoint, bornPoint);
        customerIdx++;
        return customer;
    }

    public void RecycleAllActor()
    {
        foreach (var item in m_CacheMap.Values)
        {
            item.pushBackAll();
        }
    }

    Dictionary<int,ActorBase> noMgrActorMap = new Dictionary<int, ActorBase>();

    public void SetupNoMgr(params ActorBase[] actors)
    {
        for (int i = 0; i < actors.Length; i++)
        {
            var actor = actors[i];
            // Dictionary.Add throws if the instance id is already registered.
            noMgrActorMap.Add(actor.instanceId, actor);
        }
    }
    
    public ActorBase GetActorNoMgr(int instanceId)
    {
        // The indexer throws KeyNotFoundException for unregistered ids.
        return noMgrActorMap[instanceId];
    }
    
    public void ClearNoMgrActors()
    {
        noMgrActorMap.Clear();
    }
}
