// Stand-in for UnityEngine.AI.NavMesh and NavMeshHit, written for this project: the walkable surface is open ground, the plane y = 0, minus the room taken by non-trigger colliders on the "Wall" layer (eroded by an agent of radius 0.5 and height 2, as a baked mesh is).
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    /// <summary>Result of a NavMesh query.</summary>
    public struct NavMeshHit
    {
        Vector3 _position;
        float _distance;
        bool _hit;

        internal NavMeshHit(Vector3 position, float distance, bool hit)
        {
            _position = position;
            _distance = distance;
            _hit = hit;
        }

        /// <summary>The point found on the walkable surface.</summary>
        public Vector3 position { get { return _position; } set { _position = value; } }
        /// <summary>Distance from the queried point to position.</summary>
        public float distance { get { return _distance; } set { _distance = value; } }
        /// <summary>True when a point was found.</summary>
        public bool hit { get { return _hit; } set { _hit = value; } }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>Radius of the agent the surface is eroded for.</summary>
        public const float AgentRadius = 0.5f;
        /// <summary>Height of the agent: walls lower than the ground plus this block it.</summary>
        public const float AgentHeight = 2f;

        const float Clearance = 1e-3f;

        /// <summary>
        /// Finds the walkable point nearest to sourcePosition within maxDistance (measured in 3D). Only area 0
        /// (Walkable, bit 1 of areaMask) exists.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            if ((areaMask & 1) == 0 || maxDistance < 0f || float.IsNaN(maxDistance)) return false;
            float dy = Math.Abs(sourcePosition.y);
            if (dy > maxDistance) return false;
            float reach = MathF.Sqrt(Math.Max(0f, maxDistance * maxDistance - dy * dy));

            List<PhysicsShape> walls = Walls();
            Vector3 ground = new Vector3(sourcePosition.x, 0f, sourcePosition.z);
            if (IsFree(ground, walls))
            {
                hit = new NavMeshHit(ground, Vector3.Distance(sourcePosition, ground), true);
                return true;
            }

            // First the exact way out: push the agent out of the walls it stands in, sideways.
            Vector3 best = Vector3.zero;
            float bestFlat = float.PositiveInfinity;
            Vector3 pushed;
            if (PushOut(ground, walls, out pushed))
            {
                float d = Flat(pushed - ground);
                if (d <= reach) { best = pushed; bestFlat = d; }
            }
            // Then rings around the point, for corners and gaps the push misses.
            float stepSize = Math.Max(reach / 60f, 0.05f);
            for (float r = stepSize; r <= reach + 1e-4f && r < bestFlat; r += stepSize)
            {
                bool found = false;
                for (int i = 0; i < 48; i++)
                {
                    float a = i * (MathF.PI * 2f / 48f);
                    Vector3 p = ground + new Vector3(MathF.Cos(a) * r, 0f, MathF.Sin(a) * r);
                    if (!IsFree(p, walls)) continue;
                    Vector3 refined;
                    // Move the ring point back towards the source as far as the walls allow.
                    refined = Refine(ground, p, walls);
                    float d = Flat(refined - ground);
                    if (d < bestFlat) { best = refined; bestFlat = d; }
                    found = true;
                }
                if (found) break;
            }
            if (float.IsPositiveInfinity(bestFlat)) return false;
            hit = new NavMeshHit(best, Vector3.Distance(sourcePosition, best), true);
            return true;
        }

        static float Flat(Vector3 v) { return MathF.Sqrt(v.x * v.x + v.z * v.z); }

        static List<PhysicsShape> Walls()
        {
            List<PhysicsShape> walls = new List<PhysicsShape>();
            int layer = LayerMask.NameToLayer("Wall");
            if (layer < 0) return walls;
            foreach (Collider c in PhysicsWorld.LiveColliders())
                if (!c.isTrigger && c.gameObject.layer == layer) walls.Add(c.WorldShape());
            return walls;
        }

        static PhysicsShape Agent(Vector3 groundPoint)
        {
            return PhysicsShape.Capsule(groundPoint + Vector3.up * AgentRadius, groundPoint + Vector3.up * (AgentHeight - AgentRadius), AgentRadius);
        }

        static bool IsFree(Vector3 groundPoint, List<PhysicsShape> walls)
        {
            PhysicsShape agent = Agent(groundPoint);
            Bounds ab = agent.GetBounds();
            foreach (PhysicsShape w in walls)
            {
                if (!w.GetBounds().Intersects(ab)) continue;
                Vector3 n;
                float depth;
                ShapeMath.Penetration(agent, w, out n, out depth);
                if (depth > 1e-4f) return false;
            }
            return true;
        }

        static bool PushOut(Vector3 start, List<PhysicsShape> walls, out Vector3 result)
        {
            Vector3 p = start;
            for (int iter = 0; iter < 8; iter++)
            {
                bool moved = false;
                PhysicsShape agent = Agent(p);
                foreach (PhysicsShape w in walls)
                {
                    Vector3 n;
                    float depth;
                    ShapeMath.Penetration(agent, w, out n, out depth);
                    if (depth <= 1e-4f) continue;
                    Vector3 flat = new Vector3(n.x, 0f, n.z);
                    float len = flat.magnitude;
                    if (len < 1e-3f) { result = p; return false; }
                    p += flat / len * (depth / len + Clearance);
                    agent = Agent(p);
                    moved = true;
                }
                if (!moved) { result = p; return true; }
            }
            result = p;
            return IsFree(p, walls);
        }

        /// <summary>Bisects from a free point towards the (blocked) target for the nearest free point on that line.</summary>
        static Vector3 Refine(Vector3 blocked, Vector3 free, List<PhysicsShape> walls)
        {
            Vector3 lo = blocked, hi = free;
            for (int i = 0; i < 20; i++)
            {
                Vector3 mid = (lo + hi) * 0.5f;
                if (IsFree(mid, walls)) hi = mid; else lo = mid;
            }
            return hi;
        }
    }
}
