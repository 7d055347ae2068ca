// RefData table of items (coin, foods, raw material, effects), keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class ItemTable
    {
        internal static Dictionary<int, Item> map = new Dictionary<int, Item>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static Item ItemsByKey(int key)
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
