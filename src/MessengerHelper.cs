/*
 * Marks its GameObject to persist across scene loads when it wakes.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void OnLevelWasLoaded()
	{
	}
}
