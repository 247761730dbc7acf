// Plain stand-in for the part of Unity's prefab loader that code relies on: serialized fields get values.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Filler
    {
        internal const int MaxDepth = 6;
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        // The game's serialized fields of a new component, base class first.
        internal static List<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && !IsStandIn(t); t = t.BaseType) chain.Insert(0, t);
            var result = new List<FieldInfo>();
            foreach (var t in chain)
                foreach (var f in t.GetFields(Flags))
                    if (IsSerialized(f)) result.Add(f);
            return result;
        }

        internal static void Fill(Component c, int depth)
        {
            Views.ApplyArrays(c, depth);
            foreach (var f in Fields(c.GetType()))
            {
                if (c.m_destroyed) return;
                if (f.GetValue(c) != null) continue;
                var v = Views.IsPrefabField(c.GetType(), f) ? Prefab(f.FieldType, f.Name, depth) : Make(c, f.FieldType, f.Name, depth);
                if (v != null) f.SetValue(c, v);
            }
            if (!c.m_destroyed) Views.ApplyJoins(c);
        }

        // A prefab asset: a root of its own that is not in the scene, so none of its scripts runs.
        static object Prefab(Type ft, string name, int depth)
        {
            if (depth >= MaxDepth || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract || ft.IsInterface) return null;
            var go = new GameObject(name, true);
            if (ft == typeof(GameObject)) return go;
            if (ft == typeof(Transform)) return go.m_transform;
            int saved = Runtime.s_fillDepth;
            Runtime.s_fillDepth = depth + 1;
            try { return go.AddComponent(ft); }
            finally { Runtime.s_fillDepth = saved; }
        }

        internal static object Make(Component owner, Type ft, string name, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft == typeof(GameObject)) return depth < MaxDepth ? Child(owner, name) : null;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract || ft.IsInterface) return null;
                // Unity leaves an unassigned reference field null. Here a component field takes
                // the first match on the owner or any of its parents, Transform excepted, or else
                // a new child named after the field, until MaxDepth is reached.
                if (ft != typeof(Transform))
                    for (var t = owner.transform; t != null; t = t.m_parent)
                    {
                        var found = t.m_gameObject.GetComponent(ft);
                        if (found != null) return found;
                    }
                if (depth >= MaxDepth) return null;
                var child = Child(owner, name);
                if (ft == typeof(Transform)) return child.m_transform;
                int saved = Runtime.s_fillDepth;
                Runtime.s_fillDepth = depth + 1;
                try { return child.AddComponent(ft); }
                finally { Runtime.s_fillDepth = saved; }
            }
            if (ft.IsValueType || ft.IsAbstract || ft.IsInterface || typeof(Delegate).IsAssignableFrom(ft) || typeof(Object).IsAssignableFrom(ft)) return null;
            if (ft.Namespace != null && (ft.Namespace == "System" || ft.Namespace.StartsWith("System."))) return null;
            if (ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(ft);
            return null;
        }

        static GameObject Child(Component owner, string name)
        {
            // A bare object that a view's path already made there is the field's.
            var parent = Views.ParentOf(owner, name);
            var made = parent.Find(name);
            if (made != null && made.m_gameObject.m_components.Count == 1) return made.m_gameObject;
            var go = new GameObject(name);
            go.m_transform.SetParent(parent, false);
            return go;
        }
    }
}
