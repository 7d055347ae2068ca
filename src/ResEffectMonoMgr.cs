/*
 * Manages resource-cost fly effects with one pool per resource id. On the first request for an id,
 * its effect prefab path is looked up in the item table, the prefab is loaded and a pool is
 * created. Initialize subscribes to the Update message, which steps every item each pool has in
 * use, and keeps the shared root across scene loads. Finished items return themselves to their
 * id's pool.
 */
using UnityEngine;

public class ResEffectMonoMgr : Singleton<ResEffectMonoMgr>
{
    private ListAndMap<int, ResEffectMonoCache> m_CacheMap = new ListAndMap<int, ResEffectMonoCache>();

    private Transform m_Root;
    /// <summary>
    /// Created on first access, so pools made before Initialize still share it.
    /// </summary>
    private Transform root
    {
        get
        {
            if (m_Root == null)
            {
                m_Root = new GameObject("ResEffectMonoMgr").transform;
            }
            return m_Root;
        }
    }

    public void Initialize()
    {

        MsgSend.RegisterMsg(MsgType.Update, Update);
        GameObject.DontDestroyOnLoad(root.gameObject);
    }

    private void Update()
    {
        // Both loops read counts live, since an item may return to its pool during its own Update.
        for (int i = 0; i < m_CacheMap.count; i++)
        {
            ResEffectMonoCache cache = m_CacheMap[i];
            for (int j = 0; j < cache.usedItemList.Count; j++)
            {
                cache.usedItemList[j].Update();
            }
        }
    }

    /// <summary>
    /// 创建已经开始的移动
    /// </summary>
    public ResEffectItem CreateEffectMono2Cast(int resId, Vector3 start, Quaternion startRotation, Vector3 end)
    {
        // Returns null for an unknown id or a missing prefab; callers must check.
        ResEffectItem effectMono = CreateEffectMono(resId);
        if (effectMono != null)
        {
            // Position and rotation are set before PlayCast because the flight captures the
            // transform's matrices when it starts.
            effectMono.transform.position = start;
            effectMono.transform.rotation = startRotation;
            effectMono.resId = resId;
            effectMono.PlayCast(end);
        }
        return effectMono;
    }

    private ResEffectItem CreateEffectMono(int resId)
    {
        ResEffectMonoCache cache;
        if (m_CacheMap.Contains(resId))
        {
            cache = m_CacheMap.Get(resId);
        }
        else
        {
            // Nothing is cached on failure, so a later request for the same id tries again.
            if (!RefData.ItemTable.ContainsKey(resId))
            {
                return null;
            }
            RefData.Item data = RefData.ItemTable.ItemsByKey(resId);

            GameObject resEffectGo = Resources.Load(data.ResEffectModel) as GameObject;
            if (resEffectGo == null)
            {
                Debug.LogErrorFormat("加载失败,id[{0}]物品资源本地不存在[{1}]模型资源路径", data.Id, data.Mode);
                return null;
            }

            cache = new ResEffectMonoCache(root);
            cache.init(resEffectGo);
            m_CacheMap.Add(resId, cache);
        }

        // popItem pulls an item from this id's pool.
        var mono = cache?.popItem();
        if (mono != null)
        {
            mono.resId = resId;
            mono.gameObject.SetActive(true);
        }
        return mono;
    }

    public void Recycle(ResEffectItem mono)
    {
        // Uses the id stored on the item; an id with no pool only logs an error.
        if (m_CacheMap.Contains(mono.resId))
        {
            ResEffectMonoCache cache = m_CacheMap.Get(mono.resId);
            cache.pushBackCacheItem(mono);
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的ResEffectMono对象池", mono.resId);
        }
    }

    public void RecycleAll()
    {
        for (int i = 0; i < m_CacheMap.count; i++)
        {
            m_CacheMap[i].pushBackAll();
        }
    }
}
