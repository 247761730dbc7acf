// Plain stand-in for Unity's player loop: the world's objects, script messages, destroys, coroutines, timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        const double Eps = 1e-6;
        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> s_invokes = new List<InvokeTimer>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<double, Object>> s_delayedDestroy = new List<KeyValuePair<double, Object>>();
        internal static int s_fillDepth;
        static int s_filling;
        static readonly List<MonoBehaviour> s_waking = new List<MonoBehaviour>();
        internal static bool s_inFrame;

        sealed class InvokeTimer
        {
            public MonoBehaviour target;
            public string method;
            public MethodInfo info;
            public double due;
            public double rate;
        }

        // ---- the object tree ----

        internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }
        internal static int RootIndex(GameObject go) { return s_roots.IndexOf(go); }
        internal static List<GameObject> Roots() { return new List<GameObject>(s_roots); }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            var result = new List<GameObject>();
            foreach (var r in s_roots) Walk(r, result);
            return result;
        }

        static void Walk(GameObject go, List<GameObject> result)
        {
            if (go.m_destroyed) return;
            result.Add(go);
            foreach (var c in go.m_transform.m_children) Walk(c.m_gameObject, result);
        }

        internal static List<Object> FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { result.Add(go); continue; }
                foreach (var c in go.m_components)
                    if (type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }

        // ---- components and script messages ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || go.m_destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            // DisallowMultipleComponent is not checked here, so a second such component is added,
            // whereas Unity refuses it.
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            var added = new List<Component>();
            Component main;
            try { main = Create(go, type, added); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                main = null;
            }
            // As a prefab or scene loads: its whole tree is filled before any of its scripts wakes,
            // the outermost first.
            foreach (var c in added)
            {
                var mb = c as MonoBehaviour;
                if (mb != null) s_waking.Add(mb);
            }
            s_filling++;
            try { foreach (var c in added) Filler.Fill(c, s_fillDepth); }
            finally { s_filling--; }
            if (s_filling > 0) return main;
            var waking = s_waking.ToArray();
            s_waking.Clear();
            foreach (var mb in waking) Refresh(mb);
            return main;
        }

        static Component Create(GameObject go, Type type, List<Component> added)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && req != typeof(Transform) && go.GetComponent(req) == null && !req.IsAbstract)
                        Create(go, req, added);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            added.Add(c);
            return c;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.m_components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_behaviours.Add(mb);
                s_pendingStart.Add(mb);
            }
        }

        // Brings a script's state in line with its object's activity: Awake once when first active, then OnEnable/OnDisable.
        internal static void Refresh(MonoBehaviour b)
        {
            if (b.m_destroyed || b.m_gameObject == null) return;
            bool active = b.m_gameObject.activeInHierarchy;
            if (active && !b.m_awoken)
            {
                b.m_awoken = true;
                Messages.Call(b, "Awake");
                if (b.m_destroyed) return;
                active = b.m_gameObject.activeInHierarchy;
            }
            bool should = active && b.m_enabled && b.m_awoken;
            if (should != b.m_enabledState)
            {
                b.m_enabledState = should;
                Messages.Call(b, should ? "OnEnable" : "OnDisable");
            }
            if (!b.m_gameObject.activeInHierarchy && b.m_coroutines.Count > 0) StopAllCoroutines(b);
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive) return;
            RefreshTree(go);
        }

        static void RefreshTree(GameObject go)
        {
            if (go.m_destroyed) return;
            foreach (var c in go.m_components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null) Refresh(mb);
            }
            foreach (var child in go.m_transform.m_children.ToArray()) RefreshTree(child.m_gameObject);
        }

        // ---- destroying ----

        internal static void Destroy(Object o, float t)
        {
            if ((object)o == null || o.m_destroyed) return;
            if (t > 0f) s_delayedDestroy.Add(new KeyValuePair<double, Object>(Time.s_time + t, o));
            else if (!s_pendingDestroy.Contains(o)) s_pendingDestroy.Add(o);
        }

        internal static void DestroyImmediate(Object o)
        {
            if ((object)o == null || o.m_destroyed) return;
            var go = o as GameObject;
            if (go != null) { DestroyGameObject(go, true); return; }
            var c = o as Component;
            if (c != null)
            {
                if (c is Transform) { Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead."); return; }
                DestroyComponent(c);
                if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
                return;
            }
            o.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go, bool top)
        {
            if (go.m_destroyed) return;
            foreach (var c in go.m_components.ToArray())
                if (!(c is Transform)) DestroyComponent(c);
            foreach (var child in go.m_transform.m_children.ToArray()) DestroyGameObject(child.m_gameObject, false);
            go.m_destroyed = true;
            go.m_transform.m_destroyed = true;
            if (top)
            {
                var p = go.m_transform.m_parent;
                if (p != null) p.m_children.Remove(go.m_transform);
                else s_roots.Remove(go);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_enabledState)
                {
                    mb.m_enabledState = false;
                    Messages.Call(mb, "OnDisable");
                }
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
                if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
                CancelInvoke(mb, null);
                StopAllCoroutines(mb);
            }
            c.m_destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).m_gameObject;
            if (go == null) return;
            // A child object marks its whole root hierarchy as kept here, whereas Unity keeps only
            // root objects and only warns for a child.
            go.m_transform.root.m_gameObject.m_dontDestroy = true;
        }

        static void RunDestroys()
        {
            for (int i = 0; i < s_delayedDestroy.Count; i++)
            {
                if (s_delayedDestroy[i].Key > Time.s_time + Eps) continue;
                var o = s_delayedDestroy[i].Value;
                s_delayedDestroy.RemoveAt(i--);
                if (!s_pendingDestroy.Contains(o)) s_pendingDestroy.Add(o);
            }
            while (s_pendingDestroy.Count > 0)
            {
                var o = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                DestroyImmediate(o);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.m_destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            s_coroutines.Add(co);
            owner.m_coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { co.stack.Push(nested); continue; }
                co.wait = y;
                var ws = y as WaitForSeconds;
                if (ws != null) co.resumeAt = Time.s_time + ws.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            var y = co.wait;
            if (y == null) return true;
            if (y is WaitForSeconds) return Time.s_time + Eps >= co.resumeAt;
            var c = y as Coroutine;
            if (c != null) return c.done;
            var cy = y as CustomYieldInstruction;
            if (cy != null) return !cy.keepWaiting;
            // Any other yielded value, WaitForEndOfFrame included, resumes here on the next
            // frame's coroutine pass, whereas Unity resumes WaitForEndOfFrame at the end of the
            // same frame.
            return true;
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            s_coroutines.Remove(co);
            if (co.owner != null) co.owner.m_coroutines.Remove(co);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine c)
        {
            foreach (var co in owner.m_coroutines.ToArray())
                if (ReferenceEquals(co, c) || (routine != null && ReferenceEquals(co.routine, routine))) Finish(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in owner.m_coroutines.ToArray()) Finish(co);
        }

        static void RunCoroutines()
        {
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.done || co.lastFrame == Time.frameCount) continue;
                if (co.owner.m_destroyed || !co.owner.m_gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co)) Advance(co);
            }
        }

        // ---- Invoke timers ----

        internal static void Invoke(MonoBehaviour target, string method, float time, float rate)
        {
            var info = Messages.FindMethod(target.GetType(), method, null, false);
            if (info == null || info.GetParameters().Length != 0)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_invokes.Add(new InvokeTimer { target = target, method = method, info = info, due = Time.s_time + Math.Max(0f, time), rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(t => ReferenceEquals(t.target, target) && (method == null || t.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            foreach (var t in s_invokes)
                if (ReferenceEquals(t.target, target) && (method == null || t.method == method)) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (var t in s_invokes.ToArray())
            {
                int guard = 0;
                while (s_invokes.Contains(t) && t.due <= Time.s_time + Eps && guard++ < 1000)
                {
                    if (t.target.m_destroyed) { s_invokes.Remove(t); break; }
                    if (t.rate < 0) s_invokes.Remove(t);
                    else t.due += t.rate > 0 ? t.rate : Engine.FrameTime;
                    Messages.Invoke(t.target, t.info, null);
                }
            }
        }

        // ---- the frame ----

        static void RunStarts()
        {
            for (int pass = 0; pass < 16 && s_pendingStart.Count > 0; pass++)
            {
                bool any = false;
                foreach (var b in s_pendingStart.ToArray())
                {
                    if (b.m_destroyed) { s_pendingStart.Remove(b); continue; }
                    if (!b.m_enabledState || b.m_started) continue;
                    s_pendingStart.Remove(b);
                    b.m_started = true;
                    any = true;
                    var r = Messages.Call(b, "Start");
                    var e = r as IEnumerator;
                    if (e != null && !b.m_destroyed && b.m_gameObject.activeInHierarchy) StartCoroutine(b, e);
                }
                if (!any) break;
            }
        }

        static void RunUpdates(string message)
        {
            s_behaviours.RemoveAll(b => b.m_destroyed);
            foreach (var b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.m_enabledState && b.m_started) Messages.Call(b, message);
        }

        internal static void Step()
        {
            s_inFrame = true;
            try
            {
                Time.Advance(Engine.FrameTime);
                RunStarts();
                // This step sends scripts only Update and LateUpdate, whereas Unity's player loop
                // also sends FixedUpdate on its own fixed timestep.
                RunUpdates("Update");
                RunCoroutines();
                RunInvokes();
                RunUpdates("LateUpdate");
                RunDestroys();
            }
            finally { s_inFrame = false; }
            SceneManagement.SceneManager.RunPendingLoad();
        }

        // Destroys every object not kept with DontDestroyOnLoad (or every one).
        internal static void ClearScene(bool all)
        {
            foreach (var go in s_roots.ToArray())
                if (all || !go.m_dontDestroy) DestroyImmediate(go);
        }

        internal static void Reset()
        {
            ClearScene(true);
            s_roots.Clear();
            s_behaviours.Clear();
            s_pendingStart.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_pendingDestroy.Clear();
            s_delayedDestroy.Clear();
            s_fillDepth = 0;
            s_filling = 0;
            s_waking.Clear();
        }
    }
}
