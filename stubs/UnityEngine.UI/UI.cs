// Stand-in for UnityEngine.UI (Graphic, Text, Image, Shadow, VertexHelper) and UnityEngine's
// UIVertex: the graphics hold what the scripts set, and the mesh effect members work for real on a
// VertexHelper's triangle list.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>There is no renderer here to rebuild the mesh for.</summary>
        public void SetVerticesDirty() { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        private float fill = 1;
        /// <summary>Kept within 0 to 1, as in Unity.</summary>
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }

    /// <summary>Holds a mesh as a list of triangles, three vertices each.</summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }
        public void Clear() => vertices.Clear();
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => vertices.AddRange(verts);
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
        protected Graphic graphic => GetComponent<Graphic>();
        public bool IsActive() => isActiveAndEnabled;

        public virtual void ModifyMesh(VertexHelper vh) { }

        /// <summary>
        /// Adds a copy of the vertices from start to end, then moves the originals by (x, y) and gives
        /// them the colour, so the unmoved copies are drawn over them.
        /// </summary>
        protected void ApplyShadow(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex vertex = verts[i];
                verts.Add(vertex);
                vertex.position = new Vector3(vertex.position.x + x, vertex.position.y + y, vertex.position.z);
                vertex.color = color;
                verts[i] = vertex;
            }
        }
    }
}
