// RefData table of buildings (cart, BBQ, juice machine), keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class BuildingTable
    {
        internal static Dictionary<int, Building> map = new Dictionary<int, Building>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static Building BuildingsByKey(int key)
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
