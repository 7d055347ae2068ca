/*
 * Pools coin objects: each new CoinItem wraps a copy of the template created under the root passed
 * in, and resetting an item for reuse only deactivates its GameObject.
 */
using UnityEngine;

public class CoinCache : CacheController<CoinItem, GameObject>
{
    private Transform m_Root;

    public CoinCache(Transform root) : base(20, 200)
    {
        m_Root = root;
    }

    protected override string _warningTxt => "";

    protected override CoinItem _createItem(GameObject _template)
    {
        // Parenting every copy under the shared root keeps all pooled coins grouped under one
        // scene object.
        return new CoinItem(GameObject.Instantiate(_template, m_Root));
    }

    protected override void _discardItem(CoinItem _item)
    {
    }

    protected override void _onInit(GameObject _template)
    {

    }

    protected override void _resetItem(CoinItem _item)
    {
        _item.gameObject.SetActive(false);
    }
}
