/*
 * A UI Graphic that emits no vertices, so it draws nothing but still stands as a Graphic for UI
 * raycasts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NoDrawingRayCast : Graphic
{
    /// <summary>
    /// Both dirty calls return at once, so no material or vertex rebuild is ever queued.
    /// </summary>
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    protected override void OnFillVBO(List<UIVertex> vbo)
    {
        vbo.Clear();
    }
}
