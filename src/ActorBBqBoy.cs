/*
 * Cook actor that pops a world-space speech bubble above itself every three seconds of frame time.
 * Which of its two fixed lines it shows depends on whether StartBBQ last set it to working, and
 * StartBBQ also switches its animation between the grill and idle clips.
 */
using UnityEngine;

public class ActorBBqBoy : ActorBase
{
    public AnimationMotor motor;

    private float m_SpeakInterval = 3.0f;

    private bool m_Working;
    private float m_Timer = 0.0f;

    public override void Enable()
    {
        m_Timer = 0;
    }

    public override void Initialize()
    {
        m_Timer = 0;
    }

    public override void OnRecycle()
    {
        m_Timer = 0;
    }

    public void StartBBQ(bool bbq)
    {
        m_Working = bbq;
        motor.PlayAnimation(bbq ? motor.bbq : motor.idle);
    }

    private void Update()
    {
        m_Timer += Time.deltaTime;
        if (m_Timer > m_SpeakInterval)
        {
            // Subtracting the interval instead of zeroing keeps the overshoot, so a 3.02s total
            // leaves 0.02s toward the next bubble.
            m_Timer -= m_SpeakInterval;

            if (m_Working)
            {
                WorldUGUIMgrBase<WUGUIWordTips, WUGUIBubbleMgr>.instance.Create(transform, "我烤!我烤!我烤烤烤!");
                return;
            }
            WorldUGUIMgrBase<WUGUIWordTips, WUGUIBubbleMgr>.instance.Create(transform, "没活干了,摸鱼!摸鱼!");
        }
    }
}
