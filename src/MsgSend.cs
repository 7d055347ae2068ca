/*
 * Message bus: handlers are kept once each per MsgType. A broadcast calls a snapshot of the
 * handlers, skipping any that an earlier handler of the same broadcast unregistered.
 */
using System;
using System.Collections.Generic;

public static class MsgSend
{
    private static Dictionary<MsgType, List<Delegate>> s_HandlerMap = new Dictionary<MsgType, List<Delegate>>();

    public static void RegisterMsg(MsgType type, Action handler)
    {
        Register(type, handler);
    }

    public static void RegisterMsg<T>(MsgType type, Action<T> handler)
    {
        Register(type, handler);
    }

    public static void UnregisterMsg(MsgType type, Action handler)
    {
        Unregister(type, handler);
    }

    public static void UnregisterMsg<T>(MsgType type, Action<T> handler)
    {
        Unregister(type, handler);
    }

    public static void Broadcast(MsgType type)
    {
        List<Delegate> list;
        if (!s_HandlerMap.TryGetValue(type, out list))
        {
            return;
        }
        foreach (var handler in list.ToArray())
        {
            if (handler is Action action && list.Contains(handler))
            {
                action();
            }
        }
    }

    public static void Broadcast<T>(MsgType type, T arg)
    {
        List<Delegate> list;
        if (!s_HandlerMap.TryGetValue(type, out list))
        {
            return;
        }
        foreach (var handler in list.ToArray())
        {
            if (!list.Contains(handler))
            {
                continue;
            }
            if (handler is Action<T> action)
            {
                action(arg);
            }
            else if (handler is Action action0)
            {
                action0();
            }
        }
    }

    private static void Register(MsgType type, Delegate handler)
    {
        List<Delegate> list;
        if (!s_HandlerMap.TryGetValue(type, out list))
        {
            list = new List<Delegate>();
            s_HandlerMap.Add(type, list);
        }
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    private static void Unregister(MsgType type, Delegate handler)
    {
        List<Delegate> list;
        if (s_HandlerMap.TryGetValue(type, out list))
        {
            list.Remove(handler);
        }
    }
}
