/*
 * Top-layer window loaded from the Win_Cangratulation asset; it adds nothing to showing, hiding or
 * setup, so it only displays its prefab.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIWndCangratulation : UIBase<GUIMonoCangratulation, GUIWndCangratulation>
{
    public override UILayer uiLayer => UILayer.Top;

    protected override string uiAssetPath => "BuildRes/UI/2DUI/Win_Cangratulation";

    protected override void OnHide()
    {
    }

    protected override void OnInitWnd()
    {
    }

    protected override void OnShow()
    {
    }


}
