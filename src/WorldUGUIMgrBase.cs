/*
 * Generic pooled manager for world-following UI, with one lazily created instance per manager
 * type. Create loads the prefab on first use, pops an item, binds its target and activates it.
 * Recycle and RecycleAll run item and manager hooks around returning items to the pool. While
 * Active(true) is in effect, a LateUpdate message drives the tracking of every in-use item;
 * Active(false) recycles all items and stops it.
 */
using UnityEngine;

public abstract class WorldUGUIMgrBase<T,TMGR> where T :WorldUGUIBase where TMGR:WorldUGUIMgrBase<T,TMGR>,new()
{
    public class UICache : CacheController<T, T>
    {
        //UI的挂载父节点,
        private Transform m_Root;

        /// <summary>
        /// Uses the item type's name as the pool's warning text.
        /// </summary>
        protected override string _warningTxt => typeof(T).Name;

        public UICache(Transform root) : base(0, 50)
        {
            m_Root = root;
        }

        protected override T _createItem(T _template)
        {
            return Object.Instantiate(_template, m_Root);
        }

        protected override void _discardItem(T _item)
        {
        }

        protected override void _onInit(T _template)
        {
        }

        protected override void _resetItem(T _item)
        {
            _item.gameObject.SetActive(false);
        }
    }

    private T m_TPrefrab;
    protected UICache m_Cache;

    public abstract string assetPath { get; }
    public abstract Transform root { get; }

    private static TMGR m_Instance;
    public static TMGR instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = new TMGR();
                // Init runs once here and reads root once to build the cache.
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    public virtual void Init()
    {
        m_Cache = new UICache(root);
    }

    public virtual T Create(Transform target)
    {
        // The prefab loads and the cache is set up on the first Create, not in Init.
        if (m_TPrefrab == null)
        {
            m_TPrefrab = ResourcesMgr.Load<T>(assetPath);
            m_Cache.init(m_TPrefrab);
        }

        var udl = m_Cache.popItem();
        udl.SetupTarget(target);
        udl.gameObject.SetActive(true);

        return udl;
    }

    public virtual void Recycle(T t)
    {
        // Order: item cleanup, then pool return, then the manager's bookkeeping hook.
        t.OnRecycle();
        m_Cache.pushBackCacheItem(t);
        OnRecycle(t);
    }

    public void RecycleAll()
    {
        for (int i = 0; i < m_Cache.usedItemList.Count; i++)
        {
            m_Cache.usedItemList[i].OnRecycle();
        }
        m_Cache.pushBackAll();
        OnRecycleAll();
    }

    public virtual void Active(bool active)
    {
        if (active)
        {
            MsgSend.RegisterMsg(MsgType.LateUpdate, LateUpdate);
        }
        else
        {
            // Items are returned before the message is removed, so none is left showing after
            // deactivation.
            RecycleAll();
            MsgSend.UnregisterMsg(MsgType.LateUpdate, LateUpdate);
        }
    }

    private void LateUpdate()
    {
        for(int i = 0;i< m_Cache.usedItemList.Count;i++)
        {
            m_Cache.usedItemList[i].OnLateUpdate();
        }
    }

    public virtual void OnRecycle(T t)
    {
    }

    public virtual void OnRecycleAll()
    {
    }
}
