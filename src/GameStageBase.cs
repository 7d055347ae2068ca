/*
 * Base for a game stage with a two-step lifecycle. EnterStage marks the stage entered and makes it
 * the current stage in GameStageCore, and SetStageInited later marks it initialised. QuitStage,
 * called by GameStageCore when another stage takes over, resets both flags. Enter, init and quit
 * callbacks can be registered at any time: if the matching state already holds, the callback runs
 * at once; otherwise it is queued, run once when that state is reached, and then discarded.
 */
using System;

public abstract class GameStageBase
{
    private bool m_IsEntered;//是否已进入
    private bool m_IsInited;//是否初始化

    private Action m_EnterStageDelegate;
    private Action m_QuitStageDelegate;

    private Action m_InitedDelegate;

    public GameStageBase()
    {
        m_IsEntered = false;
        m_IsInited = false;

        m_EnterStageDelegate = null;
        m_QuitStageDelegate = null;
        m_InitedDelegate = null;
    }

    /// <summary>
    /// 是否已进入
    /// </summary>
    public bool isEntered
    {
        get { return m_IsEntered; }
    }

    /// <summary>
    /// 是否已初始化
    /// </summary>
    public bool isInited
    {
        get { return m_IsInited; }
    }

    public void EnterStage()
    {
        if (m_IsEntered)//已经进入  无需处理
        {
            return;
        }
        // The flag is set before switching stages, so a nested EnterStage call during the switch
        // returns early.
        m_IsEntered = true;
        // Switching here quits the previous stage first, so its OnQuitStage and quit callbacks run
        // before this stage's OnEnterStage.
        GameStageCore.instance.SetCurGameStage(this);
        OnEnterStage();

        if (m_EnterStageDelegate != null)
        {
            m_EnterStageDelegate();
            // Enter callbacks fire once; entering again after a quit runs only the callbacks
            // registered since then.
            m_EnterStageDelegate = null;
        }
    }

    protected abstract void OnEnterStage();
    /// <summary>
    /// 初始化完成
    /// </summary>
    /// <returns></returns>
    public virtual void SetStageInited()
    {
        // Calling this before EnterStage, or a second time, does nothing.
        if (m_IsInited || !m_IsEntered)//已经初始化或者还未进入不允许初始化
        {
            return;
        }
        m_IsInited = true;
        // The delegate is detached before it is invoked, so each callback runs only once. A
        // callback that registers again during this call runs immediately, because m_IsInited is
        // already true.
        var inited = m_InitedDelegate;
        m_InitedDelegate = null;
        if (inited != null)
        {
            inited();
            inited = null;
        }
    }

    internal protected void QuitStage()
    {
        if (!m_IsEntered)
        {
            return;
        }
        // Pending init callbacks are fired on quit even though the stage never finished
        // initialising, so nothing waiting on them is left hanging.
        var inited = m_InitedDelegate;
        m_InitedDelegate = null;
        if (inited != null)
        {
            inited();
            inited = null;
        }

        OnQuitStage();
        // Flags are cleared after OnQuitStage, so overrides still see the stage as entered.
        m_IsEntered = false;
        m_IsInited = false;

        if (m_QuitStageDelegate != null)
        {
            m_QuitStageDelegate();
            m_QuitStageDelegate = null;
        }
    }

    protected abstract void OnQuitStage();

    public void RegEnterDelegate(Action _enterDelegate)
    {
        if (_enterDelegate == null)
        {
            return;
        }
        //如果已经进入，立即执行
        if (m_IsEntered)
        {
            _enterDelegate();
        }
        else
        {
            if (m_EnterStageDelegate == null)
            {
                m_EnterStageDelegate = _enterDelegate;
            }
            else
            {
                m_EnterStageDelegate += _enterDelegate;
            }
        }
    }

    public void RegQuitDelegate(Action _quitDelegate)
    {
        if (_quitDelegate == null)
        {
            return;
        }

        //如果已经中途退出，立即执行
        if (!m_IsEntered)
        {
            // A stage that is not entered counts as already quit, so the callback runs at once,
            // even on a stage that was never entered.
            _quitDelegate();
        }
        else
        {
            if (m_QuitStageDelegate == null)
            {
                m_QuitStageDelegate = _quitDelegate;
            }
            else
            {
                m_QuitStageDelegate += _quitDelegate;
            }
        }
    }

    public void RegInitDelegate(Action _initDelegate)
    {
        if (_initDelegate == null)
        {
            return;
        }

        if (m_IsInited)
        {
            _initDelegate();
        }
        else 
        {
            if (m_InitedDelegate == null)
            {
                m_InitedDelegate = _initDelegate;
            }
            else
            {
                m_InitedDelegate += _initDelegate;
            }
        }
    }
}
