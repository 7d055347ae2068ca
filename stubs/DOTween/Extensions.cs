// Stand-in for DOTween's ShortcutExtensions (DOScale), TweenSettingsExtensions and TweenExtensions (controls).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new ScaleTweener(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ScaleTweener(target, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            t.m_Curve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.m_Curve = animCurve;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.m_AutoKill = autoKillOnCompletion;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            t.m_Playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.m_Playing = !t.m_Killed && !t.AtEnd;
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            t.m_Backwards = false;
            t.Play();
        }

        public static void PlayBackwards(this Tween t)
        {
            t.m_Backwards = true;
            t.Play();
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t.m_Killed)
            {
                return;
            }
            if (t.m_Started)
            {
                t.Goto(0f);
            }
            t.m_Position = 0f;
            t.m_Playing = false;
            t.m_Backwards = false;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.m_Playing && !t.m_Killed;
        }
    }
}
