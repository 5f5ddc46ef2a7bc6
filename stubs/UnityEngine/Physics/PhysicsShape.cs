// Geometry behind the stand-in for Unity's 3D physics (no Unity type), written for this project: world shapes of colliders, their penetration, closest points, ray and sphere casts.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only spheres, capsules and oriented boxes have a shape here, whereas Unity's physics also
    /// has mesh and terrain colliders, which this geometry does not model.
    /// </summary>
    internal enum ShapeKind { Swept, Box }

    /// <summary>
    /// A collider in world space: either a sphere swept along a segment (a sphere when A == B, else a capsule)
    /// or an oriented box (Center, Rotation, Half extents).
    /// </summary>
    internal struct PhysicsShape
    {
        public ShapeKind Kind;
        public Vector3 A;
        public Vector3 B;
        public float Radius;
        public Vector3 Center;
        public Quaternion Rotation;
        public Vector3 Half;

        public static PhysicsShape Sphere(Vector3 center, float radius)
        {
            return new PhysicsShape { Kind = ShapeKind.Swept, A = center, B = center, Radius = Mathf.Max(0f, radius), Center = center, Rotation = Quaternion.identity };
        }

        public static PhysicsShape Capsule(Vector3 a, Vector3 b, float radius)
        {
            return new PhysicsShape { Kind = ShapeKind.Swept, A = a, B = b, Radius = Mathf.Max(0f, radius), Center = (a + b) * 0.5f, Rotation = Quaternion.identity };
        }

        public static PhysicsShape Box(Vector3 center, Quaternion rotation, Vector3 half)
        {
            return new PhysicsShape { Kind = ShapeKind.Box, Center = center, Rotation = rotation, Half = ShapeMath.Abs(half), A = center, B = center };
        }

        /// <summary>The same shape moved by an offset.</summary>
        public PhysicsShape Translated(Vector3 offset)
        {
            PhysicsShape s = this;
            s.A += offset; s.B += offset; s.Center += offset;
            return s;
        }

        public Bounds GetBounds()
        {
            if (Kind == ShapeKind.Swept)
            {
                Vector3 r = new Vector3(Radius, Radius, Radius);
                Bounds b = new Bounds();
                b.SetMinMax(Vector3.Min(A, B) - r, Vector3.Max(A, B) + r);
                return b;
            }
            Vector3 ax = Rotation * Vector3.right, ay = Rotation * Vector3.up, az = Rotation * Vector3.forward;
            Vector3 ext = new Vector3(
                Math.Abs(ax.x) * Half.x + Math.Abs(ay.x) * Half.y + Math.Abs(az.x) * Half.z,
                Math.Abs(ax.y) * Half.x + Math.Abs(ay.y) * Half.y + Math.Abs(az.y) * Half.z,
                Math.Abs(ax.z) * Half.x + Math.Abs(ay.z) * Half.y + Math.Abs(az.z) * Half.z);
            return new Bounds(Center, ext * 2f);
        }

        /// <summary>Signed distance of a point to the surface (negative inside) and the outward normal there.</summary>
        public float SignedDistance(Vector3 p, out Vector3 normal)
        {
            if (Kind == ShapeKind.Swept)
            {
                float t;
                Vector3 q = ShapeMath.ClosestOnSegment(p, A, B, out t);
                Vector3 v = p - q;
                float d = v.magnitude;
                normal = d > 1e-7f ? v / d : Vector3.up;
                return d - Radius;
            }
            Quaternion inv = Quaternion.Inverse(Rotation);
            Vector3 local = inv * (p - Center);
            Vector3 n;
            float s = ShapeMath.BoxSdf(local, Half, out n);
            normal = Rotation * n;
            return s;
        }

        /// <summary>Closest point on or in the shape; a point inside is returned unchanged.</summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            if (Kind == ShapeKind.Swept)
            {
                float t;
                Vector3 q = ShapeMath.ClosestOnSegment(p, A, B, out t);
                Vector3 v = p - q;
                float d = v.magnitude;
                if (d <= Radius) return p;
                return q + v * (Radius / d);
            }
            Vector3 local = Quaternion.Inverse(Rotation) * (p - Center);
            local = new Vector3(Mathf.Clamp(local.x, -Half.x, Half.x), Mathf.Clamp(local.y, -Half.y, Half.y), Mathf.Clamp(local.z, -Half.z, Half.z));
            return Center + Rotation * local;
        }
    }

    internal static class ShapeMath
    {
        const float Eps = 1e-9f;

        public static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        public static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b, out float t)
        {
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            t = len2 < Eps ? 0f : Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
            return a + ab * t;
        }

        /// <summary>Closest points between segments p1-q1 and p2-q2.</summary>
        public static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s, t;
            if (a <= Eps && e <= Eps) { s = 0f; t = 0f; }
            else if (a <= Eps) { s = 0f; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e <= Eps) { t = 0f; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2);
                    float denom = a * e - b * b;
                    s = denom > Eps ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        /// <summary>Signed distance from a point (in the box's frame) to a box of half extents h, with the outward normal.</summary>
        public static float BoxSdf(Vector3 p, Vector3 h, out Vector3 normal)
        {
            Vector3 q = Abs(p) - h;
            Vector3 qo = Vector3.Max(q, Vector3.zero);
            float outside = qo.magnitude;
            if (outside > 0f)
            {
                normal = new Vector3(qo.x * Sign(p.x), qo.y * Sign(p.y), qo.z * Sign(p.z)) / outside;
                return outside;
            }
            int axis = 0;
            if (q.y > q[axis]) axis = 1;
            if (q.z > q[axis]) axis = 2;
            normal = Vector3.zero;
            normal[axis] = Sign(p[axis]);
            return q[axis];
        }

        static float Sign(float v) { return v < 0f ? -1f : 1f; }

        /// <summary>
        /// How deep shape a sits in shape b (negative: the gap between them) and the direction that moves a out of b.
        /// </summary>
        public static void Penetration(PhysicsShape a, PhysicsShape b, out Vector3 normal, out float depth)
        {
            if (a.Kind == ShapeKind.Swept && b.Kind == ShapeKind.Swept)
            {
                Vector3 ca, cb;
                ClosestSegmentSegment(a.A, a.B, b.A, b.B, out ca, out cb);
                Vector3 v = ca - cb;
                float d = v.magnitude;
                if (d > 1e-6f) normal = v / d;
                else
                {
                    Vector3 c = a.Center - b.Center;
                    Vector3 flat = new Vector3(c.x, 0f, c.z);
                    normal = flat.sqrMagnitude > 1e-12f ? flat.normalized : Vector3.up;
                }
                depth = a.Radius + b.Radius - d;
                return;
            }
            if (a.Kind == ShapeKind.Swept && b.Kind == ShapeKind.Box)
            {
                SweptBox(a, b, out normal, out depth);
                return;
            }
            if (a.Kind == ShapeKind.Box && b.Kind == ShapeKind.Swept)
            {
                SweptBox(b, a, out normal, out depth);
                normal = -normal;
                return;
            }
            BoxBox(a, b, out normal, out depth);
        }

        static void SweptBox(PhysicsShape s, PhysicsShape box, out Vector3 normal, out float depth)
        {
            Quaternion inv = Quaternion.Inverse(box.Rotation);
            Vector3 la = inv * (s.A - box.Center), lb = inv * (s.B - box.Center);
            Vector3 dir = lb - la;
            Vector3 n;
            float best;
            if (dir.sqrMagnitude < Eps) best = BoxSdf(la, box.Half, out n);
            else
            {
                // The signed distance to a convex box is convex along the segment: a ternary search finds its minimum.
                float lo = 0f, hi = 1f;
                for (int i = 0; i < 40; i++)
                {
                    float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                    Vector3 tmp;
                    if (BoxSdf(la + dir * m1, box.Half, out tmp) <= BoxSdf(la + dir * m2, box.Half, out tmp)) hi = m2; else lo = m1;
                }
                float t = (lo + hi) * 0.5f;
                best = BoxSdf(la + dir * t, box.Half, out n);
                Vector3 na, nb;
                float da = BoxSdf(la, box.Half, out na), db = BoxSdf(lb, box.Half, out nb);
                if (da < best) { best = da; n = na; }
                if (db < best) { best = db; n = nb; }
            }
            normal = box.Rotation * n;
            depth = s.Radius - best;
        }

        static void BoxBox(PhysicsShape a, PhysicsShape b, out Vector3 normal, out float depth)
        {
            Vector3[] ua = { a.Rotation * Vector3.right, a.Rotation * Vector3.up, a.Rotation * Vector3.forward };
            Vector3[] ub = { b.Rotation * Vector3.right, b.Rotation * Vector3.up, b.Rotation * Vector3.forward };
            Vector3 d = a.Center - b.Center;
            float best = float.PositiveInfinity;
            Vector3 bestN = Vector3.up;
            for (int i = 0; i < 3; i++) TestAxis(ua[i], a, b, ua, ub, d, 0f, ref best, ref bestN);
            for (int i = 0; i < 3; i++) TestAxis(ub[i], a, b, ua, ub, d, 0f, ref best, ref bestN);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    TestAxis(Vector3.Cross(ua[i], ub[j]), a, b, ua, ub, d, 1e-4f, ref best, ref bestN);
            normal = bestN;
            depth = best;
        }

        static void TestAxis(Vector3 axis, PhysicsShape a, PhysicsShape b, Vector3[] ua, Vector3[] ub, Vector3 d, float bias, ref float best, ref Vector3 bestN)
        {
            float len = axis.magnitude;
            if (len < 1e-5f) return;
            axis /= len;
            float ra = Math.Abs(Vector3.Dot(ua[0], axis)) * a.Half.x + Math.Abs(Vector3.Dot(ua[1], axis)) * a.Half.y + Math.Abs(Vector3.Dot(ua[2], axis)) * a.Half.z;
            float rb = Math.Abs(Vector3.Dot(ub[0], axis)) * b.Half.x + Math.Abs(Vector3.Dot(ub[1], axis)) * b.Half.y + Math.Abs(Vector3.Dot(ub[2], axis)) * b.Half.z;
            float dist = Vector3.Dot(d, axis);
            float overlap = ra + rb - Math.Abs(dist);
            if (overlap < best - bias)
            {
                best = overlap;
                bestN = dist >= 0f ? axis : -axis;
            }
        }

        // ---------------- casts ----------------

        /// <summary>
        /// Sweeps a sphere of radius castRadius (0 for a ray) from origin along the unit direction against the shape.
        /// Returns false on a miss. startInside is set when the swept sphere already overlaps the shape at the origin.
        /// t is the travelled distance; normal is the surface normal at the contact; point the contact on the shape.
        /// </summary>
        public static bool Cast(PhysicsShape s, Vector3 origin, Vector3 dir, float castRadius, out float t, out Vector3 normal, out Vector3 point, out bool startInside)
        {
            t = 0f; normal = -dir; point = Vector3.zero; startInside = false;
            Vector3 tmpN;
            float sd = s.SignedDistance(origin, out tmpN);
            if (castRadius > 0f ? sd < castRadius : sd < -1e-6f) { startInside = true; return true; }

            if (s.Kind == ShapeKind.Swept)
            {
                float r = s.Radius + castRadius;
                bool hit = (s.B - s.A).sqrMagnitude < Eps ? RaySphere(origin, dir, s.A, r, out t) : RayCapsule(origin, dir, s.A, s.B, r, out t);
                if (!hit) return false;
                Vector3 c = origin + dir * t;
                float u;
                Vector3 q = ClosestOnSegment(c, s.A, s.B, out u);
                Vector3 v = c - q;
                normal = v.sqrMagnitude > 1e-12f ? v.normalized : -dir;
                point = c - normal * castRadius;
                return true;
            }

            Quaternion inv = Quaternion.Inverse(s.Rotation);
            Vector3 lo = inv * (origin - s.Center), ld = inv * dir;
            bool any;
            if (castRadius <= 0f)
            {
                Vector3 ln;
                bool inside;
                any = RayBox(lo, ld, s.Half, out t, out ln, out inside);
                if (!any || inside) return false;
                normal = s.Rotation * ln;
                point = origin + dir * t;
                return true;
            }
            // A sphere against a box is a ray against the box grown by the radius: three stretched boxes and twelve edge capsules.
            float bestT = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                Vector3 h = s.Half;
                h[i] += castRadius;
                float ti; Vector3 ln; bool inside;
                if (RayBox(lo, ld, h, out ti, out ln, out inside) && !inside && ti < bestT) bestT = ti;
            }
            for (int i = 0; i < 3; i++)
            {
                int j = (i + 1) % 3, k = (i + 2) % 3;
                for (int sj = -1; sj <= 1; sj += 2)
                    for (int sk = -1; sk <= 1; sk += 2)
                    {
                        Vector3 ea = Vector3.zero, eb = Vector3.zero;
                        ea[i] = -s.Half[i]; eb[i] = s.Half[i];
                        ea[j] = eb[j] = sj * s.Half[j];
                        ea[k] = eb[k] = sk * s.Half[k];
                        float ti;
                        bool hit = (eb - ea).sqrMagnitude < Eps ? RaySphere(lo, ld, ea, castRadius, out ti) : RayCapsule(lo, ld, ea, eb, castRadius, out ti);
                        if (hit && ti < bestT) bestT = ti;
                    }
            }
            if (float.IsPositiveInfinity(bestT)) return false;
            t = bestT;
            Vector3 lc = lo + ld * t;
            Vector3 lnorm;
            BoxSdf(lc, s.Half, out lnorm);
            normal = s.Rotation * lnorm;
            Vector3 lp = new Vector3(Mathf.Clamp(lc.x, -s.Half.x, s.Half.x), Mathf.Clamp(lc.y, -s.Half.y, s.Half.y), Mathf.Clamp(lc.z, -s.Half.z, s.Half.z));
            point = s.Center + s.Rotation * lp;
            return true;
        }

        /// <summary>Entry distance of a ray into a sphere; false on a miss or when the ray starts inside.</summary>
        public static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
        {
            t = 0f;
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d);
            float cc = Vector3.Dot(oc, oc) - r * r;
            if (cc < 0f) return false;
            if (b > 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = Math.Max(0f, -b - MathF.Sqrt(disc));
            return true;
        }

        /// <summary>Entry distance of a ray into a capsule (segment a-b, radius r), the origin being outside it.</summary>
        public static bool RayCapsule(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, out float t)
        {
            t = float.PositiveInfinity;
            float ts;
            if (RaySphere(o, d, a, r, out ts) && ts < t) t = ts;
            if (RaySphere(o, d, b, r, out ts) && ts < t) t = ts;
            Vector3 ba = b - a, oa = o - a;
            float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
            float rdoa = Vector3.Dot(d, oa), oaoa = Vector3.Dot(oa, oa);
            float qa = baba - bard * bard;
            if (qa > Eps * baba)
            {
                float qb = baba * rdoa - baoa * bard;
                float qc = baba * oaoa - baoa * baoa - r * r * baba;
                float h = qb * qb - qa * qc;
                if (h >= 0f)
                {
                    float tc = (-qb - MathF.Sqrt(h)) / qa;
                    float y = baoa + tc * bard;
                    if (tc >= 0f && y >= 0f && y <= baba && tc < t) t = tc;
                }
            }
            return !float.IsPositiveInfinity(t);
        }

        /// <summary>Slab test of a ray against a box centred at the origin of its frame.</summary>
        public static bool RayBox(Vector3 o, Vector3 d, Vector3 h, out float t, out Vector3 normal, out bool inside)
        {
            t = 0f; normal = Vector3.zero; inside = false;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < -h[i] || o[i] > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tEnter) { tEnter = t1; axis = i; }
                if (t2 < tExit) tExit = t2;
            }
            if (tEnter > tExit || tExit < 0f) return false;
            if (axis < 0 || tEnter < 0f) { inside = true; return true; }
            t = tEnter;
            normal[axis] = d[axis] > 0f ? -1f : 1f;
            return true;
        }
    }
}
