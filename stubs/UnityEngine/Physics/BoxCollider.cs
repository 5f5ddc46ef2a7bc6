// Stand-in for UnityEngine.BoxCollider, written for this project: an oriented box that follows the transform's position, rotation and lossy scale.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        Vector3 _size = Vector3.one;

        /// <summary>Centre of the box in the object's local space.</summary>
        public Vector3 center { get { return _center; } set { _center = value; } }
        /// <summary>Size of the box in the object's local space.</summary>
        public Vector3 size { get { return _size; } set { _size = value; } }

        internal override PhysicsShape WorldShape()
        {
            Transform t = transform;
            Vector3 half = ShapeMath.Abs(Vector3.Scale(_size, t.lossyScale)) * 0.5f;
            return PhysicsShape.Box(t.TransformPoint(_center), t.rotation, half);
        }
    }
}
