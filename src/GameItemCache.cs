/*
 * Pools GameItem objects: each new item wraps a copy of the template under the root. A reset item
 * is hidden and moved back under the root, and a discarded item destroys its GameObject.
 */
using UnityEngine;

public class GameItemCache : CacheController<GameItem, GameObject>
{
    private Transform m_Root;

    public GameItemCache(Transform root):base(0,999)
    {
        m_Root = root;
    }

    protected override string _warningTxt => "GameItem";

    protected override GameItem _createItem(GameObject _template)
    {
        //order参考模板
        return new GameItem(GameObject.Instantiate(_template, m_Root));
    }

    protected override void _discardItem(GameItem _item)
    {
        _item.Destroy();
    }

    protected override void _onInit(GameObject _template)
    {

    }

    protected override void _resetItem(GameItem _item)
    {
        _item.Hide();
        // Reparenting detaches the item from any pile or carrier it was attached to.
        _item.transform.SetParent(m_Root);
    }
}
