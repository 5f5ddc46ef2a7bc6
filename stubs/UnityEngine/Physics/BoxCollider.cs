// Stand-in for UnityEngine.BoxCollider, written for this project: an oriented box that follows the transform's position, rotation and lossy scale.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        Vector3 _size = Vector3.one;

        internal override PhysicsShape WorldShape()
        {
            Transform t = transform;
            Vector3 half = ShapeMath.Abs(Vector3.Scale(_size, t.lossyScale)) * 0.5f;
            return PhysicsShape.Box(t.TransformPoint(_center), t.rotation, half);
        }
    }
}
