namespace Misc
{
    using UnityEngine;

    /// <summary>
    /// 2d bounds.
    /// </summary>
    public struct Bounds2D
    {
        /// <summary>
        /// Stored as center plus half-size, so Size, Min and Max are all derived; a size of (4, 6)
        /// is kept as extents (2, 3).
        /// </summary>
        private Vector2 center;         // The center of the bound.
        private Vector2 extents;        // The extents of the bound. Extents is half the size of the bound.

        /// <summary>
        /// Initializes a new instance of the <see cref="Bounds2D"/> struct.
        /// </summary>
        /// <param name="center">.</param>
        /// <param name="size">.</param>
        public Bounds2D(Vector2 center, Vector2 size)
        {
            this.center = center;
            this.extents = size * 0.5f;
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public Vector2 Center
        {
            get
            {
                return this.center;
            }

            set
            {
                this.center = value;
            }
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public Vector2 Size
        {
            get
            {
                return this.extents * 2;
            }

            set
            {
                this.extents = value * 0.5f;
            }
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public Vector2 Extents
        {
            get
            {
                return this.extents;
            }

            set
            {
                this.extents = value;
            }
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public Vector2 Min
        {
            get
            {
                return this.Center - this.Extents;
            }

            set
            {
                // Setting Min keeps the current Max fixed. With center (1, 1) and extents (2, 2),
                // Max is (3, 3); setting Min to (0, 0) gives center (1.5, 1.5) and extents (1.5,
                // 1.5).
                this.SetMinMax(value, this.Max);
            }
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public Vector2 Max
        {
            get
            {
                return this.Center + this.Extents;
            }

            set
            {
                // Setting Max keeps the current Min fixed.
                this.SetMinMax(this.Min, value);
            }
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public static Bounds2D Default
        {
            get
            {
                // A zero-size box at the origin; encapsulating points into it always keeps the
                // origin inside.
                return new Bounds2D(Vector2.zero, Vector2.zero);
            }
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>hash code.</returns>
        public override int GetHashCode()
        {
            // The extents hash is shifted before the XOR so that equal center and extents hashes
            // do not cancel to zero.
            return this.Center.GetHashCode() ^ (this.Extents.GetHashCode() << 2);
        }

        /// <summary>
        /// Equals.
        /// </summary>
        /// <param name="other">other.</param>
        /// <returns>true or false.</returns>
        public override bool Equals(object other)
        {
            if (!(other is Bounds2D))
            {
                return false;
            }

            Bounds2D rhs = (Bounds2D)other;
            return this.Center == rhs.Center && this.Extents == rhs.Extents;
        }

        /// <summary>
        /// Expands the bounds by adjusting the max and min values.
        /// </summary>
        /// <param name="min">min value.</param>
        /// <param name="max">max value.</param>
        public void SetMinMax(Vector2 min, Vector2 max)
        {
            // Extents are set first because Center is computed from the new Extents: min (0, 0)
            // and max (4, 2) give extents (2, 1) and center (2, 1).
            this.Extents = (max - min) * 0.5f;
            this.Center = min + this.Extents;
        }

        /// <summary>
        /// Encapsulates.
        /// </summary>
        /// <param name="point">point.</param>
        public void Encapsulate(Vector2 point)
        {
            // Grows only the axes where the point lies outside; a point already inside leaves the
            // bounds unchanged.
            this.SetMinMax(Vector2.Min(this.Min, point), Vector2.Max(this.Max, point));
        }

        /// <summary>
        /// Expands the bounds to encapsulate the bounds.
        /// </summary>
        /// <param name="bounds">bounds.</param>
        public void Encapsulate(Bounds2D bounds)
        {
            // Encapsulating both corners of the other bounds covers all of it, because both boxes
            // are axis-aligned.
            this.Encapsulate(bounds.Center - bounds.Extents);
            this.Encapsulate(bounds.Center + bounds.Extents);
        }

        /// <summary>
        /// Expands.
        /// </summary>
        /// <param name="amount">amount.</param>
        public void Expand(float amount)
        {
            // The amount is the growth of the full size, so each side moves out by half: Expand(2)
            // turns size (4, 4) into (6, 6).
            amount *= 0.5f;
            this.Extents += new Vector2(amount, amount);
        }

        /// <summary>
        /// Expands.
        /// </summary>
        /// <param name="amount">amount.</param>
        public void Expand(Vector2 amount)
        {
            // Per axis: each side moves out by half of the matching component.
            this.Extents += amount * 0.5f;
        }

        /// <summary>
        /// Intersects.
        /// </summary>
        /// <param name="bounds">bounds.</param>
        /// <returns>true or false.</returns>
        public bool Intersects(Bounds2D bounds)
        {
            // Edges count, so boxes that only touch along a side or at a corner intersect.
            return this.Min.x <= bounds.Max.x && this.Max.x >= bounds.Min.x &&
                   this.Min.y <= bounds.Max.y && this.Max.y >= bounds.Min.y;
        }

        /// <summary>
        /// Contains.
        /// </summary>
        /// <param name="point">point.</param>
        /// <returns>true or false.</returns>
        public bool Contains(Vector2 point)
        {
            Vector2 min = this.Min;
            // Points on the boundary count as inside; Max is only computed when the point passes
            // the Min test.
            if (point.x < min.x || point.y < min.y)
            {
                return false;
            }

            Vector2 max = this.Max;
            return point.x <= max.x && point.y <= max.y;
        }

        /// <summary>
        /// Returns a nicely formatted string for the this bounds.
        /// </summary>
        /// <returns>formated string.</returns>
        public override string ToString()
        {
            return string.Format("Center: {0}, Extents: {1}", this.center, this.extents);
        }

        /// <summary>
        /// Returns a nicely formatted string for this bounds.
        /// </summary>
        /// <param name="format">format.</param>
        /// <returns>formated string.</returns>
        public string ToString(string format)
        {
            return string.Format("Center: {0}, Extents: {1}", this.center.ToString(format), this.extents.ToString(format));
        }

        /// <summary>
        /// Op.
        /// </summary>
        /// <param name="lhs">lhs.</param>
        /// <param name="rhs">rhs.</param>
        /// <returns>true or false.</returns>
        public static bool operator ==(Bounds2D lhs, Bounds2D rhs)
        {
            return lhs.Center == rhs.Center && lhs.Extents == rhs.Extents;
        }

        /// <summary>
        /// Op.
        /// </summary>
        /// <param name="lhs">lhs.</param>
        /// <param name="rhs">rhs.</param>
        /// <returns>true or false.</returns>
        public static bool operator !=(Bounds2D lhs, Bounds2D rhs)
        {
            return !(lhs == rhs);
        }
    }
}
