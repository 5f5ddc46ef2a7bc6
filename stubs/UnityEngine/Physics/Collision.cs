// Stand-in for UnityEngine.Collision, RaycastHit, CollisionFlags and QueryTriggerInteraction, written for this project.
namespace UnityEngine
{
    /// <summary>Sides of a CharacterController that touched something during its last Move.</summary>
    [System.Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

    /// <summary>Whether a query reports trigger colliders: UseGlobal follows Physics.queriesHitTriggers.</summary>
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    /// <summary>What an OnCollisionEnter/Stay/Exit receiver is told about the other collider of the pair.</summary>
    public class Collision
    {
        readonly Collider _collider;
        readonly Rigidbody _rigidbody;

        internal Collision(Collider other, Rigidbody otherBody, Vector3 relativeVelocity)
        {
            _collider = other;
            _rigidbody = otherBody;
        }

        /// <summary>The transform of the hit body, or of the hit collider when it has no body.</summary>
        public Transform transform { get { return _rigidbody != null ? _rigidbody.transform : (_collider != null ? _collider.transform : null); } }
    }

    /// <summary>One hit of a ray or sphere cast.</summary>
    public struct RaycastHit
    {
        Vector3 _point;
        Vector3 _normal;
        float _distance;
        Collider _collider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            _collider = collider;
            _point = point;
            _normal = normal;
            _distance = distance;
        }

        /// <summary>Contact point in world space (zero for a sphere cast that started overlapping the collider).</summary>
        public Vector3 point { get { return _point; } set { _point = value; } }
        /// <summary>Surface normal at the contact.</summary>
        public Vector3 normal { get { return _normal; } set { _normal = value; } }
        /// <summary>Distance travelled from the cast's origin to the contact.</summary>
        public float distance { get { return _distance; } set { _distance = value; } }
        /// <summary>The transform of the hit body, or of the hit collider when it has no body.</summary>
        public Transform transform
        {
            get
            {
                if (_collider == null) return null;
                Rigidbody rb = _collider.attachedRigidbody;
                return rb != null ? rb.transform : _collider.transform;
            }
        }
    }
}
