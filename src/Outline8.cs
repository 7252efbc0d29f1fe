/*
 * Outlines a UI graphic with eight tinted copies of its mesh, one at each neighbouring multiple of
 * effectDistance, and keeps the original appended last so it is drawn on top.
 */
using UnityEngine;
using System.Collections.Generic;

public class Outline8 : ModifiedShadow
{
    /// Create the outline for the mesh.
    /// <param name="verts">将要向量池数据.</param>
	public override void ModifyVertices(List<UIVertex> verts)
	{
		if (!IsActive())
		{
			return;
		}
		// Eight copies plus the original make 9 times the input count.
		int nCount = verts.Count * 9;
		if (verts.Capacity < nCount)
		{
			verts.Capacity = nCount;
		}
		
		int nVertexNum = verts.Count;
		int nAllVertNum = 0;
		for (int c = -1; c <= 1; c++)
		{
			for (int r = -1; r <= 1; r++)
			{
				if (c != 0 || r != 0)
				{
					int nFullVertNum = nAllVertNum + nVertexNum;
					ApplyShadow(verts, effectColor, nAllVertNum, nFullVertNum, effectDistance.x * c, effectDistance.y * r);
					nAllVertNum = nFullVertNum;
				}
			}
		}
	}
}
