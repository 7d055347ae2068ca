/*
 * Text bubble bound to a target; Show writes the text when a label is set, then shows the bubble.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 气泡Tips条目,一般和某个物体绑定
/// </summary>
public class WUGUIWordTips : WorldUGUIBase
{
    public ExtendLabel text;

    protected override void OnHide()
    {
       
    }

    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
    }

    public void Show(string tips)
    {
        // A missing label still lets the bubble show, without text.
        if(text != null)
        {
            text.content = tips;
        }
        base.Show();
    }

    public override void Recycle()
    {
        WUGUIBubbleMgr.instance.Recycle(this);
    }
}
