// RefData table of tutorial guide steps, keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class GuideTable
    {
        internal static Dictionary<int, Guide> map = new Dictionary<int, Guide>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static Guide GuidesByKey(int key)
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
