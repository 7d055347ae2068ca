/*
 * Pools actors cloned from one template: new clones are instantiated under the root given at
 * construction, and on reset each actor runs its recycle hook and is then deactivated.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;


/// <summary>
/// 角色缓存。
/// </summary>
public sealed class ActorCache : CacheController<ActorBase, ActorBase>
{

    private Transform m_Root;

    public ActorCache(Transform root) : base(0, 50)
    {
        m_Root = root;
    }

    protected override string _warningTxt { get => ""; }

    protected override ActorBase _createItem(ActorBase _template)
    {
        return UnityEngine.Object.Instantiate(_template, m_Root);
    }

    protected override void _discardItem(ActorBase _item)
    {

    }

    protected override void _onInit(ActorBase _template)
    {

    }

    /// <summary>
    /// 物件重置前的处理。
    /// </summary>
    protected override void _resetItem(ActorBase _item)
    {
        // The recycle hook runs while the object is still active, and deactivation comes after it.
        _item.OnRecycle();
        _item.gameObject.SetActive(false);
    }

}
