/*
 * Pool for order rows: new rows are cloned under the given root, returned rows are only
 * deactivated, and discarding does nothing.
 */
using UnityEngine;
public class WUGUIFoodOrderItemCache : CacheController<WUGUIFoodOrderItem, WUGUIFoodOrderItem>
{
    //UI的挂载父节点,
    private Transform m_Root;

    protected override string _warningTxt =>"";

    public WUGUIFoodOrderItemCache(Transform root) : base(0, 50)
    {
        m_Root = root;
    }

    protected override WUGUIFoodOrderItem _createItem(WUGUIFoodOrderItem _template)
    {
        return Object.Instantiate(_template, m_Root);
    }

    protected override void _discardItem(WUGUIFoodOrderItem _item)
    {
    }

    protected override void _onInit(WUGUIFoodOrderItem _template)
    {
    }

    protected override void _resetItem(WUGUIFoodOrderItem _item)
    {
        // Deactivation only; a row keeps its current parent while pooled.
        _item.gameObject.SetActive(false);
    }
}
