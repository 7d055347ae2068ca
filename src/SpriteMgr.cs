/*
 * Lazily created global sprite loader that sets a SpriteRenderer's or an Image's sprite from an
 * item id. It caches each loaded icon by id, and the two overloads share one cache. An id is
 * checked against the item table and its icon path is loaded only on the first request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteMgr
{
    /// <summary>
    /// Created on first access through instance and kept for the rest of the run.
    /// </summary>
    private static SpriteMgr _g_instance;
    private static SpriteMgr instance
    {
        get
        {
            if(_g_instance == null)
            {
                _g_instance = new SpriteMgr();
            }
            return _g_instance;
        }
    }

    /// <summary>
    /// Keyed by item id; nothing is ever removed, so every loaded icon stays referenced.
    /// </summary>
    private Dictionary<int, Sprite> m_SpriteCache = new Dictionary<int, Sprite>();

    private void LoadResSpriteInternal(int resId, SpriteRenderer sr)
    {
        // A null target is rejected before any lookup, so nothing is cached for that call.
        if (sr == null)
        {
            Debug.LogErrorFormat("参数SpriteRenderer不允许传入null");
            return;
        }

        if (m_SpriteCache.ContainsKey(resId))
        {
            // A cache hit skips both the table lookup and the load.
            sr.sprite = m_SpriteCache[resId];
        }
        else
        {
            // An unknown id only logs an error and leaves the target's sprite unchanged.
            if (!RefData.ItemTable.ContainsKey(resId))
            {
                Debug.LogErrorFormat("没有id[{0}]的资源", resId);
                return;
            }
            var itemData = RefData.ItemTable.ItemsByKey(resId);
            var spriteNew = ResourcesMgr.Load<Sprite>(itemData.Icon);
            // A failed load is not cached, so later calls with the same id try again.
            if (spriteNew == null)
            {
                Debug.LogErrorFormat("加载Sprite失败,路径[{0}]不存在资源", itemData.Icon);
                return;
            }
            // Only reached when the id is missing from the cache, so Add never meets a duplicate
            // key.
            m_SpriteCache.Add(resId, spriteNew);
            sr.sprite = spriteNew;
        }
    }

    /// <summary>
    /// Same flow as the SpriteRenderer overload; because the cache is shared, an icon loaded for
    /// either kind is reused by the other.
    /// </summary>
    private void LoadResSpriteInternal(int resId, Image img)
    {
        if (img == null)
        {
            Debug.LogErrorFormat("参数Image不允许传入null");
            return;
        }

        if (m_SpriteCache.ContainsKey(resId))
        {
            img.sprite = m_SpriteCache[resId];
        }
        else
        {
            if (!RefData.ItemTable.ContainsKey(resId))
            {
                Debug.LogErrorFormat("没有id[{0}]的资源", resId);
                return;
            }
            var itemData = RefData.ItemTable.ItemsByKey(resId);
            var spriteNew = ResourcesMgr.Load<Sprite>(itemData.Icon);
            if (spriteNew == null)
            {
                Debug.LogErrorFormat("加载Sprite失败,路径[{0}]不存在资源", itemData.Icon);
                return;
            }
            m_SpriteCache.Add(resId, spriteNew);
            img.sprite = spriteNew;
        }
    }

    public static void GetSprite(int resId, SpriteRenderer sr)
    {
        instance.LoadResSpriteInternal(resId, sr);
    }

    public static void GetSprite(int resId, Image img)
    {
        instance.LoadResSpriteInternal(resId, img);
    }
}
