// Stand-in for UnityEngine.Collider, written for this project: the base of every 3D collider, with its own enabled flag, trigger flag, attached body and world-space queries.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        bool _enabled = true;
        bool _isTrigger;

        protected Collider() { PhysicsWorld.Register(this); }

        /// <summary>A disabled collider takes part in no query, trigger or collision.</summary>
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                if (_gameObject == null) return null;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>World-space axis-aligned box around the collider.</summary>
        public Bounds bounds { get { return WorldShape().GetBounds(); } }

        /// <summary>The point of the collider closest to position; a position inside is returned unchanged.</summary>
        public Vector3 ClosestPoint(Vector3 position) { return WorldShape().ClosestPoint(position); }

        /// <summary>The point of the collider's bounds closest to position.</summary>
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        /// <summary>The collider's shape in world space (position, rotation and lossy scale applied).</summary>
        internal abstract PhysicsShape WorldShape();

        /// <summary>Enabled, not destroyed, on an active object of a scene.</summary>
        internal bool IsLive { get { return !_destroyed && _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }

        internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }
    }
}
