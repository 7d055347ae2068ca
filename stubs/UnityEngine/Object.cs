// Stand-in for UnityEngine.Object: name, instance id, Unity null semantics, Instantiate (hierarchy clone with serialized fields), Destroy, FindObjectOfType; also ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        internal string m_Name = "";

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        public int GetInstanceID() => m_Id;

        static bool Alive(Object o) => !(o is null) && !o.m_Destroyed;
        public static bool operator ==(Object x, Object y) => Alive(x) && Alive(y) ? ReferenceEquals(x, y) : Alive(x) == Alive(y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => Alive(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => m_Id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void DontDestroyOnLoad(Object target) { }

        public static void Destroy(Object obj)
        {
            if (!Alive(obj)) return;
            if (Engine.s_InFrame)
            {
                if (!Engine.s_DestroyQueue.Contains(obj)) Engine.s_DestroyQueue.Add(obj);
            }
            else
            {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Alive(obj)) return;
            if (obj is GameObject go)
            {
                var gos = new List<GameObject>();
                go.Tree(gos);
                var comps = new List<Component>();
                foreach (var g in gos) comps.AddRange(g.m_Components);
                foreach (var c in comps)
                    if (c is MonoBehaviour mb && mb.m_On) { mb.m_On = false; mb.Send("OnDisable"); }
                foreach (var c in comps)
                    if (c is MonoBehaviour mb && mb.m_Awoken) mb.Send("OnDestroy");
                go.transform.Detach();
                foreach (var c in comps) c.m_Destroyed = true;
                foreach (var g in gos)
                {
                    Engine.s_Objects.Remove(g);
                    g.m_Destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_On) { mb.m_On = false; mb.Send("OnDisable"); }
                    if (mb.m_Awoken) mb.Send("OnDestroy");
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.s_Objects.ToArray())
            {
                if (go.m_IsAsset || go.m_Destroyed || !go.activeInHierarchy) continue;
                if (go is T t) return t;
                foreach (var c in go.m_Components)
                    if (c is T tc) return tc;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, (position, rotation));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, (position, rotation));

        static Object Clone(Object original, Transform parent, (Vector3, Quaternion)? place)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var o = (Object)original.MemberwiseClone();
                o.m_Id = ++s_NextId;
                o.m_Name = original.m_Name + "(Clone)";
                return o;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component>();
            GameObject root = CloneTree(src, map, pairs);
            for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
            root.m_Name = src.m_Name + "(Clone)";
            if (!(parent is null)) root.transform.SetParent(parent, false);
            if (place.HasValue)
            {
                root.transform.position = place.Value.Item1;
                root.transform.rotation = place.Value.Item2;
            }
            root.SyncTree();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<Component> pairs)
        {
            var d = new GameObject(s.m_Name);
            d.tag = s.tag;
            d.layer = s.layer;
            d.m_ActiveSelf = s.m_ActiveSelf;
            if (s.transform is RectTransform) d.AddComponent<RectTransform>();
            Transform st = s.transform, dt = d.transform;
            dt.CopyFrom(st);
            map[s] = d;
            map[st] = dt;
            foreach (var c in s.m_Components)
            {
                if (c is Transform) continue;
                var n = d.Attach(c.GetType());
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (var child in st.m_Children)
            {
                var dc = CloneTree(child.gameObject, map, pairs);
                dc.transform.m_Parent = dt;
                dt.m_Children.Add(dc.transform);
            }
            return d;
        }

        static readonly Assembly s_StubAssembly = typeof(Object).Assembly;

        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            for (var t = s.GetType(); t != typeof(object) && t != typeof(ValueType) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == s_StubAssembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (stub || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && CanSerialize(f.FieldType))
                        f.SetValue(d, CopyValue(f.GetValue(s), map));
            }
            if (s is Behaviour b) ((Behaviour)d).m_Enabled = b.m_Enabled;
        }

        static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
            if (t.IsValueType && (t.Assembly == s_StubAssembly || t.Assembly == typeof(object).Assembly)) return true;
            // A field of an abstract [Serializable] type (a task graph) is copied by its value's own type, as [SerializeReference] is.
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e:
                    return e.Clone(map);
                case string _:
                    return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType && (t.Assembly == s_StubAssembly || t.Assembly == typeof(object).Assembly)) return v;
            object n = t.IsValueType ? v : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, n, map);
            return n;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
