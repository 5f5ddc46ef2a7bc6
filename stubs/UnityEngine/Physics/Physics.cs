// Stand-in for UnityEngine.Physics, written for this project: ray, sphere and line casts and sphere overlaps against the live colliders, gravity, and the layer collision matrix.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        static readonly uint[] _ignoredLayers = new uint[32];

        /// <summary>Acceleration of bodies that use gravity.</summary>
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        /// <summary>Whether queries report trigger colliders by default.</summary>
        public static bool queriesHitTriggers { get; set; } = true;

        // ---------------- layer collision matrix ----------------
        /// <summary>Makes colliders of the two layers pass through each other (no contacts, triggers or controller stops).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            CheckLayer(layer1, "layer1");
            CheckLayer(layer2, "layer2");
            if (ignore)
            {
                _ignoredLayers[layer1] |= 1u << layer2;
                _ignoredLayers[layer2] |= 1u << layer1;
            }
            else
            {
                _ignoredLayers[layer1] &= ~(1u << layer2);
                _ignoredLayers[layer2] &= ~(1u << layer1);
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            CheckLayer(layer1, "layer1");
            CheckLayer(layer2, "layer2");
            return (_ignoredLayers[layer1] & (1u << layer2)) != 0;
        }

        static void CheckLayer(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new ArgumentException(name + " is out of range: layer numbers must be in the range 0 to 31.");
        }

        // ---------------- Raycast ----------------
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastNearest(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return CastNearest(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out hit);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastNearest(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        }

        // ---------------- SphereCast ----------------
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastNearest(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return CastNearest(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction, out hit);
        }

        /// <summary>
        /// Every collider the swept sphere touches within maxDistance, nearest first. Colliders the sphere overlaps at
        /// the start are included with distance 0, point zero and the normal opposite the sweep.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        }

        // ---------------- Linecast ----------------
        /// <summary>True when a collider lies on the segment from start to end.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 dir = end - start;
            return CastNearest(start, dir, 0f, dir.magnitude, layerMask, queryTriggerInteraction, out hitInfo);
        }

        // ---------------- overlaps ----------------
        /// <summary>Every collider touching or inside the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> list = new List<Collider>();
            PhysicsShape sphere = PhysicsShape.Sphere(position, radius);
            foreach (Collider c in PhysicsWorld.LiveColliders())
            {
                if (!Accepts(c, layerMask, queryTriggerInteraction)) continue;
                Vector3 n;
                float depth;
                ShapeMath.Penetration(sphere, c.WorldShape(), out n, out depth);
                if (depth >= 0f) list.Add(c);
            }
            return list.ToArray();
        }

        // ---------------- shared ----------------
        static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (c.isTrigger)
            {
                if (q == QueryTriggerInteraction.Ignore) return false;
                if (q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers) return false;
            }
            return true;
        }

        /// <summary>Nearest hit of a ray (radius 0) or a swept sphere; colliders overlapping the start are not reported.</summary>
        static bool CastNearest(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float dirLength = direction.magnitude;
            if (dirLength < 1e-9f || maxDistance < 0f || float.IsNaN(maxDistance)) return false;
            Vector3 dir = direction / dirLength;
            foreach (Collider c in PhysicsWorld.LiveColliders())
            {
                if (!Accepts(c, layerMask, q)) continue;
                float t;
                Vector3 n, p;
                bool inside;
                if (!ShapeMath.Cast(c.WorldShape(), origin, dir, Mathf.Max(0f, radius), out t, out n, out p, out inside) || inside) continue;
                if (t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit(c, p, n, t);
                found = true;
            }
            return found;
        }

        static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float dirLength = direction.magnitude;
            if (dirLength < 1e-9f || maxDistance < 0f || float.IsNaN(maxDistance)) return hits;
            Vector3 dir = direction / dirLength;
            foreach (Collider c in PhysicsWorld.LiveColliders())
            {
                if (!Accepts(c, layerMask, q)) continue;
                float t;
                Vector3 n, p;
                bool inside;
                if (!ShapeMath.Cast(c.WorldShape(), origin, dir, Mathf.Max(0f, radius), out t, out n, out p, out inside)) continue;
                if (inside)
                {
                    if (radius > 0f) hits.Add(new RaycastHit(c, Vector3.zero, -dir, 0f));
                    continue;
                }
                if (t <= maxDistance) hits.Add(new RaycastHit(c, p, n, t));
            }
            // Hits are sorted nearest first in this stub, whereas Unity returns SphereCastAll
            // results in no defined order, so callers cannot count on that order there.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }
    }
}
