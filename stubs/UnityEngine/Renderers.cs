// Plain stand-ins for Unity's renderers (UnityEngine.Renderer and its kinds): they hold their materials and settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// Here this is true whenever the renderer is enabled and its object is active, whereas
        /// Unity's isVisible is true only while some camera actually renders it.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        // A renderer here starts with one blank material, as the prefab's would be.
        public Material[] sharedMaterials
        {
            get
            {
                if (m_materials == null) m_materials = new[] { new Material((Shader)null) { name = "Default-Material" } };
                return (Material[])m_materials.Clone();
            }
            set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>
        /// Reading materials here hands back the shared Material objects themselves, whereas Unity
        /// gives this renderer its own copies on first access.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }

        public Material sharedMaterial
        {
            get { var m = sharedMaterials; return m.Length > 0 ? m[0] : null; }
            set
            {
                var m = sharedMaterials;
                if (m.Length == 0) m = new Material[1];
                m[0] = value;
                m_materials = m;
            }
        }

        /// <summary>
        /// Like materials, this returns the shared material itself rather than a per-renderer copy
        /// as Unity does.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_positions = new List<Vector3>();
        public bool useWorldSpace = true;
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;

        public int positionCount
        {
            get { return m_positions.Count; }
            set
            {
                while (m_positions.Count < value) m_positions.Add(Vector3.zero);
                if (m_positions.Count > value) m_positions.RemoveRange(value, m_positions.Count - value);
            }
        }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f, endWidth = 1f;
        /// <summary>
        /// Nothing here ever adds trail points, so this count stays 0, whereas Unity's trail gains
        /// points as the object moves.
        /// </summary>
        public int positionCount { get; private set; }

        public void Clear() { positionCount = 0; }
    }
}
