// Stand-in for UnityEngine.UIVertex, written for this project: one vertex of a UI element's mesh.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;

        /// <summary>A white vertex at the origin facing the viewer.</summary>
        public static UIVertex simpleVert
        {
            get
            {
                UIVertex v = new UIVertex();
                v.position = Vector3.zero;
                v.normal = Vector3.back;
                v.color = new Color32(255, 255, 255, 255);
                v.uv0 = Vector2.zero;
                return v;
            }
        }
    }
}
