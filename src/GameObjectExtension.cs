/*
 * Returns g's component of type T, adding a new one only when none is found.
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static T GetOrAddComponent<T>(this GameObject g) where T : Component
	{
		T val = g.GetComponent<T>();
		if (!val)
		{
			val = g.AddComponent<T>();
		}
		return val;
	}
}
