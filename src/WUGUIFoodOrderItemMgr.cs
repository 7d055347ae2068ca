/*
 * Singleton owning the order-row pool on a World-layer root. Initialize must run before Create or
 * Recycle, since it builds the cache and loads the prefab.
 */
using UnityEngine;

public class WUGUIFoodOrderItemMgr : Singleton<WUGUIFoodOrderItemMgr>
{
    private WUGUIFoodOrderItemCache cache;
    private Transform root;


    public void Initialize()
    {
        root = new GameObject("WUGUIFoodOrderItemMgr").transform;
        UIMgr.SetCanvas(root, UILayer.World);
        cache = new WUGUIFoodOrderItemCache(root);
        var prefab = ResourcesMgr.Load<WUGUIFoodOrderItem>("BuildRes/UI/WGUIFoodOrderItem");
        cache.init(prefab);
    }

    public WUGUIFoodOrderItem Create()
    {
        var item = cache.popItem();
        // Pooled rows come back inactive, so each one is activated on the way out.
        item.gameObject.SetActive(true);
        return item;
    }

    public void Recycle(WUGUIFoodOrderItem item)
    {
        cache.pushBackCacheItem(item);
    }

    public void RecycleAll()
    {
        cache.pushBackAll();
    }
}
