/*
 * World-following ad button widget; it only exposes its button and has empty lifecycle hooks.
 */
using UnityEngine;

public class WGUIMonoAdTips : WorldUGUIBase
{
    public GameObject btn;

    protected override void OnHide()
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
    }
}
