/*
 * Spawns visual effects by id from per-id pools and recycles them. The first request for an id
 * looks up its route in RefData.SFXTable, loads the prefab, ensures it has an SfxMono and builds a
 * pool under a shared root; later requests pop from that pool. Update ticks active effects that
 * have a life and returns expired ones. Recycle finds the pool by the sfxId stamped at creation.
 */
using System.Collections.Generic;
using UnityEngine;

public class SfxMgr : Singleton<SfxMgr>
{
    /// <summary>
    /// One pool per effect id, added on the first successful load and never removed.
    /// </summary>
    private Dictionary<int, SfxMonoCache> m_CacheMap = new Dictionary<int, SfxMonoCache>();
    private Transform m_PoolRoot;

    /// <summary>
    /// Created on first use; Unity's null check also holds after the object is destroyed, so a new
    /// root would then be made.
    /// </summary>
    private Transform poolRoot
    {
        get
        {
            if (m_PoolRoot == null)
            {
                m_PoolRoot = new GameObject("SfxPoolRoot").transform;
            }

            return m_PoolRoot;
        }
    }
    
    /// <summary>
    /// Places the effect at a world position and rotation. Effects with a life start through Play;
    /// others are only activated. onCreated is skipped when the id is not in the table or the load
    /// fails.
    /// </summary>
    public void CreateSfx(int sfxId , Vector3 pos, Quaternion rot, System.Action<SfxMono> onCreated = null)
    {
        if (m_CacheMap.ContainsKey(sfxId))
        {
            SfxMono sfxMono = m_CacheMap[sfxId].popItem();
            sfxMono.gameObject.SetActive(true);
            sfxMono.transform.position = pos;
            sfxMono.transform.rotation = rot;
            sfxMono.sfxId = sfxId;
            if (sfxMono.haveLife)
            {
                sfxMono.Play();
            }
            onCreated?.Invoke(sfxMono);
        }
        else
        {
            if (!RefData.SFXTable.ContainsKey(sfxId))
            {
                Debug.LogErrorFormat("特效表中不存在id[{0}]", sfxId);
            }
            else
            {
                RefData.SFX sfxRef = RefData.SFXTable.SFXsByKey(sfxId);
                GameObject objSrc = ResourcesMgr.Load<GameObject>(sfxRef.Route);

                // On a failed load no pool is added, so the next request for this id loads again.
                if (objSrc != null)
                {
                    // The component is ensured on the loaded prefab object itself, which is then
                    // passed to the pool's init.
                    SfxMono sfxMono = objSrc.GetOrAddComponent<SfxMono>();
                    SfxMonoCache sfxMonoCache = new SfxMonoCache(poolRoot);
                    m_CacheMap.Add(sfxId, sfxMonoCache);
                    sfxMonoCache.init(sfxMono);

                    SfxMono sfxMono1 = sfxMonoCache.popItem();
                    sfxMono1.gameObject.SetActive(true);
                    sfxMono1.sfxId = sfxId;
                    sfxMono1.transform.position = pos;
                    sfxMono1.transform.rotation = rot;
                    if (sfxMono1.haveLife)
                    {
                        sfxMono1.Play();
                    }
                    onCreated?.Invoke(sfxMono1);
                }
                else
                {
                    Debug.LogErrorFormat("加载特效失败,请检查特效id[{0}]的路径[{1}]是否存在资源,或者路径是否配置正确", sfxId,
                        sfxRef.Route);
                }
            }
        }
    }

    /// <summary>
    /// Attaches the effect to parent at zero local offset and identity rotation, so it moves with
    /// the parent.
    /// </summary>
    public void CreateSfx(int sfxId, Transform parent, System.Action<SfxMono> onCreated=null)
    {
        if (m_CacheMap.ContainsKey(sfxId))
        {
            SfxMono sfxMono = m_CacheMap[sfxId].popItem();
            sfxMono.sfxId = sfxId;
            sfxMono.gameObject.SetActive(true);
            sfxMono.transform.SetParent(parent);
            sfxMono.transform.localPosition = Vector3.zero;
            sfxMono.transform.localRotation = Quaternion.identity;
            if (sfxMono.haveLife)
            {
                sfxMono.Play();
            }
            onCreated?.Invoke(sfxMono);
        }
        else
        {
            if (!RefData.SFXTable.ContainsKey(sfxId))
            {
                Debug.LogErrorFormat("特效表中不存在id[{0}]", sfxId);
            }
            else
            {
                RefData.SFX sfxRef = RefData.SFXTable.SFXsByKey(sfxId);
                GameObject objSrc = ResourcesMgr.Load<GameObject>(sfxRef.Route);
            
                if (objSrc != null)
                {
                    SfxMono sfxMono = objSrc.GetOrAddComponent<SfxMono>();
                    SfxMonoCache sfxMonoCache = new SfxMonoCache(poolRoot);
                    m_CacheMap.Add(sfxId, sfxMonoCache);
                    sfxMonoCache.init(sfxMono);
                    
                    SfxMono sfxMono1 = sfxMonoCache.popItem();
                    sfxMono1.sfxId = sfxId;
                    sfxMono1.gameObject.SetActive(true);
                    sfxMono1.transform.SetParent(parent);
                    sfxMono1.transform.localPosition = Vector3.zero;
                    sfxMono1.transform.localRotation = Quaternion.identity;
                    if (sfxMono1.haveLife)
                    {
                        sfxMono1.Play();
                    }
                    onCreated?.Invoke(sfxMono1);
                }
                else
                {
                    Debug.LogErrorFormat("加载特效失败,请检查特效id[{0}]的路径[{1}]是否存在资源,或者路径是否配置正确", sfxId, sfxRef.Route);
                }
            }
        }
    }

    public void Recycle(SfxMono sfx)
    {
        // Uses the sfxId stamped at creation; an effect whose id has no pool is only logged.
        int sfxId = sfx.sfxId;
        if (m_CacheMap.ContainsKey(sfxId))
        {
            m_CacheMap[sfxId].pushBackCacheItem(sfx);
        }
        else
        {
            Debug.LogErrorFormat("特效回收池字典中不存在id[{0}]的回收池", sfxId);
        }
    }

    public void RecycleAll()
    {
        foreach (var kv in m_CacheMap)
        {
            kv.Value.pushBackAll();
        }
    }

    public void Update()
    {
        foreach (var kv in m_CacheMap)
        {
            var usedList = kv.Value.usedItemList;
            // Walks from the end, so if recycling removes the current item, the indices still to
            // visit stay valid. Effects without a life are never ticked and stay in use until
            // Recycle or RecycleAll.
            for (int i = usedList.Count - 1; i > -1; --i)
            {
                var sfxMono = usedList[i];
                if (sfxMono.haveLife)
                {
                    sfxMono.UpdateLife();
                    if (sfxMono.canRecycle)
                    {
                        sfxMono.RecycleSelf();
                    }
                }
            }
        }
    }
}
