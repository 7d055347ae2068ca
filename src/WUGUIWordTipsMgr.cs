/*
 * Word tip manager that loads WGUIWordTips under a World-layer root; Create pulls a tip, binds the
 * target and shows the text.
 */
using UnityEngine;


public class WUGUIWordTipsMgr: WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>
{
    public override string assetPath => "BuildRes/UI/WGUIWordTips";

    public override Transform root
    {
        get
        {
            var go = new GameObject("WUGUIWordTipsMgr").transform;
            UIMgr.SetCanvas(go, UILayer.World);
            return go;
        }
    }


    public WUGUIWordTips Create(Transform target,string tips)
    {
        var udl = base.Create(target);
        udl.Show( tips);
        return udl;
    }
}
