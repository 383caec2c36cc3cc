using UnityEngine;

namespace Misc
{
    /// <summary>
    /// 2-D helpers for the ground plane, where Vector2.y stands for world z. Angles grow
    /// counter-clockwise (Rotate, FromRadian), while "right" is the clockwise side: RotateLeft of
    /// (1,0) is (0,1), RotateRight of (1,0) is (0,-1). Signed results (PerpDot,
    /// SignedDistanceFromPointToLine, SignedDegreeOfDirections) are positive on the right side.
    /// </summary>
    public static class Vector2Ex
    {
        public static float Distance(Vector2 a, Vector2 b)
        {
            return (b - a).magnitude;
        }

        public static float SqrDistance(this Vector2 a, Vector2 b)
        {
            return (b - a).sqrMagnitude;
        }

        public static bool IsNaN(Vector2 v)
        {
            return float.IsNaN(v.x) || float.IsNaN(v.y);
        }

        /// <summary>
        /// A quarter turn counter-clockwise: (x, y) gives (-y, x).
        /// </summary>
        public static Vector2 RotateLeft(this Vector2 v)
        {
            return new Vector2(-v.y, v.x);
        }

        /// <summary>
        /// A quarter turn clockwise: (x, y) gives (y, -x).
        /// </summary>
        public static Vector2 RotateRight(this Vector2 v)
        {
            return new Vector2(v.y, -v.x);
        }

        /// <summary>
        /// Counter-clockwise by radian, so Rotate(v, PI / 2) equals RotateLeft(v).
        /// </summary>
        public static Vector2 Rotate(this Vector2 v, float radian)
        {
            float cos = Mathf.Cos(radian);
            float sin = Mathf.Sin(radian);
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }

        /// <summary>
        /// Local to world: the local x axis lies along heading and the local y axis to its left
        /// (Rotate by the heading's angle), then the result is moved by origin. For example, (2, 1)
        /// with heading (0, 1) and origin (10, 10) gives (9, 12).
        /// </summary>
        public static Vector2 RotateTranslate(this Vector2 local, Vector2 heading, Vector2 origin)
        {
            Vector2 forward = heading.normalized;
            return origin + local.x * forward + local.y * RotateLeft(forward);
        }

        public static Vector2 FromRadian(float radian)
        {
            return FromRadian(radian, 1f);
        }

        public static Vector2 FromRadian(float radian, float length)
        {
            return new Vector2(Mathf.Cos(radian) * length, Mathf.Sin(radian) * length);
        }

        public static Vector2 FromDegree(float degree, float length)
        {
            return FromRadian(degree * Mathf.Deg2Rad, length);
        }

        /// <summary>
        /// Angle of v from the x axis, in (-PI, PI].
        /// </summary>
        public static float RadianOfVector(Vector2 v)
        {
            return Mathf.Atan2(v.y, v.x);
        }

        /// <summary>
        /// The plane position of v at height y: (v.x, y, v.y).
        /// </summary>
        public static Vector3 To3D(this Vector2 v, float y)
        {
            return new Vector3(v.x, y, v.y);
        }

        /// <summary>
        /// Unit vector halfway between two directions.
        /// </summary>
        public static Vector2 MeanDirection(this Vector2 a, Vector2 b)
        {
            return (a.normalized + b.normalized).normalized;
        }

        /// <summary>
        /// 2-D cross product, positive when b turns clockwise (to the right) from a.
        /// </summary>
        public static float PerpDot(Vector2 a, Vector2 b)
        {
            return a.y * b.x - a.x * b.y;
        }

        /// <summary>
        /// Turn at b on the way a, b, c: positive for a right (clockwise) turn.
        /// </summary>
        public static float PerpDot(Vector2 a, Vector2 b, Vector2 c)
        {
            return PerpDot(b - a, c - b);
        }

        /// <summary>
        /// Distance of p from the line through from and to, positive on the right of from→to.
        /// </summary>
        public static float SignedDistanceFromPointToLine(this Vector2 p, Vector2 from, Vector2 to)
        {
            Vector2 right = RotateRight(to - from).normalized;
            return Vector2.Dot(p - from, right);
        }

        /// <summary>
        /// Signed degrees from the edge direction (from→to) to direction, positive when direction
        /// points to the right of the edge, in [-180, 180].
        /// </summary>
        public static float SignedDegreeOfDirections(Vector2 direction, Vector2 from, Vector2 to)
        {
            Vector2 edge = to - from;
            return Mathf.Atan2(PerpDot(edge, direction), Vector2.Dot(edge, direction)) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Where p projects on the segment a-b: -1 before a, 1 beyond b, 0 between them.
        /// sqrDistance gets the squared distance from p to the nearest point of the segment.
        /// </summary>
        public static int SquareDistanceFromPointToLine(Vector2 p, Vector2 a, Vector2 b, ref float sqrDistance)
        {
            Vector2 ab = b - a;
            float t = Vector2.Dot(p - a, ab);
            if (t <= 0f)
            {
                sqrDistance = (p - a).sqrMagnitude;
                return -1;
            }
            float sqrLength = ab.sqrMagnitude;
            if (t >= sqrLength)
            {
                sqrDistance = (p - b).sqrMagnitude;
                return 1;
            }
            Vector2 foot = a + (t / sqrLength) * ab;
            sqrDistance = (p - foot).sqrMagnitude;
            return 0;
        }

        /// <summary>
        /// Whether p lies inside the lane block of an edge: the quadrangle from the left and right
        /// borders at from (widths fromLeft, fromRight) to those at to. Points on a border are
        /// outside.
        /// </summary>
        public static bool PointInEdgeBlock(this Vector2 p,
            Vector2 from, float fromLeftWidth, float fromRightWidth,
            Vector2 to, float toLeftWidth, float toRightWidth)
        {
            Vector2 left = RotateLeft(to - from).normalized;
            // Clockwise corners: left of from, left of to, right of to, right of from.
            Vector2 a = from + fromLeftWidth * left - p;
            Vector2 b = to + toLeftWidth * left - p;
            Vector2 c = to - toRightWidth * left - p;
            Vector2 d = from - fromRightWidth * left - p;
            return PerpDot(a, b) > 0 && PerpDot(b, c) > 0 && PerpDot(c, d) > 0 && PerpDot(d, a) > 0;
        }

        /// <summary>
        /// Intersection of the segments a-b and c-d. On success, distance is how far along a-b
        /// from a the segments meet, and point is where.
        /// </summary>
        public static bool LineIntersection(Vector2 a, Vector2 b, Vector2 c, Vector2 d,
            ref float distance, ref Vector2 point)
        {
            Vector2 r = b - a;
            Vector2 s = d - c;
            float denominator = r.x * s.y - r.y * s.x;
            if (denominator == 0f)
            {
                // Parallel or degenerate.
                return false;
            }
            Vector2 ac = c - a;
            float t = (ac.x * s.y - ac.y * s.x) / denominator;
            float u = (ac.x * r.y - ac.y * r.x) / denominator;
            if (t < 0f || t > 1f || u < 0f || u > 1f)
            {
                return false;
            }
            distance = t * r.magnitude;
            point = a + t * r;
            return true;
        }
    }
}
