// Stand-in for the Unity player loop (stand-in-only Engine.Step/Reset) and for UnityEngine.Time, Input, KeyCode, Screen, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static bool buildingAssets;
        internal static bool s_InFrame;
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Object> s_DestroyQueue = new List<Object>();

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            s_InFrame = true;
            var list = s_Behaviours.ToArray();
            foreach (var b in list)
                if (b is MonoBehaviour mb && !mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    mb.Send("Start");
                }
            Run(list, "FixedUpdate");
            foreach (var b in list)
                if (!(b is MonoBehaviour) && !b.m_Destroyed && b.isActiveAndEnabled) b.FrameUpdate();
            Run(list, "Update");
            Run(list, "LateUpdate");
            s_InFrame = false;
            while (s_DestroyQueue.Count > 0)
            {
                var o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                Object.DestroyNow(o);
            }
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Input.EndFrame();
        }

        static void Run(Behaviour[] list, string message)
        {
            foreach (var b in list)
                if (b is MonoBehaviour mb && mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) mb.Send(message);
        }

        public static void Reset()
        {
            foreach (var go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            s_InFrame = false;
            buildingAssets = false;
            Resources.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.fixedDeltaTime = Time.fixedUnscaledDeltaTime = 0.02f;
            Input.Clear();
            Random.InitState(0);
            Application.quitRequested = false;
        }
    }

    public class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get; internal set; } = 0.02f;
        public static int frameCount { get; internal set; }

        internal static void Advance(float dt)
        {
            deltaTime = unscaledDeltaTime = dt;
            time += dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            fixedDeltaTime = fixedUnscaledDeltaTime = dt;
            frameCount++;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        F1 = 282,
        F2 = 283
    }

    public class Input
    {
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static void PressKey(KeyCode key) => s_Pressed.Add(key);

        internal static void BeginFrame()
        {
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }

        internal static void EndFrame() => s_Down.Clear();

        internal static void Clear()
        {
            s_Pressed.Clear();
            s_Down.Clear();
        }
    }

    public class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public class Random
    {
        static System.Random s_Random = new System.Random(0);

        public static void InitState(int seed) => s_Random = new System.Random(seed);
        public static float value => (float)s_Random.NextDouble();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : s_Random.Next(minInclusive, maxExclusive);

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = s_Random.NextDouble() * Math.PI * 2, r = Math.Sqrt(s_Random.NextDouble());
                return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
            }
        }
    }
}
