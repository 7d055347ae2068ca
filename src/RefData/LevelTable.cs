// RefData table of levels, keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class LevelTable
    {
        internal static Dictionary<int, Level> map = new Dictionary<int, Level>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static Level LevelsByKey(int key)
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
