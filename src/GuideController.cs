/*
 * Runs the tutorial as a chain of steps from the guide table, starting from the step saved in
 * player data. The value 0 means the tutorial is finished and -1 means it has not started, which
 * is treated as step 1. Each step's tool type picks a registered dealer. The controller calls that
 * dealer's Enter and shows the step's voice text in the tips window, and the dealer calls
 * ExcuteNextStep when its condition is met. That call exits the dealer, saves the next id and
 * enters the next step. Initialize must run before the other calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideController : Singleton<GuideController>
{
    /// <summary>
    /// Makes Initialize run once, so the dealers are created only once and the saved step is read
    /// only once.
    /// </summary>
    private bool m_Inited = false;
    /// <summary>
    /// 0 means finished and -1 means not yet started; any other value is a guide table key.
    /// </summary>
    private int m_CurrentGuideId;
    private Dictionary<RefData.GuideToolType, IGuideDealer> m_GuideDealerMap;

    public void Initialize()
    {
        if (m_Inited)
            return;
        m_Inited = true;
        m_CurrentGuideId = Singleton<PlayerDataManager>.instance.PlayerData.guide.currentGuideStep;

        m_GuideDealerMap = new Dictionary<RefData.GuideToolType, IGuideDealer>(20);
        AddGuideDealer<PointerGuideDealer>();
        AddGuideDealer<WaitGuideDealer>();
    }

    private void AddGuideDealer<T>() where T : IGuideDealer, new()
    {
        var dealer = new T();
        // When two dealers report the same guide type, the first one stays registered and the
        // second is only logged.
        if (!m_GuideDealerMap.ContainsKey(dealer.guideType))
        {
            m_GuideDealerMap.Add(dealer.guideType, dealer);
        }
        else
        {
            Debug.LogErrorFormat("重复的引导处理类型[{0}],[{1}]已经是{2}类型了,[{3}]与其重复",
                dealer.guideType, m_GuideDealerMap[dealer.guideType].GetType().Name, dealer.guideType, dealer.GetType().Name);
        }
    }

    public void EnterCurrentStep()
    {
        if (IsCompleted())
        {
            Debug.LogError("引导已经结束!");
            return;
        }

        // -1 becomes step 1 only in memory; nothing is saved until ExcuteNextStep advances.
        if(m_CurrentGuideId == -1)
        {
            m_CurrentGuideId = 1;
        }

        if (RefData.GuideTable.ContainsKey(m_CurrentGuideId))
        {
            var guideData = RefData.GuideTable.GuidesByKey(m_CurrentGuideId);
            // Every tool type used in the guide table needs a dealer registered in Initialize, or
            // this lookup throws.
            m_GuideDealerMap[guideData.GuideToolType].Enter(m_CurrentGuideId);
            UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.Show(guideData.GuideVoice);
            Debug.LogFormat("执行步骤[{0}]", m_CurrentGuideId);
        }
    }

    public void ExcuteNextStep()
    {
        if (IsCompleted())
        {
            Debug.LogError("引导已经结束!");
            return;
        }

        // The finished step's dealer is exited, and its NextId is both kept and saved. For
        // example, step 3 with NextId 4 saves 4 and enters step 4, while a NextId of 0 ends the
        // tutorial below.
        if (m_CurrentGuideId != -1)
        {
            if (RefData.GuideTable.ContainsKey(m_CurrentGuideId))
            {
                var guideData = RefData.GuideTable.GuidesByKey(m_CurrentGuideId);

                m_GuideDealerMap[guideData.GuideToolType].Exit();

                m_CurrentGuideId = guideData.NextId;
                Singleton<PlayerDataManager>.instance.PlayerData.guide.currentGuideStep = m_CurrentGuideId;
            }
            else
            {
                // The id does not change here, so the lookup below fails too and no step is
                // entered.
                Debug.LogErrorFormat("不存在id[{0}]的数据", m_CurrentGuideId);
            }
        }
        else
        {
            // From the not-started state nothing is exited; step 1 is entered directly.
            m_CurrentGuideId = 1;
        }

        if (m_CurrentGuideId == 0)
        {
            OnComplete();
            Debug.Log("引导结束!");
            return;
        }

        {
            if (RefData.GuideTable.ContainsKey(m_CurrentGuideId))
            {
                var guideData = RefData.GuideTable.GuidesByKey(m_CurrentGuideId);
                m_GuideDealerMap[guideData.GuideToolType].Enter(m_CurrentGuideId);
                UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.Show(guideData.GuideVoice);
                Debug.LogFormat("执行步骤[{0}]", m_CurrentGuideId);
            }
        }
    }

    /// <summary>
    /// Saves the finished marker and hides the tips window; it does not exit the current dealer.
    /// </summary>
    public void OnComplete()
    {
        m_CurrentGuideId = 0;
        Singleton<PlayerDataManager>.instance.PlayerData.guide.currentGuideStep = m_CurrentGuideId;

        UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.HideWnd();
    }

    public void ForceComplete()
    {
        // Sets the same finished state that OnComplete sets again, so both paths leave 0 saved and
        // the window hidden.
        m_CurrentGuideId = 0;
        Singleton<PlayerDataManager>.instance.PlayerData.guide.currentGuideStep = m_CurrentGuideId;
        OnComplete();
    }

    public void PlayCurrentStepGuideVoice()
    {
    }

    public bool IsCompleted()
    {
        // Only the value 0 counts as finished; -1 does not.
        return m_CurrentGuideId == 0;
    }
}
