/*
 * Keeps every registered dining table in a dictionary keyed by buildInstanceId. Add throws on a
 * duplicate id, as Dictionary.Add does, while Get logs an error and returns null for an unknown
 * id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用餐桌管理器
/// </summary>
public class DiningTableMgr : Singleton<DiningTableMgr>
{
    private Dictionary<int, DiningTable> map = new Dictionary<int, DiningTable>();

    public void Setup(params DiningTable[] tables)
    {
        for (int i = 0; i < tables.Length; i++)
        {
            var tbl = tables[i];
            Add(tbl);
        }
    }

    public void Add(DiningTable table)
    {
        map.Add(table.buildInstanceId, table);
    }

    public DiningTable Get(int instanceId)
    {
        if (map.ContainsKey(instanceId))
        {
            return map[instanceId];
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", instanceId);
            return null;
        }
    }

    public void Clear()
    {
        map.Clear();
    }
}
