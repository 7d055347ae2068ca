// RefData table of sounds played by AudioMgr, keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class MusicTable
    {
        internal static Dictionary<int, Music> map = new Dictionary<int, Music>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static Music MusicsByKey(int key)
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
