/*
 * Returns g's component of type T, adding a new one only when none is found.
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static T GetOrAddComponent<T>(this GameObject g) where T : Component
	{
		T component = g.GetComponent<T>();
		if (!component)
		{
			component = g.AddComponent<T>();
		}
		return component;
	}
}
