// Shared setup for the tests: a new game (clean engine, the game's static state reset, a fresh save
// folder), the host's scene booted, frames stepped, and the trigger messages Unity's physics would send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    public const float Frame = 1f / 30;
    public static readonly List<string> Log = new List<string>();
    public static string SavePath { get; private set; }

    static TestGame()
    {
        Application.logMessageReceived += (text, stackTrace, type) => Log.Add(type + ": " + text);
    }

    // Boots the host's scene on a new save (or on the given save folder, as a restart) and runs
    // frames until level is entered (the SDK starts the game 3 s after the loading screen).
    public static Framework Start(string save = null)
    {
        Engine.Reset();
        ResetStatics();
        Log.Clear();
        SavePath = save ?? Path.Combine(Path.GetTempPath(), "bbq-tests", Guid.NewGuid().ToString("N"));
        var framework = Scene.Boot(SavePath);
        RunUntil(() => GameGlobal.instance.levelMono != null, 5);
        return framework;
    }

    public static LevelMono Level => GameGlobal.instance.levelMono;
    public static PlayerController Player => GameGlobal.instance.player;
    public static PlayerData Data => PlayerDataManager.instance.PlayerData;

    public static Transform Find(string path) => Level.transform.Find(path);

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
        {
            Engine.Step(Frame);
        }
    }

    public static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0 && !done(); i--)
        {
            Engine.Step(Frame);
        }
        return done();
    }

    // The player walks onto a trigger and stands there: enter, one stay a frame, exit.
    public static void Stand(Component trigger, float seconds, Func<bool> until = null)
    {
        Player.transform.position = trigger.transform.position;
        var collider = Scene.PlayerCollider;
        trigger.SendMessage("OnTriggerEnter", collider);
        for (int i = (int)Math.Round(seconds / Frame); i > 0 && (until == null || !until()); i--)
        {
            trigger.SendMessage("OnTriggerStay", collider);
            Engine.Step(Frame);
        }
        trigger.SendMessage("OnTriggerExit", collider);
    }

    // The player stands at each named unlock trigger until it has opened.
    public static void Unlock(params string[] names)
    {
        foreach (var name in names)
        {
            var trigger = Find("UnlockTriggers/" + name);
            Stand(trigger, 10, () => !trigger.gameObject.activeSelf);
        }
    }

    // Drags the joystick for the given time and lets go; returns how far the player went.
    public static float Walk(float seconds)
    {
        var stick = Joystick.instance;
        var start = Player.transform.position;
        ((IBeginDragHandler)stick).OnBeginDrag(new PointerEventData(null) { position = Vector2.zero });
        ((IDragHandler)stick).OnDrag(new PointerEventData(null) { position = new Vector2(100, 0) });
        Run(seconds);
        ((IEndDragHandler)stick).OnEndDrag(new PointerEventData(null));
        return Vector3.Distance(start, Player.transform.position);
    }

    public static IEnumerable<Transform> Pointers() => ((Dictionary<int, Transform>)Private(GuidePointerMgr.instance, "usedMap")).Values;

    // Reads a private field of the game's, for what nothing public shows.
    public static object Private(object owner, string field) => owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    public static void SetCoins(int coins)
    {
        Data.coins = coins;
        MsgSend.Broadcast(MsgType.OnCoinChange);
    }

    // The game keeps its state in statics, as a Unity game does for one run of the app. A type
    // initializer cannot run twice, so each static that holds state gets what its initializer gave:
    // singletons and scene objects go (they come back lazily), registries and maps start empty.
    static void ResetStatics()
    {
        var game = typeof(Framework).Assembly;
        var types = game.GetTypes().Where(t => !t.ContainsGenericParameters).SelectMany(Bases)
            .Where(t => t.Assembly == game && !t.ContainsGenericParameters).Distinct();
        foreach (var type in types)
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = field.IsLiteral || field.IsInitOnly ? null : field.GetValue(null);
                if (value is UnityEngine.Object || value?.GetType() == type || type.GetGenericArguments().Contains(value?.GetType()))
                {
                    field.SetValue(null, null);
                }
                else if (value is System.Collections.ICollection && !(value is Array)
                    || value != null && value.GetType().Assembly == game && value.GetType().GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(null, Activator.CreateInstance(value.GetType()));
                }
            }
        }
    }

    static IEnumerable<Type> Bases(Type t)
    {
        for (; t != null; t = t.BaseType) yield return t;
    }
}
