// The physics step of the stand-in for Unity's physics (no Unity type), written for this project: moves bodies once per frame right after FixedUpdate, then sends trigger and collision enter/stay/exit messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        /// <summary>Two colliders count as in contact for OnCollision messages within this gap (the engine's default contact offset).</summary>
        const float ContactTolerance = 0.01f;
        /// <summary>Triggers need the shapes to overlap or touch within this gap.</summary>
        const float TriggerTolerance = 1e-4f;

        static readonly List<Collider> _colliders = new List<Collider>();
        static readonly List<Rigidbody> _bodies = new List<Rigidbody>();
        static readonly List<Rigidbody2D> _bodies2D = new List<Rigidbody2D>();
        static Dictionary<long, Pair> _triggerPairs = new Dictionary<long, Pair>();
        static Dictionary<long, Pair> _collisionPairs = new Dictionary<long, Pair>();

        sealed class Pair
        {
            public Collider A, B;
            public GameObject BodyObjectA, BodyObjectB;
            public Rigidbody BodyA, BodyB;
        }

        /// <summary>A live collider with its world shape taken at the start of the step.</summary>
        internal sealed class StaticShape
        {
            public Collider Collider;
            public Rigidbody Body;
            public PhysicsShape Shape;
            public Bounds Bounds;
            public Vector3 Min, Max;

            /// <summary>Whether the start-of-step box of this collider meets the box lo..hi.</summary>
            public bool Meets(Vector3 lo, Vector3 hi)
            {
                return Min.x <= hi.x && Max.x >= lo.x && Min.y <= hi.y && Max.y >= lo.y && Min.z <= hi.z && Max.z >= lo.z;
            }
        }

        sealed class Entry
        {
            public Collider Collider;
            public PhysicsShape Shape;
            public Bounds Bounds;
            public Rigidbody Body;
            public bool IsController;
            public bool Dynamic;      // has a body or is a character controller: may raise trigger messages
            public bool Simulated;    // has a non-kinematic body: may raise collision messages
        }

        // The step is subscribed once, before the first collider or body exists (their constructors register here).
        static PhysicsWorld() { Host.AfterFixedUpdate += Step; }

        internal static void Register(Collider c) { _colliders.Add(c); }
        internal static void Register(Rigidbody rb) { _bodies.Add(rb); }
        internal static void Register(Rigidbody2D rb) { _bodies2D.Add(rb); }

        /// <summary>Enabled colliders of active scene objects, in creation order (destroyed ones are dropped from the registry).</summary>
        internal static List<Collider> LiveColliders()
        {
            _colliders.RemoveAll(c => c._destroyed);
            List<Collider> live = new List<Collider>(_colliders.Count);
            foreach (Collider c in _colliders)
                if (c.IsLive) live.Add(c);
            return live;
        }

        static void Step()
        {
            float dt = Time.deltaTime;
            if (dt <= 0f) return;

            _bodies2D.RemoveAll(b => b._destroyed);
            foreach (Rigidbody2D rb in _bodies2D.ToArray())
                if (!rb._destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(dt);

            _bodies.RemoveAll(b => b._destroyed);
            if (_bodies.Count > 0)
            {
                // Colliders without a body do not move during the step: their shapes are taken once for all bodies.
                List<Collider> live = LiveColliders();
                StaticShape[] world = new StaticShape[live.Count];
                for (int i = 0; i < live.Count; i++)
                {
                    Collider c = live[i];
                    StaticShape e = new StaticShape { Collider = c, Body = c.attachedRigidbody };
                    e.Shape = c.WorldShape();
                    e.Bounds = e.Shape.GetBounds();
                    e.Min = e.Bounds.min;
                    e.Max = e.Bounds.max;
                    world[i] = e;
                }
                foreach (Rigidbody rb in _bodies.ToArray())
                    if (!rb._destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(dt, world);
            }

            UpdateContacts();
        }

        static long Key(Collider a, Collider b)
        {
            int ia = a.GetInstanceID(), ib = b.GetInstanceID();
            if (ia > ib) { int t = ia; ia = ib; ib = t; }
            return ((long)ia << 32) | (uint)ib;
        }

        static void UpdateContacts()
        {
            List<Collider> live = LiveColliders();
            Entry[] entries = new Entry[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                Collider c = live[i];
                Entry e = new Entry { Collider = c, Shape = c.WorldShape(), Body = c.attachedRigidbody, IsController = c is CharacterController };
                e.Bounds = e.Shape.GetBounds();
                e.Dynamic = e.Body != null || e.IsController;
                e.Simulated = e.Body != null && !e.Body.isKinematic;
                entries[i] = e;
            }

            // Sweep and prune along x: only colliders whose x ranges meet are compared.
            Array.Sort(entries, (p, q) => p.Bounds.min.x.CompareTo(q.Bounds.min.x));
            Dictionary<long, Pair> triggers = new Dictionary<long, Pair>();
            Dictionary<long, Pair> collisions = new Dictionary<long, Pair>();
            for (int i = 0; i < entries.Length; i++)
            {
                Entry a = entries[i];
                float maxX = a.Bounds.max.x + 2f * ContactTolerance;
                for (int j = i + 1; j < entries.Length; j++)
                {
                    Entry b = entries[j];
                    if (b.Bounds.min.x > maxX) break;
                    if (!a.Dynamic && !b.Dynamic) continue;
                    if (a.Collider.gameObject == b.Collider.gameObject) continue;
                    if (a.Body != null && a.Body == b.Body) continue;
                    bool trigger = a.Collider.isTrigger || b.Collider.isTrigger;
                    if (!trigger && !a.Simulated && !b.Simulated) continue;
                    if (Physics.GetIgnoreLayerCollision(a.Collider.gameObject.layer, b.Collider.gameObject.layer)) continue;
                    float tolerance = trigger ? TriggerTolerance : ContactTolerance;
                    Bounds grown = a.Bounds;
                    grown.Expand(2f * tolerance);
                    if (!grown.Intersects(b.Bounds)) continue;
                    Vector3 n;
                    float depth;
                    ShapeMath.Penetration(a.Shape, b.Shape, out n, out depth);
                    if (depth < -tolerance) continue;
                    Pair p = new Pair
                    {
                        A = a.Collider, B = b.Collider, BodyA = a.Body, BodyB = b.Body,
                        BodyObjectA = a.Body != null ? a.Body.gameObject : null,
                        BodyObjectB = b.Body != null ? b.Body.gameObject : null
                    };
                    (trigger ? triggers : collisions)[Key(a.Collider, b.Collider)] = p;
                }
            }

            Dictionary<long, Pair> oldTriggers = _triggerPairs, oldCollisions = _collisionPairs;
            _triggerPairs = triggers;
            _collisionPairs = collisions;

            foreach (KeyValuePair<long, Pair> kv in oldTriggers)
                if (!triggers.ContainsKey(kv.Key)) SendTrigger("OnTriggerExit", kv.Value);
            foreach (KeyValuePair<long, Pair> kv in oldCollisions)
                if (!collisions.ContainsKey(kv.Key)) SendCollision("OnCollisionExit", kv.Value);
            foreach (KeyValuePair<long, Pair> kv in triggers)
                SendTrigger(oldTriggers.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter", kv.Value);
            foreach (KeyValuePair<long, Pair> kv in collisions)
                SendCollision(oldCollisions.ContainsKey(kv.Key) ? "OnCollisionStay" : "OnCollisionEnter", kv.Value);
        }

        static void SendTrigger(string method, Pair p)
        {
            Deliver(p.A, p.BodyObjectA, method, p.B);
            Deliver(p.B, p.BodyObjectB, method, p.A);
        }

        static void SendCollision(string method, Pair p)
        {
            Vector3 va = VelocityOf(p.A, p.BodyA), vb = VelocityOf(p.B, p.BodyB);
            Deliver(p.A, p.BodyObjectA, method, new Collision(p.B, p.BodyB, vb - va));
            Deliver(p.B, p.BodyObjectB, method, new Collision(p.A, p.BodyA, va - vb));
        }

        static Vector3 VelocityOf(Collider c, Rigidbody body)
        {
            if (body != null && !body._destroyed) return body.velocity;
            CharacterController cc = c as CharacterController;
            return cc != null ? cc.velocity : Vector3.zero;
        }

        /// <summary>To the collider's object and, when the body sits on another object (a parent), to that one too.</summary>
        static void Deliver(Collider self, GameObject bodyObject, string method, object arg)
        {
            GameObject go = self.gameObject;
            if (go != null) Host.SendPhysicsMessage(go, method, arg);
            if (bodyObject != null && !ReferenceEquals(bodyObject, go)) Host.SendPhysicsMessage(bodyObject, method, arg);
        }
    }
}
