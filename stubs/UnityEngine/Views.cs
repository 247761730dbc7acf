// Plain stand-in for what a Unity prefab joins that no code does, read from a view file per
// component class (Resources/Views/<Class>.view), one join a line:
//   btnStroke OnStrokeDragon    a click on object btnStroke runs that public method of the component
//   cells 7                     array or list field cells holds 7 elements (children cells0...)
//   cells0 tag=1                a serialized value of a component on object cells0
//   water localScale=800,1,800  the scale of object water
//   selected active=false       object selected starts inactive
//   listView +BoxCollider       object listView carries that component
//   itemPrefab prefab           field itemPrefab holds a prefab asset (not in the scene)
//   bgs/npc                     the object path exists; where npc is a field (or an array's
//                               element), its object is placed there
// An object is the field of that name, else the child path ("." the component's own), else a new child.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Views
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, string[][]> s_views = new Dictionary<Type, string[][]>();

        static string[][] Lines(Type type)
        {
            lock (s_views)
            {
                string[][] lines;
                if (s_views.TryGetValue(type, out lines)) return lines;
                var result = new List<string[]>();
                var file = Path.Combine(Resources.Folder, "Views", type.Name + ".view");
                if (File.Exists(file))
                    foreach (var raw in File.ReadAllLines(file))
                    {
                        int hash = raw.IndexOf('#');
                        var parts = (hash >= 0 ? raw.Substring(0, hash) : raw).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length > 0) result.Add(parts);
                    }
                return s_views[type] = result.ToArray();
            }
        }

        // A field the prefab points at another prefab asset with: named so, or by a view's line.
        internal static bool IsPrefabField(Type owner, FieldInfo f)
        {
            string n = f.Name.ToLowerInvariant();
            if (n.Contains("prefab") || n.Contains("template")) return true;
            foreach (var l in Lines(owner))
                if (l.Length == 2 && l[0] == f.Name && l[1] == "prefab") return true;
            return false;
        }

        // Before the filler: arrays of the view's lengths.
        internal static void ApplyArrays(Component c, int depth)
        {
            int n;
            foreach (var l in Lines(c.GetType()))
            {
                if (l.Length != 2 || !int.TryParse(l[1], out n)) continue;
                var f = Field(c.GetType(), l[0]);
                if (f == null) continue;
                bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                if (!f.FieldType.IsArray && !list) continue;
                var et = list ? f.FieldType.GetGenericArguments()[0] : f.FieldType.GetElementType();
                var arr = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++) arr.SetValue(Filler.Make(c, et, l[0] + i, depth), i);
                f.SetValue(c, list ? Activator.CreateInstance(f.FieldType, arr) : arr);
            }
        }

        // After the filler: paths, components and clicks.
        internal static void ApplyJoins(Component c)
        {
            foreach (var l in Lines(c.GetType()))
            {
                int n;
                if (l.Length == 2 && (l[1] == "prefab" || int.TryParse(l[1], out n))) continue;
                var go = Object(c, l[0]);
                if (go == null || l.Length < 2) continue;
                int eq = l[1].IndexOf('=');
                if (eq > 0 && l[1].StartsWith("localScale="))
                {
                    var v = Array.ConvertAll(l[1].Substring(eq + 1).Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
                    go.transform.localScale = new Vector3(v[0], v[1], v[2]);
                    continue;
                }
                if (l[1] == "active=false")
                {
                    go.SetActive(false);
                    continue;
                }
                if (eq > 0)
                {
                    foreach (var comp in go.m_components)
                    {
                        var vf = Field(comp.GetType(), l[1].Substring(0, eq));
                        if (vf != null) { vf.SetValue(comp, Convert.ChangeType(l[1].Substring(eq + 1), vf.FieldType)); break; }
                    }
                    continue;
                }
                if (l[1].StartsWith("+"))
                {
                    var t = FindType(l[1].Substring(1));
                    if (t != null && go.GetComponent(t) == null) go.AddComponent(t);
                    continue;
                }
                var mb = c as MonoBehaviour;
                var button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
                if (mb != null) button.onClick.Add(new EventDelegate(mb, l[1]));
            }
        }

        static GameObject Object(Component c, string path)
        {
            var f = Field(c.GetType(), path);
            if (f != null)
            {
                var v = f.GetValue(c);
                if (v is GameObject) return (GameObject)v;
                if (v is Component) return ((Component)v).m_gameObject;
            }
            if (path == ".") return c.m_gameObject;
            var t = c.transform;
            foreach (var part in path.Split('/'))
            {
                var next = t.Find(part);
                if (next == null)
                {
                    var child = new GameObject(part);
                    child.m_transform.SetParent(t, false);
                    next = child.m_transform;
                }
                t = next;
            }
            return t.m_gameObject;
        }

        // Where a field's object (or an array's element) goes: under the path of a line
        // "a/b/name", else under the component's object.
        internal static Transform ParentOf(Component c, string name)
        {
            foreach (var l in Lines(c.GetType()))
            {
                int slash = l[0].LastIndexOf('/');
                if (l.Length != 1 || slash < 0 || l[0].Substring(slash + 1) != name) continue;
                return Object(c, l[0].Substring(0, slash)).m_transform;
            }
            return c.transform;
        }

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null && !Filler.IsStandIn(t); t = t.BaseType)
            {
                var f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            return null;
        }
    }
}
