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
		RectTransform[] children = new RectTransform[rectTransform.childCount];
		int movedCount = 0;
		// Children are moved out first so that changing this rect's offsets cannot move or stretch
		// them. SetParent keeps their world positions, and they are reattached in their original
		// order.
		while (rectTransform.childCount > 0)
		{
			RectTransform child = rectTransform.GetChild(0).GetComponent<RectTransform>();
			child.SetParent(root);
			children[movedCount++] = child;
		}
		Vector3[] corners = new Vector3[4];
		if (children.Length != 0)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < children.Length; i++)
			{
				children[i].GetWorldCorners(corners);
				for (int j = 0; j < 4; j++)
				{
					Vector3 point = corners[j];
					min = Vector3.Min(point, min);
					max = Vector3.Max(point, max);
				}
			}
			Vector2 parentSize = rectTransform.ParentSize();
			RectTransform parent = (RectTransform)rectTransform.parent;
			min = parent.worldToLocalMatrix.MultiplyPoint3x4(min);
			max = parent.worldToLocalMatrix.MultiplyPoint3x4(max);
			// Anchor corners in the parent's local space, measured from its pivot. With parent
			// size (200,100), pivot (0.5,0.5) and anchorMin (0,0), this gives (-100,-50); a
			// children box starting at (-80,-40) then yields offsetMin (20,10). The z value is
			// dropped.
			Vector2 anchorMinPosition = rectTransform.anchorMin * parentSize - parentSize * parent.pivot;
			Vector2 anchorMaxPosition = rectTransform.anchorMax * parentSize - parentSize * parent.pivot;
			rectTransform.offsetMax = (Vector2)max - anchorMaxPosition;
			rectTransform.offsetMin = (Vector2)min - anchorMinPosition;
			for (int k = 0; k < children.Length; k++)
			{
				children[k].SetParent(rectTransform);
			}
		}
	}

	public static Vector2 ParentSize(this RectTransform rectTransform)
	{
		if (rectTransform.parent)
		{
			return ((RectTransform)rectTransform.parent).rect.size;
		}
		return Vector2.zero;
	}
}
