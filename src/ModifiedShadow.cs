/*
 * Bridges Unity's mesh modifier to a list-based hook: ModifyMesh copies the graphic's triangle
 * stream into a pooled list, lets a subclass's ModifyVertices rewrite it, then rebuilds the mesh
 * from the result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ModifiedShadow : UnityEngine.UI.Shadow
{
    /// <summary>
    /// Modifies the mesh.
    /// </summary>
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        System.Collections.Generic.List<UIVertex> _vertexList = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(_vertexList);
        ModifyVertices(_vertexList);
        vh.Clear();
        vh.AddUIVertexTriangleStream(_vertexList);
        ListPool<UIVertex>.Release(_vertexList);
    }

    public virtual void ModifyVertices(List<UIVertex> verts)
    {
    }
}
