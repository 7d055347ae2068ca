/*
 * Passes Unity's trigger enter, stay and exit callbacks to listeners: first the delegate assigned
 * in code, then the UnityEvent set up in the inspector, each only if it is set. It also exposes an
 * instance id that is serialized and a BoxCollider lookup that is cached.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ColliderTriggerListener : MonoBehaviour
{
	[Serializable]
	public class ColliderTriggerEvent : UnityEvent<Collider>
	{
	}

	public System.Action<Collider> onTriggerEnter;

	public System.Action<Collider> onTriggerStay;

	public System.Action<Collider> onTriggerExit;

	public ColliderTriggerEvent onTriggerEnterEvent;

	public ColliderTriggerEvent onTriggerStayEvent;

	public ColliderTriggerEvent onTriggerExitEvent;

	[SerializeField]
	private int m_InstanceId;

	private BoxCollider m_BoxCollider;

	public int instanceId => m_InstanceId;

	public BoxCollider boxCollider
	{
		get
		{
			// Looked up once and cached; Unity's null check repeats the lookup after the component
			// is destroyed.
			if (m_BoxCollider == null)
			{
				m_BoxCollider = GetComponent<BoxCollider>();
			}
			return m_BoxCollider;
		}
	}

	/// <summary>
	/// An override that skips the base call stops both kinds of listener from receiving enter
	/// notifications.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider other)
	{
		if (onTriggerEnter != null)
		{
			onTriggerEnter(other);
		}
		if (onTriggerEnterEvent != null)
		{
			onTriggerEnterEvent.Invoke(other);
		}
	}

	protected virtual void OnTriggerStay(Collider other)
	{
		if (onTriggerStay != null)
		{
			onTriggerStay(other);
		}
		if (onTriggerStayEvent != null)
		{
			onTriggerStayEvent.Invoke(other);
		}
	}

	protected virtual void OnTriggerExit(Collider other)
	{
		if (onTriggerExit != null)
		{
			onTriggerExit(other);
		}
		if (onTriggerExitEvent != null)
		{
			onTriggerExitEvent.Invoke(other);
		}
	}
}
