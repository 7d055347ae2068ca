/*
 * Places the children of this object in a single column or row by setting their anchoredPosition.
 * Placement starts at the top-left padding and advances by each child's size plus m_Spaciing. It
 * runs only when ReLayout is called, from code or the Inspector context menu, and never resizes
 * this object or its children.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 简单布局组件
/// 两种类型：水平 垂直
/// </summary>
public class SimpleGroupLayout : UIBehaviour
{
    /// <summary>
    /// 布局方向
    /// </summary>
    public enum LayoutDirection
    {
        Vertical = 0,
        Horizontal
    }

    public RectOffset m_Padding;

    public float m_Spaciing;

    public LayoutDirection layoutDirection;

    public bool ignoreDeActive = true;

    [ContextMenu("ReLayout")]
    public void ReLayout()
    {
        float sizeValue = 0;
        float rangeValue = 0;
        int index = 0;
        // index and the running size total advance only for placed children, so skipped inactive
        // ones leave no gap. Example, vertical with top padding 10, spacing 5 and heights 30, 40
        // and 50: y comes out -10, -45, -90.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (ignoreDeActive && !child.gameObject.activeSelf) continue;
            // The cast throws if a child is not a RectTransform.
            RectTransform rectTransform = (RectTransform)child;
            Vector2 anchoredPosition = rectTransform.anchoredPosition;
            if (layoutDirection == LayoutDirection.Vertical)
            {
                anchoredPosition.x = m_Padding.left;
                anchoredPosition.y = -m_Padding.top - m_Spaciing * index - rangeValue;
                index++;
                rangeValue += rectTransform.rect.height;
            }
            else
            {
                anchoredPosition.x = m_Padding.left + m_Spaciing * index + sizeValue;
                anchoredPosition.y = -m_Padding.top;
                index++;
                sizeValue += rectTransform.rect.width;
            }

            rectTransform.anchoredPosition = anchoredPosition;
        }
    }


    private RectTransform m_RectTransform;
    public RectTransform rectTransform
    {
        get
        {
            if (m_RectTransform == null)
            {
                m_RectTransform = GetComponent<RectTransform>();
            }
            return m_RectTransform;
        }
    }
}
