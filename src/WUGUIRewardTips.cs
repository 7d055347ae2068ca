/*
 * Reward popup that shows an item icon and amount and auto-recycles through WUGUIRewardTipsMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class WUGUIRewardTips : WorldUGUIBase
{
    public Text text;
    public Image img;
    protected override void OnHide()
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
    }

    public override void Recycle()
    {
        WUGUIRewardTipsMgr.instance.Recycle(this);
    }

    public void Show(int itemId,int num)
    {
        UGUICommon.setLabelText(text, num);
        SpriteMgr.GetSprite(itemId, img);
        // With the default recycleDelay of 1, the popup is recycled about 1 s after showing.
        autoRecycle = true;
        base.Show(); 
    }
}
