/*
 * Manager for food order UIs; it loads the WGUIFoodOrder prefab and places the UIs under a new
 * World-layer root.
 */
using UnityEngine;

/// <summary>
/// 订单UI管理器
/// </summary>
public class WUGUIFoodOrderMgr : WorldUGUIMgrBase<WUGUIFoodOrder, WUGUIFoodOrderMgr>
{
    public override string assetPath => "BuildRes/UI/WGUIFoodOrder";

    public override Transform root
    {
        get
        {
            var go = new GameObject("WUGUIFoodOrderMgr").transform;
            UIMgr.SetCanvas(go, UILayer.World);
            return go;
        }
    }
}
