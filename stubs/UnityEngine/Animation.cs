// Plain stand-ins for Unity's ParticleSystem and Animator: they hold what they were told.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Nothing plays or animates: Play and Stop only set isPlaying, and Animator only stores
    /// parameters and triggers, which no state machine reads or clears as Unity's would.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            isPlaying = true;
            if (withChildren)
                foreach (var p in GetComponentsInChildren<ParticleSystem>())
                    if (p != this) p.isPlaying = true;
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
                foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> m_triggers = new HashSet<string>();
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

        public void SetTrigger(string name) { m_triggers.Add(name); }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) { object v; return m_params.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) { object v; return m_params.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public float GetFloat(string name) { object v; return m_params.TryGetValue(name, out v) ? (float)v : 0f; }
    }
}
