// Plain stand-in for Unity's UnityEngine.WWW: reads file:// addresses and plain paths from disk on a background task.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_url;
        volatile bool m_done;
        byte[] m_bytes;
        string m_error;
        AssetBundle m_bundle;

        public WWW(string url)
        {
            m_url = url;
            Task.Run(() => Load());
        }

        void Load()
        {
            try
            {
                string path = m_url ?? "";
                if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) path = new Uri(path).LocalPath;
                else if (path.Contains("://"))
                {
                    m_error = "Cannot connect to destination host";
                    return;
                }
                if (!File.Exists(path))
                {
                    m_error = "Couldn't open file " + path;
                    return;
                }
                m_bytes = File.ReadAllBytes(path);
            }
            catch (Exception e) { m_error = e.Message; }
            finally { m_done = true; }
        }

        public override bool keepWaiting { get { return !m_done; } }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// This jumps from 0 to 1 on completion; Unity reports the progress in between.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public string url { get { return m_url; } }
        public string error { get { return m_done ? m_error : null; } }

        public byte[] bytes
        {
            get
            {
                if (!m_done) throw new UnityException("WWW is not ready downloading yet");
                return m_bytes ?? new byte[0];
            }
        }

        public string text
        {
            get
            {
                var b = bytes;
                var s = Encoding.UTF8.GetString(b);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // The bundle made of the downloaded bytes; null when the download failed.
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_done) throw new UnityException("WWW is not ready downloading yet");
                if (m_bundle == null && m_error == null && m_bytes != null)
                    m_bundle = new AssetBundle(m_bytes, Path.GetFileNameWithoutExtension(m_url));
                return m_bundle;
            }
        }

        public void Dispose() { m_bytes = null; }
    }
}
