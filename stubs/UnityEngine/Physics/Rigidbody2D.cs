// Stand-in for UnityEngine.Rigidbody2D, ForceMode2D and Physics2D.gravity, written for this project: a 2D body moved each physics step by its velocity and scaled gravity (no 2D colliders).
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
    }

    public sealed class Rigidbody2D : Component
    {
        float _gravityScale = 1f;
        float _mass = 1f;
        float _drag;
        bool _isKinematic;
        [NonSerialized] Vector2 _velocity;
        [NonSerialized] Vector2 _pendingVelocityChange;

        public Rigidbody2D() { PhysicsWorld.Register(this); }

        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }
        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
        /// <summary>Linear drag, as Rigidbody2D.drag: each step the velocity loses drag × step time of itself.</summary>
        public float drag { get { return _drag; } set { _drag = Mathf.Max(0f, value); } }
        public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; } }

        /// <summary>Adds a force (or impulse), applied to the velocity at the next physics step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) _pendingVelocityChange += force * (Time.fixedDeltaTime / _mass);
            else _pendingVelocityChange += force / _mass;
        }

        internal void Integrate(float dt)
        {
            if (_isKinematic)
            {
                _pendingVelocityChange = Vector2.zero;
                if (_velocity.sqrMagnitude > 0f) transform.position += new Vector3(_velocity.x, _velocity.y, 0f) * dt;
                return;
            }
            _velocity += _pendingVelocityChange;
            _pendingVelocityChange = Vector2.zero;
            _velocity += Physics2D.gravity * (_gravityScale * dt);
            if (_drag > 0f) _velocity *= Mathf.Max(0f, 1f - _drag * dt);
            if (_velocity.sqrMagnitude > 0f) transform.position += new Vector3(_velocity.x, _velocity.y, 0f) * dt;
        }
    }
}
