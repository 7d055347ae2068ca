/*
 * Drives a single transition panel that static calls show and hide, playing a show or hide clip
 * from a legacy Animation component. Only one completion callback is pending at a time: Update
 * counts it down with unscaled time and runs it when the clip length has passed, and any new show
 * or hide first runs the pending one. A hide ends with the GameObject deactivated, and a panel
 * left shown longer than m_ShowMaxDuration seconds is hidden automatically. When no instance
 * exists, the static calls invoke their callback immediately.
 */
using System;
using UnityEngine;

public class GUITransition : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the instance property falls back to a scene search when it is null.
    /// </summary>
    public static GUITransition m_Instance;

    /// <summary>
    /// Whole seconds, compared against time gathered with unscaled delta, so the limit still
    /// applies while the time scale is zero.
    /// </summary>
    [Header("展示状态下的最大时间，如果超过此时间，则自动hide")]
    [SerializeField]
    private int m_ShowMaxDuration = 5;

    [SerializeField] private Animation m_Animation;

    [SerializeField] private string m_ShowAnimName;

    [SerializeField] private string m_HideAnimName;

    /// <summary>
    /// Reset to 0 on every show; Update compares it against m_ShowMaxDuration.
    /// </summary>
    private float m_ShowMaxTimer;

    [SerializeField] [Label] private bool m_IsShow;

    private bool m_AnimationPlaying;
    /// <summary>
    /// Seconds left in the current clip; the pending callback fires once this drops below zero.
    /// </summary>
    private float m_AnimationDuration;

    /// <summary>
    /// The pending completion action; each PlayAnimation that finds a clip replaces it.
    /// </summary>
    private Action m_OnAnimationComplete;

    #region 属性
    
    public static GUITransition instance
    {
        get
        {
            if (m_Instance == null) m_Instance = FindObjectOfType<GUITransition>();
            return m_Instance;
        }
    }

    #endregion

    #region 静态方法

    public static void showWnd(Action _onShow = null)
    {
        if (instance == null)
        {
            _onShow?.Invoke();
        }
        else
        {
            instance.InternalShowWnd(_onShow);
        }
    }

    public static void hideWnd(Action _onHide = null)
    {
        if (instance == null)
        {
            _onHide?.Invoke();
        }
        else
        {
            instance.InternalHideWnd(_onHide);
        }
    }

    public static void showWnd()
    {
        showWnd(null);
    }

    public static void hideWnd()
    {
        hideWnd(null);
    }

    #endregion

    #region 属性

    private Animation animation
    {
        get
        {
            if (m_Animation == null) m_Animation = GetComponent<Animation>();
            return m_Animation;
        }
    }

    #endregion

    #region 系统函数

    private void Awake()
    {
        m_Instance = this;

        // When either name is empty, the first two clips in the component's enumeration order
        // become the show and hide clips; with a single clip, only the show name is filled.
        if (string.IsNullOrEmpty(m_ShowAnimName) || string.IsNullOrEmpty(m_HideAnimName))
        {
            if (animation != null)
            {
                var enumerator = animation.GetEnumerator();
                if (enumerator.MoveNext()) m_ShowAnimName = ((AnimationState)enumerator.Current).name;

                if (enumerator.MoveNext()) m_HideAnimName = ((AnimationState)enumerator.Current).name;
            }
        }

        // Starts hidden: m_IsShow is false, so this deactivates the object directly, without a
        // hide animation.
        RealHideWnd();
    }

    #endregion

    #region 私有
    
    /// <summary>
    /// 真实显示窗口
    /// </summary>
    private void RealShowWnd()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 真实隐藏窗口
    /// </summary>
    private void RealHideWnd()
    {
        gameObject.SetActive(false);
    }

    private void InternalShowWnd(Action _onShow)
    {
        // When already shown, no animation replays and the callback runs at once.
        if (m_IsShow)
        {
            try
            {
                if (_onShow != null) _onShow();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            return;
        }

        m_IsShow = true;
        m_ShowMaxTimer = 0;

        //如果当前动画正在进行中，一定要先执行当前动画回调用，否则不会执行内部的ActionHideWindow函数，窗口不会被隐藏
        if (m_AnimationPlaying)
        {
            try
            {
                if (m_OnAnimationComplete != null) m_OnAnimationComplete();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        // Activated after the flush above, so a pending hide's RealHideWnd cannot deactivate the
        // panel that is about to show.
        RealShowWnd();

        PlayAnimation(m_ShowAnimName, _onShow);
    }

    private void InternalHideWnd(Action _onHide = null)
    {
        if (!m_IsShow) return;

        m_IsShow = false;

        //如果当前动画正在进行中，一定要先执行当前动画回调用，否则不会执行内部的ActionHideWindow函数，窗口不会被隐藏
        if (m_AnimationPlaying)
        {
            try
            {
                if (m_OnAnimationComplete != null) m_OnAnimationComplete();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        if (_onHide == null)
        {
            PlayAnimation(m_HideAnimName, RealHideWnd);
        }
        else
        {
            // Delegates combine in order, so the caller's action runs first and the deactivation
            // runs last.
            _onHide += RealHideWnd;
            PlayAnimation(m_HideAnimName, _onHide);
        }
    }

    private void PlayAnimation(string _aniName, Action _aniDoneAction)
    {
        if (animation != null)
        {
            var clip = animation.GetClip(_aniName);
            m_AnimationDuration = 0;
            if (clip != null)
            {
                // With a clip, the callback is deferred to Update; for example, a 0.5 s clip
                // completes on the first frame where the accumulated unscaled time passes 0.5.
                animation.Play(_aniName, PlayMode.StopAll);
                m_AnimationPlaying = true;
                m_AnimationDuration = clip.length;
                m_OnAnimationComplete = _aniDoneAction;
            }
            else
            {
                // No clip of that name exists, so the action runs immediately.
                _aniDoneAction?.Invoke();
            }
        }
        else
        {
            try
            {
                if (_aniDoneAction != null) _aniDoneAction();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }
    
    #endregion

    #region 系统方法

    void Update()
    {
        if (m_AnimationPlaying)
        {
            m_AnimationDuration -= Time.unscaledDeltaTime;

            if (m_AnimationDuration < 0)
            {
                // Cleared before the callback runs, so a callback that starts another animation
                // keeps its new playing state.
                m_AnimationPlaying = false;
                try
                {
                    if (m_OnAnimationComplete != null) m_OnAnimationComplete();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + "\n" + e.StackTrace);
                }
            }
        }

        if (m_IsShow)
        {
            //展示状态下判定超时的情况，为了防止开发程序的时候忘记关闭过渡界面
            m_ShowMaxTimer += Time.unscaledDeltaTime;
            // For example, with the default of 5, the panel hides itself on the first frame after
            // more than 5 unscaled seconds of being shown.
            if (m_ShowMaxTimer > m_ShowMaxDuration)
            {
                InternalHideWnd();
                Debug.LogError("过渡时间过长!检查是否忘记隐藏过渡窗体[GUITransition] 或者 过渡过程中的程序执行时间过长");
            }
        }
    }
    
    #endregion
}
