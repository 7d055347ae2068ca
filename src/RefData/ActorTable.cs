// RefData table of actors (player, customers, staff), keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class ActorTable
    {
        internal static Dictionary<int, Actor> map = new Dictionary<int, Actor>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static Actor ActorsByKey(int key)
        {
            if (map.TryGetValue(key, out var row))
            {
                return row;
            }
            Debug.LogErrorFormat("不存在id[{0}]的数据", key);
            return null;
        }
    }
}
