// Stand-in for UnityEngine.SphereCollider, written for this project: a sphere whose radius grows with the largest axis of the lossy scale.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        float _radius = 0.5f;

        /// <summary>Radius in the object's local space.</summary>
        public float radius { get { return _radius; } set { _radius = value; } }

        internal override PhysicsShape WorldShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float scale = MaxAbs(MaxAbs(s.x, s.y), s.z);
            return PhysicsShape.Sphere(t.TransformPoint(_center), _radius * scale);
        }
    }
}
