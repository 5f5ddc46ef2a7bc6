// Stand-in for UnityEngine.Rigidbody and ForceMode, written for this project: a body that the physics step moves by its velocity (gravity and drag included) unless kinematic, pushing it out of other colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public sealed class Rigidbody : Component
    {
        float _mass = 1f;
        float _drag;
        bool _useGravity = true;
        bool _isKinematic;
        [NonSerialized] Vector3 _velocity;
        [NonSerialized] Vector3 _pendingVelocityChange;
        [NonSerialized] bool _hasMoveTarget;
        [NonSerialized] Vector3 _moveTarget;

        public Rigidbody() { PhysicsWorld.Register(this); }

        public Vector3 velocity { get { return _velocity; } set { _velocity = value; } }
        /// <summary>Linear drag: each step the velocity loses drag × step time of itself.</summary>
        public float drag { get { return _drag; } set { _drag = Mathf.Max(0f, value); } }
        public bool useGravity { get { return _useGravity; } set { _useGravity = value; } }
        /// <summary>A kinematic body is not moved by velocity, forces or contacts; only by its transform or MovePosition.</summary>
        public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; } }

        /// <summary>Adds a force, applied to the velocity at the next physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: _pendingVelocityChange += force * (dt / _mass); break;
                case ForceMode.Acceleration: _pendingVelocityChange += force * dt; break;
                case ForceMode.Impulse: _pendingVelocityChange += force / _mass; break;
                default: _pendingVelocityChange += force; break;
            }
        }

        /// <summary>
        /// Pushes the body away from an explosion centre lowered by upwardsModifier. The force falls linearly from full
        /// at the centre to none at explosionRadius (measured to the closest point of the body's colliders); a body
        /// farther than the radius is not pushed; radius 0 means full force at any distance.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 centre = transform.position;
            float distance = Vector3.Distance(explosionPosition, centre);
            bool first = true;
            Bounds all = new Bounds(centre, Vector3.zero);
            foreach (Collider c in BodyColliders(false))
            {
                float d = Vector3.Distance(explosionPosition, c.ClosestPoint(explosionPosition));
                Bounds b = c.bounds;
                if (first) { distance = d; all = b; first = false; }
                else { distance = Math.Min(distance, d); all.Encapsulate(b); }
            }
            if (!first) centre = all.center;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = centre - (explosionPosition - Vector3.up * upwardsModifier);
            dir = dir.sqrMagnitude > 1e-12f ? dir.normalized : Vector3.up;
            AddForce(dir * (explosionForce * falloff), mode);
        }

        /// <summary>Moves the body to position at the next physics step.</summary>
        public void MovePosition(Vector3 position)
        {
            _hasMoveTarget = true;
            _moveTarget = position;
        }

        /// <summary>Live colliders whose attached body is this one.</summary>
        internal List<Collider> BodyColliders(bool solidOnly)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in GetComponentsInChildren<Collider>(false))
                if (c.IsLive && (!solidOnly || !c.isTrigger) && c.attachedRigidbody == this) list.Add(c);
            return list;
        }

        /// <summary>One physics step: MovePosition, then (non-kinematic) forces, gravity, drag, motion and push-out.</summary>
        internal void Integrate(float dt, PhysicsWorld.StaticShape[] world)
        {
            if (_hasMoveTarget)
            {
                transform.position = _moveTarget;
                _hasMoveTarget = false;
            }
            if (_isKinematic)
            {
                _pendingVelocityChange = Vector3.zero;
                return;
            }
            _velocity += _pendingVelocityChange;
            _pendingVelocityChange = Vector3.zero;
            if (_useGravity) _velocity += Physics.gravity * dt;
            if (_drag > 0f) _velocity *= Mathf.Max(0f, 1f - _drag * dt);
            if (_velocity.sqrMagnitude > 0f) transform.position += _velocity * dt;
            ResolveContacts(world);
        }

        void ResolveContacts(PhysicsWorld.StaticShape[] world)
        {
            List<Collider> own = BodyColliders(true);
            if (own.Count == 0) return;
            Bounds reach = own[0].bounds;
            foreach (Collider c in own) reach.Encapsulate(c.bounds);
            reach.Expand(0.1f);
            List<Collider> others = new List<Collider>();
            List<PhysicsShape> shapes = new List<PhysicsShape>();
            Vector3 lo = reach.min, hi = reach.max;
            foreach (PhysicsWorld.StaticShape e in world)
            {
                if (e.Body == null && !e.Meets(lo, hi)) continue;
                Collider c = e.Collider;
                if (c.isTrigger || e.Body == this || !c.IsLive) continue;
                CharacterController cc = c as CharacterController;
                if (cc != null && !cc.detectCollisions) continue;
                // Colliders of other bodies may have moved earlier in this step: their shapes are taken again.
                PhysicsShape shape = e.Body != null ? c.WorldShape() : e.Shape;
                if (!(e.Body != null ? shape.GetBounds() : e.Bounds).Intersects(reach)) continue;
                others.Add(c);
                shapes.Add(shape);
            }
            if (others.Count == 0) return;
            // Deepest contact first, so that the face the body rests on wins over the edge of a neighbouring box.
            for (int iter = 0; iter < 8; iter++)
            {
                float deepest = 1e-5f;
                Vector3 push = Vector3.zero;
                foreach (Collider mine in own)
                {
                    PhysicsShape shape = mine.WorldShape();
                    Bounds mb = shape.GetBounds();
                    for (int k = 0; k < others.Count; k++)
                    {
                        if (Physics.GetIgnoreLayerCollision(mine.gameObject.layer, others[k].gameObject.layer)) continue;
                        if (!mb.Intersects(shapes[k].GetBounds())) continue;
                        Vector3 n;
                        float depth;
                        ShapeMath.Penetration(shape, shapes[k], out n, out depth);
                        if (depth > deepest) { deepest = depth; push = n; }
                    }
                }
                if (push == Vector3.zero) break;
                transform.position += push * deepest;
                float into = Vector3.Dot(_velocity, push);
                if (into < 0f) _velocity -= push * into;
            }
        }
    }
}
