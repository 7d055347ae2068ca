/*
 * Hands out reusable Dictionary instances from one static ObjectPool per key and value type pair,
 * with Clear given to the pool so returned dictionaries come back empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using Object = UnityEngine.Object;

static class DictionaryPool<TKey, TValue>
{
    private static readonly ObjectPool<Dictionary<TKey, TValue>> s_ListPool = new ObjectPool<Dictionary<TKey, TValue>>(null, Clear);

    private static void Clear(Dictionary<TKey, TValue> l)
    {
        l.Clear();
    }

    public static Dictionary<TKey, TValue> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(Dictionary<TKey, TValue> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
