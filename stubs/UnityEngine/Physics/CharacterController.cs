// Stand-in for UnityEngine.CharacterController, written for this project: an upright capsule collider moved by Move, which stops at (and slides along) the non-trigger colliders in its way.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class CharacterController : Collider
    {
        float _radius = 0.5f;
        float _height = 2f;
        Vector3 _center = Vector3.zero;
        float _slopeLimit = 45f;
        float _minMoveDistance = 0.001f;
        bool _detectCollisions = true;
        [NonSerialized] Vector3 _velocity;
        [NonSerialized] CollisionFlags _collisionFlags;

        public float radius { get { return _radius; } set { _radius = value; } }
        /// <summary>When false, other controllers and bodies pass through this one.</summary>
        public bool detectCollisions { get { return _detectCollisions; } set { _detectCollisions = value; } }
        /// <summary>Velocity of the last Move (distance actually covered over the frame time).</summary>
        public Vector3 velocity { get { return _velocity; } }

        internal override PhysicsShape WorldShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float r = _radius * MaxAbs(s.x, s.z);
            float h = Mathf.Max(_height * Math.Abs(s.y), 2f * r);
            Vector3 c = t.TransformPoint(_center);
            float half = h * 0.5f - r;
            return PhysicsShape.Capsule(c - Vector3.up * half, c + Vector3.up * half, r);
        }

        /// <summary>
        /// Moves by motion, stopping at non-trigger colliders in the way and sliding along them. Returns which sides touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!IsLive) return CollisionFlags.None;
            Transform t = transform;
            Vector3 start = t.position;
            CollisionFlags flags = CollisionFlags.None;
            if (motion.magnitude < _minMoveDistance) motion = Vector3.zero;

            PhysicsShape baseShape = WorldShape();
            float stepLength = Mathf.Max(baseShape.Radius * 0.5f, 0.05f);
            int steps = Mathf.Clamp(Mathf.CeilToInt(motion.magnitude / stepLength), 1, 64);
            Vector3 step = motion / steps;

            Bounds sweep = baseShape.GetBounds();
            Bounds end = baseShape.Translated(motion).GetBounds();
            sweep.Encapsulate(end);
            sweep.Expand(0.1f);
            List<PhysicsShape> obstacles = new List<PhysicsShape>();
            int layer = gameObject.layer;
            Rigidbody ownBody = attachedRigidbody;
            foreach (Collider other in PhysicsWorld.LiveColliders())
            {
                if (other == this || other.isTrigger) continue;
                if (Physics.GetIgnoreLayerCollision(layer, other.gameObject.layer)) continue;
                PhysicsShape shape = other.WorldShape();
                if (!shape.GetBounds().Intersects(sweep)) continue;
                if (other.transform.IsChildOf(t)) continue;
                if (ownBody != null && other.attachedRigidbody == ownBody) continue;
                CharacterController cc = other as CharacterController;
                if (cc != null && !cc._detectCollisions) continue;
                obstacles.Add(shape);
            }

            float groundY = Mathf.Cos(_slopeLimit * Mathf.Deg2Rad) - 1e-4f;
            Vector3 offset = Vector3.zero;
            // The capsule is only pushed back out of obstacles along the deepest contact, so
            // unlike Unity's controller, which climbs ledges up to its stepOffset and keeps a skin
            // width, this stub has neither step climbing nor a skin width.
            for (int i = 0; i < steps; i++)
            {
                offset += step;
                // Deepest contact first, so that the face a capsule stands on wins over the edge of a neighbouring box.
                for (int iter = 0; iter < 8; iter++)
                {
                    PhysicsShape moved = baseShape.Translated(offset);
                    float deepest = 1e-5f;
                    Vector3 push = Vector3.zero;
                    foreach (PhysicsShape o in obstacles)
                    {
                        Vector3 n;
                        float depth;
                        ShapeMath.Penetration(moved, o, out n, out depth);
                        if (depth > deepest) { deepest = depth; push = n; }
                    }
                    if (push == Vector3.zero) break;
                    offset += push * deepest;
                    if (push.y >= groundY) flags |= CollisionFlags.Below;
                    else if (push.y <= -0.5f) flags |= CollisionFlags.Above;
                    else flags |= CollisionFlags.Sides;
                    float into = Vector3.Dot(step, push);
                    if (into < 0f) step -= push * into;
                }
            }

            t.position = start + offset;
            _velocity = Time.deltaTime > 0f ? offset / Time.deltaTime : Vector3.zero;
            _collisionFlags = flags;
            return flags;
        }
    }
}
