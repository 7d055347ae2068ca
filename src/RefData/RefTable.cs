// RefData: the rows of one table keyed by id, behind each XTable's accessors; filled by CLRefDataModule.Init.
using System.Collections.Generic;
using UnityEngine;

namespace RefData
{
    internal static class RefTable<TRow> where TRow : class
    {
        internal static Dictionary<int, TRow> map = new Dictionary<int, TRow>();

        internal static TRow Get(int key)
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
