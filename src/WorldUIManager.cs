/*
 * Keeps the set of registered world-space UI objects and, on each update message, rotates every
 * one toward the camera and moves it to its follow target. A dictionary keyed by GameObject
 * instance ID rejects duplicate or unknown registrations, while a parallel list gives the
 * iteration order. Initialize must run before any registration. After UnInitialize the collections
 * are null, so registering again needs a new Initialize.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldUIManager : Singleton<WorldUIManager>
{
    /// <summary>
    /// Registration order; kept in step with m_UIMap.
    /// </summary>
    private List<WorldUIBase> m_UIList;
    private Dictionary<int, WorldUIBase> m_UIMap;

    public void Initialize()
    {
        m_UIList = new List<WorldUIBase>();
        m_UIMap = new Dictionary<int, WorldUIBase>();

        MsgSend.RegisterMsg(MsgType.Update, Update);
    }

    public void UnInitialize()
    {
        m_UIList.Clear();
        m_UIList = null;
        
        m_UIMap.Clear();
        m_UIMap = null;
        
        MsgSend.UnregisterMsg(MsgType.Update, Update);
    }
    
    /// <summary>
    /// 注册3DUI
    /// </summary>
    /// <param name="ui"> 3DUI </param>
    public void RegisterWorldUI(WorldUIBase ui)
    {
        // Keyed by the GameObject's ID, so two components on the same GameObject count as one
        // registration.
        var instanceID = ui.gameObject.GetInstanceID();
        
        if(!m_UIMap.ContainsKey(instanceID))
        {
            m_UIMap.Add(instanceID, ui);
            m_UIList.Add(ui);
        }
        else
        {
            Debug.LogErrorFormat("请不要重复注册3DUI");
        }
    }

    /// <summary>
    /// 注销3DUI
    /// </summary>
    /// <param name="ui"></param>
    public void UnRegisterWorldUI(WorldUIBase ui)
    {
        var instanceID = ui.gameObject.GetInstanceID();
        if (m_UIMap.ContainsKey(instanceID))
        {
            m_UIMap.Remove(instanceID);
            m_UIList.Remove(ui);
        }
        else
        {
            Debug.LogErrorFormat("3DUI[{0}]不存在", instanceID);
        }
    }

    void Update()
    {
        for (var i = 0; i < m_UIList.Count; ++i)
        {
            var ui = m_UIList[i];

            // Rotation runs before following, so each frame's facing is computed from the position
            // the object had before it moved to its target.
            ui.UpdateRotate();
            ui.UpdateFollowTarget();
        }
    }
}
