using System.Collections.Generic;
using UnityEngine;

public class UpgradeTriggerMgr : Singleton<UpgradeTriggerMgr>
{
    public void Setup(params UpgradeTrigger[] tables) {
        for (int i = 0; i < tables.Length; i++)
        {
            UpgradeTrigger table = tables[i];
            Add(table);
        }
    }
    public void Add(UpgradeTrigger table) {
        m_Map.Add(table.upgradeInstanceId, table);
    }
    public UpgradeTrigger Get(int instanceId) {
        if (!m_Map.ContainsKey(instanceId)) {
            return null;
        }
        return m_Map[instanceId];
    }
    public void Clear() {
        m_Map.Clear();
    }

    Dictionary<int, UpgradeTrigger> m_Map = new Dictionary<int, UpgradeTrigger>();
}
