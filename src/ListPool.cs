/*
 * Hands out reusable List instances from one static ObjectPool per element type, with Clear given
 * to the pool so returned lists come back empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using Object = UnityEngine.Object;

static public class ListPool<T>
{
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, Clear);

    private static void Clear(List<T> l)
    {
        l.Clear();
    }

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
