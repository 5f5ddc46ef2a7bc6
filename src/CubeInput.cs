using UnityEngine;
using UnityEngine.EventSystems;

namespace CustomInput
{
    /// <summary>
    /// On-screen stick. Dragging on its object sets the shared direction: the drag's offset from
    /// the press point divided by Radius, at most length 1. Letting go, or the stick going away, sets it
    /// back to zero.
    /// </summary>
    public class CubeInput : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Drag distance in screen pixels that gives a full-length direction.
        /// </summary>
        public float Radius = 100f;

        private static Vector2 _axis;

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 offset = (eventData.position - eventData.pressPosition) / Radius;
            _axis = offset.sqrMagnitude > 1f ? offset.normalized : offset;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _axis = Vector2.zero;
        }

        private void OnDisable()
        {
            _axis = Vector2.zero;
        }

        /// <summary>
        /// The stick direction on the ground (screen x to world x, screen y to world z) times scale.
        /// For example a full drag to the right with scale 2 gives (2, 0, 0).
        /// </summary>
        public static Vector3 GetAxisDir(float scale)
        {
            return new Vector3(_axis.x, 0f, _axis.y) * scale;
        }
    }
}
