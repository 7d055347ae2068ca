/*
 * Resizes a RectTransform so it exactly encloses the world-space corners of its direct children
 * without moving them on screen. It detaches the children, measures their bounding box in the
 * parent's local space, sets offsets relative to the anchors, and then reattaches the children.
 */
using UnityEngine;

public static class RectTransformExtension
{
	public static void GrowRectTransformLayout(this RectTransform rectTransform)
	{
		if (rectTransform.childCount == 0)
		{
			return;
		}
		Transform root = rectTransform.root;
		root.GetComponent<Canvas>();
		RectTransform[] array = new RectTransform[rectTransform.childCount];
		int num = 0;
		// Children are moved out first so that changing this rect's offsets cannot move or stretch
		// them. SetParent keeps their world positions, and they are reattached in their original
		// order.
		while (rectTransform.childCount > 0)
		{
			RectTransform component = rectTransform.GetChild(0).GetComponent<RectTransform>();
			component.SetParent(root);
			array[num++] = component;
		}
		Vector3[] array2 = new Vector3[4];
		if (array.Length != 0)
		{
			Vector3 vector = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 vector2 = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < array.Length; i++)
			{
				array[i].GetWorldCorners(array2);
				for (int j = 0; j < 4; j++)
				{
					Vector3 point = array2[j];
					vector = Vector3.Min(point, vector);
					vector2 = Vector3.Max(point, vector2);
				}
			}
			Vector2 vector3 = rectTransform.ParentSize();
			RectTransform rectTransform2 = (RectTransform)rectTransform.parent;
			vector = rectTransform2.worldToLocalMatrix.MultiplyPoint3x4(vector);
			vector2 = rectTransform2.worldToLocalMatrix.MultiplyPoint3x4(vector2);
			// Anchor corners in the parent's local space, measured from its pivot. With parent
			// size (200,100), pivot (0.5,0.5) and anchorMin (0,0), this gives (-100,-50); a
			// children box starting at (-80,-40) then yields offsetMin (20,10). The z value is
			// dropped.
			Vector2 vector4 = rectTransform.anchorMin * vector3 - vector3 * rectTransform2.pivot;
			Vector2 vector5 = rectTransform.anchorMax * vector3 - vector3 * rectTransform2.pivot;
			Vector2 vector6 = (Vector2)vector - vector4;
			Vector2 vector7 = (Vector2)vector2 - vector5;
			rectTransform.offsetMax = vector7;
			rectTransform.offsetMin = vector6;
			for (int k = 0; k < array.Length; k++)
			{
				array[k].SetParent(rectTransform);
			}
		}
	}

	public static Vector2 ParentSize(this RectTransform rectTransform)
	{
		if ((bool)rectTransform.parent)
		{
			return ((RectTransform)rectTransform.parent).rect.size;
		}
		return Vector2.zero;
	}
}
