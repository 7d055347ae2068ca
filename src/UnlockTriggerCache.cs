/*
 * Pools UnlockTrigger instances cloned from a template under m_Root, deactivating each item on
 * reset; discard and init do nothing.
 */
using UnityEngine;

public class UnlockTriggerCache : CacheController<UnlockTrigger, UnlockTrigger>
{
	Transform m_Root;
	public UnlockTriggerCache(Transform root) : base(0, 20)
	{
		m_Root = root;
	}

	protected override string _warningTxt {
		get { return "UnlockTrigger"; }
	}

	protected override UnlockTrigger _createItem(UnlockTrigger _template)
	{
		return Object.Instantiate(_template, m_Root);
	}

	protected override void _discardItem(UnlockTrigger _item)
	{
	}

	protected override void _onInit(UnlockTrigger _template)
	{
	}

	protected override void _resetItem(UnlockTrigger _item)
	{
		_item.gameObject.SetActive(false);
	}
}
