/*
 * Places guide pointer objects taken from a GuideCache and tracks them under integer ids, so
 * callers can return each one later. Init must run before PointAt because it builds the pool under
 * a new "Pointers" root object.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuidePointerMgr : Singleton<GuidePointerMgr>
{
    private Dictionary<int, Transform> usedMap = new Dictionary<int, Transform>();
    private GuideCache cache;
    private int pointId;

    public void Init()
    {
        var sampleItem = ResourcesMgr.Load<Transform>("BuildRes/Guide/Pointer");
        cache = new GuideCache(new GameObject("Pointers").transform);
        cache.init(sampleItem);
    }

    public int PointAt(Transform target)
    {
        // Ids start at 1 and only grow, even after RecycleAll, so an old id can never return
        // another caller's pointer.
        pointId++;
        var item = cache.popItem();
        // The pointer is placed one unit above the target's position and is not parented to it, so
        // it stays put if the target moves.
        item.position = target.transform.position + Vector3.up;
        item.gameObject.SetActive(true);
        usedMap.Add(pointId, item);
        return pointId;
    }

    public void Recycle(int pointId)
    {
        // An unknown or already returned id only logs an error.
        if (!usedMap.ContainsKey(pointId))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", pointId);
            return;
        }

        var pointer = usedMap[pointId];
        usedMap.Remove(pointId);
        cache.pushBackCacheItem(pointer);
    }

    public void RecycleAll()
    {
        // The map is cleared and the pool takes back its items, so any ids still held become
        // unknown to Recycle.
        usedMap.Clear();
        cache.pushBackAll();
    }
}
