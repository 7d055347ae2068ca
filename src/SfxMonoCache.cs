/*
 * Pool for effect instances: new ones are cloned under the root, returned ones are moved back
 * under it and deactivated, and discarded ones are destroyed.
 */
using UnityEngine;
using System;

public class SfxMonoCache : CacheController<SfxMono, SfxMono>
{

    private Transform m_Root;


    public SfxMonoCache(Transform root) : base(0, 25)
    {
        m_Root = root;
    }

	#region overriders

	protected override string _warningTxt
	{
		get
		{
			return string.Empty;
		}
	}

	protected override SfxMono _createItem(SfxMono _template)
	{
		return UnityEngine.Object.Instantiate(_template, m_Root);
	}

	protected override void _discardItem(SfxMono _item)
	{
		UnityEngine.Object.Destroy(_item.gameObject);
	}

	protected override void _onInit(SfxMono _template)
	{
		
	}

	protected override void _resetItem(SfxMono _item)
	{
		// Re-parenting undoes any attachment made while the effect was in use.
		_item.transform.SetParent(m_Root);
		_item.gameObject.SetActive(false);
	}
	#endregion

}
