// Stand-in for UnityEngine.GameObject: components, activation with messages, component lookup, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal readonly bool m_IsAsset = Engine.buildingAssets;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.s_Objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            SyncTree();
        }

        internal void Tree(List<GameObject> list)
        {
            list.Add(this);
            foreach (var c in m_Transform.m_Children) c.gameObject.Tree(list);
        }

        internal void SyncTree()
        {
            var list = new List<GameObject>();
            Tree(list);
            foreach (var go in list)
                foreach (var c in go.m_Components.ToArray()) c.Sync();
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Behaviour b && !m_IsAsset) Engine.s_Behaviours.Add(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(RectTransform).IsAssignableFrom(componentType))
            {
                if (m_Transform is RectTransform rt) return rt;
                var n = (RectTransform)Activator.CreateInstance(componentType, true);
                n.m_GameObject = this;
                n.TakeOver(m_Transform);
                m_Components[0] = m_Transform = n;
                return n;
            }
            var c = Attach(componentType);
            c.Sync();
            return c;
        }

        internal Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (var child in m_Transform.m_Children)
                if ((t = child.gameObject.GetComponentInChildren<T>(includeInactive)) != null) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var gos = new List<GameObject>();
            Tree(gos);
            var list = new List<T>();
            foreach (var go in gos)
                if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; !(t is null); t = t.m_Parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.Send(methodName, value);
        }
    }
}
