/*
 * Clickable toggle that shows or hides selectMark. With a group it asks the group to select it
 * exclusively; otherwise each click flips its own state. Pointer down and up record a pressed flag
 * and a long-press deadline 0.5 seconds of unscaled time ahead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 简单Toggle组件
/// </summary>
public class SimpleToggle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public SimpleToggleGroup group;
    public GameObject selectMark;
    [SerializeField]
    private bool select;
    private bool m_PressDown;
    private float m_LongDownDuration = 0.5f;
    private float m_LongDownTimer;

    void Awake()
    {
        // Registration happens in Awake, so group must be assigned before the object first
        // activates.
        if(group != null)
        {
            group.AddToggle(this);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(group != null)
        {
            group.Select(this);
        }
        else
        {
            select = !select;
            SetSelect(select);
        }

    }

    public void SetSelect(bool _s)
    {
        // This overload only changes the mark, not the select field.
        if(selectMark != null)
        {
            selectMark.SetActive(_s);
        }
    }

    public void SetSelect()
    {
        if(group != null)
        {
            group.Select(this);
        }
        else
        {
            SetSelect(true);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_PressDown = true;
        m_LongDownTimer = Time.unscaledTime + m_LongDownDuration;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_PressDown = false;
    }
}
