// Stand-in for UnityEngine.Canvas, RenderMode and CanvasGroup, written for this project: the root of a UI
// tree and the group settings that fade it and stop it taking touches; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] RenderMode _renderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] Camera _worldCamera;

        /// <summary>Screen-space overlay (screen point = world point) or drawn through worldCamera.</summary>
        public RenderMode renderMode { get { return _renderMode; } set { _renderMode = value; } }
        public Camera worldCamera { get { return _worldCamera; } set { _worldCamera = value; } }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float _alpha = 1f;
        [SerializeField] bool _interactable = true;
        [SerializeField] bool _blocksRaycasts = true;

        /// <summary>Opacity of everything under the group, from 0 to 1.</summary>
        public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
        /// <summary>When false, no control under the group can be used.</summary>
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        /// <summary>When false, touches pass through everything under the group.</summary>
        public bool blocksRaycasts { get { return _blocksRaycasts; } set { _blocksRaycasts = value; } }
    }
}
