// Stand-in for UnityEngine.RectTransformUtility, written for this project: maps a screen point onto the plane
// of a RectTransform. With no camera the canvas is a screen-space overlay, where screen pixels are world units.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// The world point where the screen point meets the rect's plane. With a camera the ray goes through the
        /// camera and must meet the plane in front of it; false (and the zero vector) when it does not.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            if (rect == null) return false;
            Vector3 origin, direction;
            if (cam == null)
            {
                origin = new Vector3(screenPoint.x, screenPoint.y, 0f);
                direction = Vector3.forward;
            }
            else
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                origin = ray.origin;
                direction = ray.direction;
            }
            Vector3 planePoint = rect.position;
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(direction, normal);
            if (Mathf.Abs(denom) < 1e-6f) return false;
            float distance = Vector3.Dot(planePoint - origin, normal) / denom;
            if (cam != null && distance < 0f) return false;
            worldPoint = origin + direction * distance;
            return true;
        }
    }
}
