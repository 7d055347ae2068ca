/*
 * Keeps at most one bubble per target, keyed by its instance ID. A repeat Create only replaces the
 * text and restarts the 3-second auto-recycle countdown. Recycling removes the key, so the next
 * Create builds a fresh bubble.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 气泡Tips条目管理器
/// </summary>
public class WUGUIBubbleMgr : WorldUGUIMgrBase<WUGUIWordTips,WUGUIBubbleMgr>
{
    public override string assetPath => "BuildRes/UI/WGUIBubbleItem";

    public override Transform root
    {
        get
        {
            // Each read creates a new root; the base Init reads it once when building the cache.
            var go = new GameObject("WUGUIBubbleMgr").transform;
            UIMgr.SetCanvas(go, UILayer.World);
            return go;
        }
    }

    private Dictionary<int, WUGUIWordTips> m_UsedTipsMap = new Dictionary<int, WUGUIWordTips>();
 
    public void Create(Transform target,string tips)
    {
        int id = target.GetInstanceID();
        WUGUIWordTips tipsUI=null;
        if(m_UsedTipsMap.ContainsKey(id))
        {
            tipsUI = m_UsedTipsMap[id]; 
        }
        else
        {
            tipsUI = base.Create(target);
            tipsUI.autoRecycle = true;
            m_UsedTipsMap.Add(id, tipsUI);
        }

        // Show resets the timer, so calls less than 3 s apart keep the bubble alive.
        tipsUI.recycleDelay = 3;
        tipsUI.Show(tips);
    }

    public override void OnRecycle(WUGUIWordTips t)
    {
        m_UsedTipsMap.Remove(t.target.GetInstanceID());
    }

    public override void OnRecycleAll()
    {
        m_UsedTipsMap.Clear();
    }

}
