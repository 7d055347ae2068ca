// Stand-in for DOTween's Tween, Tweener and Ease: a tween moves its target from the value it finds when it
// starts to its end value over its duration, one step a frame, driven by a hidden updater behaviour.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, OutQuad, OutQuart
    }

    public abstract class Tween
    {
        internal Object m_Target;
        internal float m_Duration;
        internal float m_Position;
        internal int m_CreatedFrame = Time.frameCount;
        internal bool m_Playing = true;
        internal bool m_Backwards;
        internal bool m_AutoKill = true;
        internal bool m_Killed;
        internal bool m_Started;
        internal Ease m_Ease = Ease.OutQuad;
        internal AnimationCurve m_Curve;

        internal abstract void Startup();
        internal abstract void Apply(float eased);

        internal bool AtEnd => m_Backwards ? m_Position <= 0f : m_Position >= m_Duration;

        internal void Goto(float position)
        {
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            m_Position = Mathf.Clamp(position, 0f, m_Duration);
            float t = m_Duration > 0f ? m_Position / m_Duration : 1f;
            if (m_Curve != null)
            {
                Apply(m_Curve.Evaluate(t));
            }
            else if (m_Ease == Ease.OutQuad)
            {
                Apply(1f - (1f - t) * (1f - t));
            }
            else if (m_Ease == Ease.OutQuart)
            {
                Apply(1f - (1f - t) * (1f - t) * (1f - t) * (1f - t));
            }
            else
            {
                Apply(t);
            }
        }

        internal void Update(float dt)
        {
            if (m_Target == null)
            {
                m_Killed = true;
            }
            if (m_Killed || !m_Playing || Time.frameCount <= m_CreatedFrame)
            {
                return;
            }
            Goto(m_Position + (m_Backwards ? -dt : dt));
            if (AtEnd)
            {
                m_Playing = false;
                m_Killed = m_AutoKill && !m_Backwards;
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal class ScaleTweener : Tweener
    {
        private readonly Transform m_Transform;
        private readonly Vector3 m_To;
        private Vector3 m_From;

        internal ScaleTweener(Transform target, Vector3 to, float duration)
        {
            m_Target = m_Transform = target;
            m_To = to;
            m_Duration = duration;
            DOTweenUpdater.Add(this);
        }

        internal override void Startup()
        {
            m_From = m_Transform.localScale;
        }

        internal override void Apply(float eased)
        {
            m_Transform.localScale = m_From + (m_To - m_From) * eased;
        }
    }

    internal class DOTweenUpdater : MonoBehaviour
    {
        private static DOTweenUpdater s_Instance;
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (s_Instance == null)
            {
                s_Tweens.Clear();
                s_Instance = new GameObject("[DOTween]").AddComponent<DOTweenUpdater>();
            }
            s_Tweens.Add(tween);
        }

        private void Update()
        {
            for (int i = 0; i < s_Tweens.Count; i++)
            {
                s_Tweens[i].Update(Time.deltaTime);
            }
            s_Tweens.RemoveAll(t => t.m_Killed);
        }
    }
}
