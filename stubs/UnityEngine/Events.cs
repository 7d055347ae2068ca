// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with persistent (inspector-wired, cloned by Instantiate) and runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_Persistent = new List<Delegate>();
        internal List<Delegate> m_Calls = new List<Delegate>();

        public void RemoveAllListeners() => m_Calls.Clear();

        internal Delegate[] Listeners()
        {
            var all = new List<Delegate>(m_Persistent);
            all.AddRange(m_Calls);
            return all.ToArray();
        }

        internal UnityEventBase Clone(IDictionary<object, object> map)
        {
            var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in m_Persistent)
                e.m_Persistent.Add(d.Target is Object t && map.TryGetValue(t, out var n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d);
            return e;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
        public void AddPersistentListener(UnityAction call) => m_Persistent.Add(call);

        public void Invoke()
        {
            foreach (UnityAction a in Listeners()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_Calls.Remove(call);
        public void AddPersistentListener(UnityAction<T0> call) => m_Persistent.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in Listeners()) a(arg0);
        }
    }
}
