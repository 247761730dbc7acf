// Plain stand-in for Unity's Object.Instantiate: a deep copy of a hierarchy whose inside references point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate deep-copies a GameObject hierarchy. Any reference that points inside the copied
    /// tree is redirected to its copy; references to outside objects are kept as they are.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).m_gameObject;
            if (srcGo == null)
            {
                var copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(srcGo, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            var rt = root.m_transform;
            if (parent != null)
            {
                rt.m_parent = parent;
                parent.m_children.Add(rt);
                if (worldStays && pos == null)
                {
                    rt.position = srcGo.m_transform.position;
                    rt.rotation = srcGo.m_transform.rotation;
                }
            }
            else Runtime.AddRoot(root);
            if (pos != null) rt.position = pos.Value;
            if (rot != null) rt.rotation = rot.Value;
            foreach (var p in pairs)
                Runtime.Attach(p.Value.m_gameObject, p.Value);
            foreach (var p in pairs)
            {
                var mb = p.Value as MonoBehaviour;
                if (mb != null) Runtime.Refresh(mb);
            }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, true);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            var t = go.m_transform;
            t.localPosition = src.m_transform.localPosition;
            t.localRotation = src.m_transform.localRotation;
            t.localScale = src.m_transform.localScale;
            map[src] = go;
            map[src.m_transform] = t;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = copy;
                copy.m_gameObject = go;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in src.m_transform.m_children)
            {
                if (child.m_gameObject.m_destroyed) continue;
                var cc = CloneTree(child.m_gameObject, map, pairs);
                cc.m_isAsset = false;
                cc.m_transform.m_parent = t;
                t.m_children.Add(cc.m_transform);
            }
            go.m_isAsset = false;
            return go;
        }

        // Game classes keep what Unity serializes; the stand-ins' own classes keep all their fields. No
        // delegate is serialized: an EventDelegate is kept in its target-and-method form only.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            var b = src as Behaviour;
            if (b != null) ((Behaviour)dst).m_enabled = b.m_enabled;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool all = Filler.IsStandIn(t);
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType) || (!all && !Filler.IsSerialized(f))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            var ed = v as EventDelegate;
            if (ed != null) return ed.mTarget == null ? null : new EventDelegate((MonoBehaviour)Remap(ed.mTarget, map), ed.mMethodName);
            var arr = v as Array;
            if (arr != null && arr.Rank == 1)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) if (!(e is EventDelegate) || ((EventDelegate)e).mTarget != null) list.Add(Remap(e, map));
                return list;
            }
            // Any other reference, such as an instance of a [Serializable] class, is shared by the
            // original and the copy here, while Unity's Instantiate gives the copy its own
            // instance.
            return v;
        }
    }
}
