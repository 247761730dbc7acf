// Plain stand-in for Unity's script messaging: methods found by name through reflection (private ones too).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name with no or one parameter, the most derived first.
        static MethodInfo[] Methods(Type type, string name)
        {
            var key = (type, name);
            lock (s_cache)
            {
                MethodInfo[] found;
                if (s_cache.TryGetValue(key, out found)) return found;
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (var m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                found = list.ToArray();
                s_cache[key] = found;
                return found;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
        {
            var ms = Methods(type, name);
            if (hasValue)
            {
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length != 1) continue;
                    var pt = ps[0].ParameterType;
                    if (value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(value)) return m;
                }
            }
            foreach (var m in ms)
                if (m.GetParameters().Length == 0) return m;
            return ms.Length > 0 ? ms[0] : null;
        }

        // Calls a message the engine sends (Awake, Start, Update...); a missing method is no error.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            foreach (var m in Methods(b.GetType(), name))
                if (m.GetParameters().Length == args.Length)
                    return Invoke(b, m, args.Length == 0 ? null : args);
            return null;
        }

        // Runs a script's method; an exception is logged as Unity does and the loop goes on.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        // scope 0: the object; 1: it and its children; 2: it and its parents. Inactive objects get nothing.
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, int scope)
        {
            var targets = new List<GameObject>();
            if (scope == 2) for (var t = go.m_transform; t != null; t = t.m_parent) targets.Add(t.m_gameObject);
            else if (scope == 1) Collect(go, targets);
            else targets.Add(go);
            bool received = false;
            foreach (var target in targets)
            {
                if (!target.activeInHierarchy) continue;
                foreach (var c in target.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.m_destroyed) continue;
                    var m = FindMethod(c.GetType(), name, value, hasValue);
                    if (m == null) continue;
                    received = true;
                    var n = m.GetParameters().Length;
                    if (n == 1 && !hasValue)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
                        continue;
                    }
                    Invoke(c, m, n == 1 ? new[] { value } : null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.m_transform.m_children) Collect(c.m_gameObject, list);
        }
    }
}
