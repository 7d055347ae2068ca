/*
 * Reward popup manager: it loads the prefab under a World-layer root, and Create pulls a popup,
 * sets its target and shows it.
 */
using UnityEngine;

/// <summary>
/// 奖励Tips条目管理器
/// </summary>
public class WUGUIRewardTipsMgr : WorldUGUIMgrBase<WUGUIRewardTips,WUGUIRewardTipsMgr>
{
    public override string assetPath => "BuildRes/UI/WGUIRewardTips";

    public override Transform root
    {
        get
        {
            var go = new GameObject("WGUIRewardTipsMgr").transform;
            UIMgr.SetCanvas(go, UILayer.World);
            return go;
        }
    }


    /// <summary>
    /// The returned popup is already showing and auto-recycling.
    /// </summary>
    public WUGUIRewardTips Create(Transform target,int itemId,int num)
    {
        var udl = base.Create(target);
        udl.Show(itemId, num);
        return udl;
    }
}
