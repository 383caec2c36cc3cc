/*
 * Holds four 2D corners A, B, C, D in order and answers questions about convexity, the bounding
 * box and whether a point is inside, using signs of perpendicular dot products. Vertices and Edges
 * are lazy sequences that are rebuilt on each enumeration, and Edges closes the loop from D back
 * to A. Convex and Contains both require all four products to be strictly positive, so the corners
 * must be listed in the one winding that gives positive signs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Misc
{
    public class ClockwiseQuadrangle
    {
        public Vector2 A;
        public Vector2 B;
        public Vector2 C;
        public Vector2 D;

        public ClockwiseQuadrangle(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            A = a;
            B = b;
            C = c;
            D = d;
        }

        public struct Edge
        {
            public Vector2 From;
            public Vector2 To;

            public Edge(Vector2 from, Vector2 to)
            {
                From = from;
                To = to;
            }
        }

        public IEnumerable<Vector2> Vertices
        {
            get
            {
                yield return A;
                yield return B;
                yield return C;
                yield return D;
            }
        }

        public IEnumerable<Edge> Edges
        {
            get
            {
                yield return new Edge(A, B);
                yield return new Edge(B, C);
                yield return new Edge(C, D);
                yield return new Edge(D, A);
            }
        }

        public bool Convex
        {
            get
            {
                return
                    Vector2Ex.PerpDot(A, B, C) > 0 &&
                    Vector2Ex.PerpDot(B, C, D) > 0 &&
                    Vector2Ex.PerpDot(C, D, A) > 0 &&
                    Vector2Ex.PerpDot(D, A, B) > 0;
            }
        }
        
        public Bounds2D Bounds
        {
            get
            {
                // Starts from a zero-size box at A and grows it by the other three corners.
                var bounds = new Bounds2D(A, Vector2.zero);
                bounds.Encapsulate(B);
                bounds.Encapsulate(C);
                bounds.Encapsulate(D);
                return bounds;
            }
        }
        
        public bool Contains(Vector2 position)
        {
            // Shifting every corner by -position turns the test into checking the turn between
            // consecutive corner vectors as seen from the point. The strict > 0 comparisons treat
            // a zero product as outside.
            var A1 = A - position;
            var B1 = B - position;
            var C1 = C - position;
            var D1 = D - position;

            return
                Vector2Ex.PerpDot(A1, B1) > 0 &&
                Vector2Ex.PerpDot(B1, C1) > 0 &&
                Vector2Ex.PerpDot(C1, D1) > 0 &&
                Vector2Ex.PerpDot(D1, A1) > 0;
        }
    }
}
