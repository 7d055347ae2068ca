/*
 * One order row: Refresh sets the icon from the item ID and sets the count text, and RecycleSelf
 * returns the row to WUGUIFoodOrderItemMgr's pool.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 订单列表项
/// </summary>
public class WUGUIFoodOrderItem : MonoBehaviour
{
    public Image icon;
    public TMPro.TextMeshProUGUI text;

    public void Refresh(int id,int currentNum)
    {
        SpriteMgr.GetSprite(id, icon);
        UGUICommon.setLabelTextPro(text, currentNum);
    }

    public void RecycleSelf()
    {
        Singleton<WUGUIFoodOrderItemMgr>.instance.Recycle(this);
    }
}
