/*
 * Invisible UI Graphic: it clears every vertex the base class generates.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonExpand : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);
        vh.Clear();
    }
}
