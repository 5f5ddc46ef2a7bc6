// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic, written for this project: the base of the visible
// UI elements. It keeps colour and raycast target and marks itself dirty when they change; no renderer
// rebuilds it, since nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color _color = Color.white;
        [SerializeField] bool _raycastTarget = true;
        [NonSerialized] bool _verticesDirty;
        [NonSerialized] bool _materialDirty;

        public virtual Color color
        {
            get { return _color; }
            set
            {
                if (_color == value) return;
                _color = value;
                SetVerticesDirty();
            }
        }

        /// <summary>Whether the element takes pointer raycasts.</summary>
        public virtual bool raycastTarget { get { return _raycastTarget; } set { _raycastTarget = value; } }

        /// <summary>The object's RectTransform (its Transform becomes one if it was a plain Transform).</summary>
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                return rt != null ? rt : gameObject.AddComponent<RectTransform>();
            }
        }

        // True while the geometry or the material waits for a rebuild (no renderer here clears them).
        internal bool VerticesDirty { get { return _verticesDirty; } }
        internal bool MaterialDirty { get { return _materialDirty; } }

        public virtual void SetAllDirty()
        {
            SetVerticesDirty();
            SetMaterialDirty();
        }
        public virtual void SetVerticesDirty() { if (IsActive()) _verticesDirty = true; }
        public virtual void SetMaterialDirty() { if (IsActive()) _materialDirty = true; }

        protected override void Awake()
        {
            base.Awake();
            // A UI element lives on a RectTransform, as the engine requires.
            if (!(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        /// <summary>Fills the vertex list with the element's quad (the old mesh path, kept for subclasses that override it).</summary>
        [Obsolete("Use OnPopulateMesh instead.", false)]
        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
            Rect r = rectTransform.rect;
            Color32 c = color;
            vbo.Add(Vertex(r.xMin, r.yMin, 0f, 0f, c));
            vbo.Add(Vertex(r.xMin, r.yMax, 0f, 1f, c));
            vbo.Add(Vertex(r.xMax, r.yMax, 1f, 1f, c));
            vbo.Add(Vertex(r.xMax, r.yMin, 1f, 0f, c));
        }

        static UIVertex Vertex(float x, float y, float u, float v, Color32 c)
        {
            UIVertex vert = UIVertex.simpleVert;
            vert.position = new Vector3(x, y, 0f);
            vert.uv0 = new Vector2(u, v);
            vert.color = c;
            return vert;
        }
    }

    /// <summary>A Graphic that a mask above it can clip (no masks are drawn here).</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
