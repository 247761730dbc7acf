// Plain stand-ins for Unity's art assets (Texture, Texture2D, Material, Shader, Font, Sprite, AudioClip, Mesh): values held, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is decoded or drawn: textures keep the sizes set on them, Shader.Find never fails,
    /// and materials keep their properties in a dictionary keyed by name.
    /// </summary>
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>
        /// Returns true for any non-empty bytes and leaves width and height as they were, where
        /// Unity decodes the image and resizes the texture.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public void Apply() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        public int maximumLOD { get; set; } = -1;
        public int renderQueue { get; internal set; } = 2000;

        // Every shader name is found (the shaders are art and not here).
        public static Shader Find(string name)
        {
            lock (s_shaders)
            {
                Shader s;
                if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
                return s;
            }
        }

        /// <summary>
        /// Uses string.GetHashCode, so these are not Unity's IDs, and two names may share one.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        int m_renderQueue = -1;

        internal Material() { name = ""; }

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_renderQueue = source.m_renderQueue;
            foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        // -1 means the shader's queue, as in Unity.
        public int renderQueue
        {
            get { return m_renderQueue >= 0 ? m_renderQueue : shader != null ? shader.renderQueue : 2000; }
            set { m_renderQueue = value; }
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        // The properties a material here has: the main ones and any set on it.
        public bool HasProperty(string propertyName)
        {
            return propertyName == "_MainTex" || propertyName == "_Color" || m_props.ContainsKey(propertyName);
        }

        T Get<T>(string key, T fallback) { object v; return m_props.TryGetValue(key, out v) && v is T ? (T)v : fallback; }

        public void SetInt(string name, int value) { m_props[name] = (float)value; }
        public int GetInt(string name) { return (int)Get(name, 0f); }
        public void SetFloat(string name, float value) { m_props[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetColor(string name, Color value) { m_props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetVector(string name, Vector4 value) { m_props[name] = value; }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetTexture(string name, Texture value) { m_props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        /// <summary>
        /// Offset and scale have their own keys, so GetVector on the _ST name does not see them as
        /// it does in Unity.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { m_props[name + "_ST.offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_props[name + "_ST.scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST.scale", Vector2.one); }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public Material material { get; set; }
        public bool dynamic { get { return true; } }
    }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
        public Texture2D texture { get; set; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public Vector3[] normals = new Vector3[0];

        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; normals = new Vector3[0]; }
        /// <summary>
        /// Both do nothing; Unity computes normals and bounds from the vertices.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;

        // As Unity: asking for the mesh of an empty filter gives it a new one.
        public Mesh mesh
        {
            get { if (m_mesh == null) m_mesh = new Mesh { name = name + " Instance" }; return m_mesh; }
            set { m_mesh = value; }
        }

        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; font = other.font; }
    }
}
