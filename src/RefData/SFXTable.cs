// RefData table of visual effects created by SfxMgr, keyed by id; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    public static class SFXTable
    {
        internal static Dictionary<int, SFX> map = new Dictionary<int, SFX>();

        public static bool ContainsKey(int key)
        {
            return map.ContainsKey(key);
        }

        public static SFX SFXsByKey(int key)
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
