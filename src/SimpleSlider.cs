/*
 * Drives a progress bar by resizing a fill RectTransform inside a background along one edge, and
 * can animate it across several full wraps. Setting value draws the bar at once. Setting
 * animationValue or animationDeltaValue splits the target into whole loops and a remainder and
 * arms Update. Update moves the bar at animationSpeed per second, wrapping to zero once per loop
 * before settling on the remainder.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class SimpleSlider : MonoBehaviour
{
    [SerializeField]
    [Range(0.1f, 2.0f)]
    private float animationSpeed = 0.5f;

    [Serializable]
    public class FloatEvent : UnityEvent<float> { }
    [SerializeField]
    private RectTransform background;
    [SerializeField]
    private RectTransform fill;
    [SerializeField]
    private RectTransform.Edge m_Edge;
    [SerializeField]
    [Range(0, 1)]
    private float m_Value;


    public FloatEvent onValueChange;
    public Action onLoopOnce;

    public Action onAnimationValueChangeComplate;

    //是否进入动画
    private bool m_AnimationPlay;

    //float类型动画的值除小数点剩余的部分
    private float m_EndValue;

    //float动画的值的整数部分
    private float m_LoopCount;

    /// <summary>
    /// Only the upper bound is clamped here. The fill length is that fraction of the background's
    /// width for Left or Right edges and of its height otherwise. Example: a background 300 wide,
    /// value 0.4 and edge Left give a 120 unit fill from the left.
    /// </summary>
    public void OnValueChange(float _value)
    {
        if (!background || !fill)
        {
            return;
        }

        _value = _value > 1 ? 1 : _value;

        int axis = m_Edge == RectTransform.Edge.Left || m_Edge == RectTransform.Edge.Right ? 0 : 1;

        Vector2 bgSize = background.rect.size;
        float value = bgSize[axis] * _value;

        fill.SetInsetAndSizeFromParentEdge(m_Edge, 0, value);

        if (onValueChange != null)
        {
            onValueChange.Invoke(_value);
        }

    }

    public void OnEdgeChange(RectTransform.Edge _edge)
    {
        if (!background || !fill)
        {
            return;
        }

        int axis = _edge == RectTransform.Edge.Left || _edge == RectTransform.Edge.Right ? 1 : 0;

        Vector2 bgSize = background.rect.size;
        float value = bgSize[axis];
        RectTransform.Edge newEdge = axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Bottom;

        fill.SetInsetAndSizeFromParentEdge(newEdge, 0, value);
    }

    public float value
    {
        get
        {
            // A NaN field reads as 0, so animation steps start from 0 instead.
            if (float.IsNaN(m_Value))
            {
                return 0;
            }
            return m_Value;
        }
        set
        {

            m_Value = Mathf.Clamp(value, 0, 1);

            OnValueChange(m_Value);
        }
    }
    public RectTransform.Edge edge
    {
        get
        {
            return m_Edge;
        }
        set
        {
            m_Edge = value;
            OnEdgeChange(value);
        }
    }

    /// <summary>
    /// 主要设置值的变化量，可以播放动画
    /// </summary>
    public float animationDeltaValue
    {
        // Reports the planned loops plus remainder, not the value currently drawn.
        get
        {
            return m_LoopCount + m_EndValue;
        }
        set
        {
            //小于1直接判断m_Value然后得出m_EndValue的正确值
            if (value < 1)
            {
                // Example: current 0.6 plus delta 0.7 gives 1.3, so one wrap and a final 0.3.
                float animValue = value + this.value;
                if (animValue >= 1)
                {
                    m_LoopCount = (int)(animValue);
                    m_EndValue = animValue - m_LoopCount;
                }
                else
                {
                    m_LoopCount = 0;
                    m_EndValue = animValue;
                }
            }
            else //大于1就要判断每个位置的变化值
            {
                // Whole loops come from the delta first, and its fraction plus the current value
                // may add one more. Example: value 0.6 and delta 2.5 give 2 loops, then 0.5 + 0.6
                // = 1.1, so 3 loops ending at 0.1.
                m_LoopCount = Mathf.FloorToInt(value);
                float animValue = value - m_LoopCount + this.value;
                if (animValue >= 1)
                {
                    m_LoopCount += (int)(animValue);
                    m_EndValue = animValue - 1;
                }
                else
                {
                    m_EndValue = animValue;
                }
            }

            // Without both rects nothing can be drawn, so the current value is reapplied and the
            // animation is not armed.
            if (!background || !fill)
            {
                OnValueChange(m_Value);
                return;
            }

            m_AnimationPlay = true;

        }
    }

    /// <summary>
    /// 主要设置最终的值，可以播放动画
    /// </summary>

    public float animationValue
    {
        get
        {
            return m_LoopCount + m_EndValue;
        }
        set
        {
            // Example: 2.3 gives 2 loops ending at 0.3. Targets below 1 are reached directly,
            // upward or downward.
            if (value < 1)
            {
                m_LoopCount = 0;
                m_EndValue = value;
            }
            else //大于1就要判断每个位置的变化值
            {
                m_LoopCount = Mathf.FloorToInt(value);
                m_EndValue = value - m_LoopCount;
            }

            if (!background || !fill)
            {
                OnValueChange(m_Value);
                return;
            }

            m_AnimationPlay = true;
        }
    }



    //Delta动画时间
    public float GetDeltaAnimationDuration(float _animDeltaValue)
    {
        // Speed is in bar lengths per second: a delta of 1.0 at speed 0.5 takes 2 seconds.
        return _animDeltaValue / animationSpeed;
    }

    public float GetAnimationDuration(float _animValue)
    {
        //大于等于1 表示循环一次或多次
        if (_animValue >= 1)
        {
            // The distance is the rest of the current bar, then loop minus one full bars, then the
            // fraction, which is what Update travels. Example: from 0.25 to 2.5 at speed 0.5 is
            // (0.75 + 1 + 0.5) / 0.5 = 4.5 seconds.
            float dis = 1 - m_Value;
            int loop = (int)_animValue;
            float f = (_animValue - loop);
            return (dis + (loop - 1) + f) / animationSpeed;
        }

        return Mathf.Abs(_animValue - m_Value) / animationSpeed;
    }

    void Update()
    {
        if (!m_AnimationPlay) return;

        if (m_LoopCount > 0)
        {
            // Unscaled time keeps the bar moving while Time.timeScale is 0. MoveTowards lands
            // exactly on 1, which ends one loop.
            value = Mathf.MoveTowards(value, 1, animationSpeed * Time.unscaledDeltaTime);
            if (onAnimationValueChanged != null)
            {
                onAnimationValueChanged(value);
            }
            if (Mathf.Approximately(value, 1))
            {
                m_LoopCount--;
                // Resetting to 0 goes through the value setter, so onValueChange also fires for
                // the wrap.
                value = 0;
                if (onLoopOnce != null)
                {
                    onLoopOnce();
                }
            }

        }
        else
        {
            value = Mathf.MoveTowards(value, m_EndValue, animationSpeed * Time.unscaledDeltaTime);

            if (onAnimationValueChanged != null)
            {
                onAnimationValueChanged(value);
            }

            if (Mathf.Approximately(value, Mathf.Max(m_EndValue, 0)))
            {
                // Clearing the flag before the callback lets the callback arm a new animation.
                m_AnimationPlay = false;
                if (onAnimationValueChangeComplate != null)
                {
                    onAnimationValueChangeComplate();
                }
            }
        }
    }

    public void StopAnim()
    {
        // The planned loops and remainder are kept, so animationValue still reports the old
        // target.
        m_AnimationPlay = false;
    }
    public void SetAnimSpeed(float _speed)
    {
        // The Inspector Range does not apply here; a speed of 0 makes Update leave the bar where
        // it is.
        animationSpeed = _speed;
    }

    public Action<float> onAnimationValueChanged;
}
