/*
 * Indexes upgrade triggers by the instance id of the object they upgrade; Get returns null on a
 * miss. Add throws if two triggers share an upgradeInstanceId, so Clear must run before Setup is
 * called again for another level.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeTriggerMgr : Singleton<UpgradeTriggerMgr>
{
    public void Setup(params UpgradeTrigger[] triggers) {
        for (int i = 0; i < triggers.Length; i++)
        {
            UpgradeTrigger trigger = triggers[i];
            Add(trigger);
        }
    }
    public void Add(UpgradeTrigger trigger) {
        m_Map.Add(trigger.upgradeInstanceId, trigger);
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
