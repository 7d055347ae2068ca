/*
 * Pools guide pointer Transforms through CacheController, passing 0 and 5 to the base constructor.
 * New copies are made under root when root exists, otherwise at the top of the scene, and returned
 * items are reset by deactivating them.
 */
using UnityEngine;

public class GuideCache : CacheController<Transform, Transform>
{
    public GuideCache(Transform root) : base(0, 5) {
        this.root = root;
    }

    private Transform root;

    protected override string _warningTxt {
        get {
            return "";
        }
    }

    protected override Transform _createItem(Transform _template) {
        // Unity's object truth test is used, so a destroyed root also falls back to a parentless
        // copy.
        if (root) {
            return GameObject.Instantiate(_template, root);
        }
        return GameObject.Instantiate(_template);
    }

    protected override void _discardItem(Transform _item) {
    }

    protected override void _onInit(Transform _template) {
    }

    protected override void _resetItem(Transform _item) {
        _item.gameObject.SetActive(false);
    }
}
