/*
 * Pools the effect objects for a single resource id. Each new item wraps a copy of that id's
 * template under the shared root. A reset item is deactivated, and a discarded item destroys its
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// 同一ID的消耗资源缓存
/// </summary>
public class ResEffectMonoCache : CacheController<ResEffectItem, GameObject>
{
    private Transform m_Root;

    public ResEffectMonoCache(Transform root):base(0,25)
    {
        m_Root = root;
    }

    protected override string _warningTxt => string.Empty;

    protected override ResEffectItem _createItem(GameObject _template)
    {
        //order参考模板
        return new ResEffectItem(GameObject.Instantiate(_template, m_Root));
    }

    protected override void _discardItem(ResEffectItem _item)
    {
        GameObject.Destroy(_item.gameObject);
    }

    protected override void _onInit(GameObject _template)
    {

    }

    protected override void _resetItem(ResEffectItem _item)
    {
        // Deactivation also makes the item's Update calls harmless, because the manager only steps
        // used items.
        _item.gameObject.SetActive(false);
    }
}
