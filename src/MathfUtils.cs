/*
 * Measures straight-line distance on the x–z plane, ignoring height. Treats floats, or each
 * component of two Vector3s, as equal when they differ by less than 0.001.
 */
using UnityEngine;

public static class MathfUtils
{
	public static float Distance(float x1, float z1, float x2, float z2)
	{
		return Mathf.Sqrt(Mathf.Pow(x2 - x1, 2f) + Mathf.Pow(z2 - z1, 2f));
	}

	public static bool Vector3Equal(Vector3 v1, Vector3 v2)
	{
		return FloatEqual(v1.x, v2.x) && FloatEqual(v1.y, v2.y) && FloatEqual(v1.z, v2.z);
	}

	public static bool FloatEqual(float f1, float f2)
	{
		return Mathf.Abs(f1 - f2) < 0.001f;
	}
}
