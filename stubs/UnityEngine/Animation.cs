// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, AnimationCurve, Keyframe and Animator: clip bookkeeping, piecewise-linear curves, animator parameters.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class TrackedReference { }

    [Serializable]
    public class AnimationState : TrackedReference
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float length => clip.length;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();

        public bool isPlaying { get; private set; }

        public void AddClip(AnimationClip clip, string newName) => m_States.Add(new AnimationState { name = newName, clip = clip });
        public AnimationClip GetClip(string name) => m_States.Find(s => s.name == name)?.clip;

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            isPlaying = GetClip(animation) != null;
            return isPlaying;
        }

        public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys { get; set; }
        public int length => keys.Length;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

        public static int StringToHash(string name)
        {
            int h = unchecked((int)2166136261);
            foreach (char c in name) h = unchecked((h ^ c) * 16777619);
            return h;
        }

        public void SetBool(int id, bool value) => m_Bools[id] = value;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => m_Bools.TryGetValue(id, out bool v) && v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
    }
}
