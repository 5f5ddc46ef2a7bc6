// Stand-in for UnityEngine.CapsuleCollider, written for this project: a capsule along a local axis (0 X, 1 Y, 2 Z) that follows the transform.
namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        float _radius = 0.5f;
        float _height = 2f;
        int _direction = 1;

        internal override PhysicsShape WorldShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            int axis = _direction < 0 || _direction > 2 ? 1 : _direction;
            float axisScale = System.Math.Abs(s[axis]);
            float radiusScale = MaxAbs(s[(axis + 1) % 3], s[(axis + 2) % 3]);
            float r = _radius * radiusScale;
            float h = Mathf.Max(_height * axisScale, 2f * r);
            Vector3 local = Vector3.zero;
            local[axis] = 1f;
            Vector3 dir = t.rotation * local;
            Vector3 c = t.TransformPoint(_center);
            float half = h * 0.5f - r;
            return PhysicsShape.Capsule(c - dir * half, c + dir * half, r);
        }
    }
}
