/*
 * Represents a 3D vector stored as a three-element array, with componentwise arithmetic, dot and
 * cross products, and queries for spherical angles, length and which axes are nonzero. Derived
 * values such as r, r2, Theta, Phi, Normalized and the axis flags are computed on first read and
 * cached in fields, with NaN or null meaning "not yet computed". The axis queries drive Surface's
 * parameter solving. HasOneDirection fills OneDirectionIndex, and HasAZeroDirection fills
 * ZeroDirectionIndex and NonZeroDirectionIndex, so each flag must be read before its indexes.
 * Equality compares components exactly, and the hash is built from the same three values.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using Photometry.Utilities;
using System.Globalization;

namespace Photometry.Raytracing
{
    public class Vector 
    {
        /// <summary>
        /// direction of the vector
        /// </summary>
        private double[] _direction;
        /// <summary>
        /// A shared zero vector; the operators shown return new instances, so it works as a neutral
        /// operand, for example Vector.Null − n negates n.
        /// </summary>
        private static Vector _null = new Vector(0.0, 0.0, 0.0);
        public static Vector Null
        {
            get
            {
                return _null;
            }
        }
        public double[] Direction
        {
            get
            {
                return _direction;
            }
            private set
            {
                // Stores the given array by reference; the reference check only skips a repeated
                // assignment.
                if (value != this._direction)
                {
                    this._direction = value;
                }
            }
        }
        public double X
        {
            get
            {
                return Direction[0];
            }
            private set
            {
                Direction[0] = value;
                Debugger.Break();
            }
        }
        public double Y
        {
            get
            {
                return Direction[1];
            }
            private set
            {
                Direction[1] = value;
                Debugger.Break();
            }
        }
        public double Z
        {
            get
            {
                return Direction[2];
            }
            private set
            {
                Direction[2] = value;
                Debugger.Break();
            }
        }
        public int Dimensions
        {
            get
            {
                // Fixed at 3; the array passed to a constructor is not checked for that length.
                return 3;
            }
        }
        /// <summary>
        /// get Direction by array index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double this[int index]
        {
            get
            {
                // Read-only access by axis 0, 1 or 2; any other index throws from the array
                // access.
                return Direction[index];
            }
        }
        /// <summary>
        /// NaN marks an angle not yet computed. Once set it is never recomputed, so later writes to
        /// the shared Direction array do not update it.
        /// </summary>
        private double _theta = double.NaN;
        public double Theta
        {
            get
            {
                if (double.IsNaN(this._theta))
                {
                    // A zero vector returns 0 instead of dividing by zero. Otherwise acos(Z/r) in
                    // radians goes through Trigonometry.Degree; for example (1,0,0) has acos(0) =
                    // π/2 before that conversion.
                    if(this.r == 0.0)
                    {
                        this._theta = 0.0;
                    }
                    else
                    {
                        var q = this.Z / this.r;
                        this._theta = Trigonometry.Degree(Math.Acos(q));
                    }
                }
                if (this._theta < 0.0)
                {
                    Debugger.Break();
                }
                if (double.IsNaN(this._theta))
                {
                    Debugger.Break();
                }
                return this._theta;
            }
            private set
            {
                this._theta = value;
                Debugger.Break();
            }
        }
        private double _phi = double.NaN;
        public double Phi
        {
            get
            {
                if (double.IsNaN(this._phi))
                {
                    // Atan2 returns values in (−π, π]; adding 2π to negative results maps the
                    // azimuth into [0, 2π) before conversion, so (0,−1,0) gives −π/2 and then
                    // 3π/2.
                    var q = Math.Atan2(this.Y, this.X);
                    if (q < 0.0)
                    {
                        q += 2 * Math.PI;
                    }
                    this._phi = Trigonometry.Degree(q);
                }
                if (this._phi < 0.0)
                {
                    var theta = this.Theta;
                    Debugger.Break();
                }
                return this._phi;
            }
            private set
            {
                this._phi = value;
                Debugger.Break();
            }
        }
        private double _r = double.NaN;
        public double r
        {
            get
            {
                // Both 0 and NaN trigger a new computation, so a zero vector recomputes its length
                // on every read while other values stay cached.
                if (this._r == 0.0)
                {
                    this._r = Math.Sqrt(r2);
                }
                if(double.IsNaN(this._r))
                {
                    this._r = Math.Sqrt(r2);
                }
                if (double.IsNaN(this._r))
                {
                    Debugger.Break();
                }
                return this._r;
            }
            private set
            {
                if (value != this._r)
                {
                    this._r = value;
                }
            }
        }
        public double Length
        {
            get
            {
                return r;
            }
        }
        private double _r2 = double.NaN;
        public double r2
        {
            get
            {
                // Cached the same way as r: a stored 0 or NaN means X² + Y² + Z² is computed
                // again.
                if(this._r2 == 0.0)
                {
                    this._r2 = X * X + Y * Y + Z * Z;
                }
                if (double.IsNaN(this._r2))
                {
                    this._r2 = X * X + Y * Y + Z * Z;
                }
                if (double.IsNaN(this._r2))
                {
                    Debugger.Break();
                }
                return _r2;
            }
        }
        public double LengthSquared
        {
            get
            {
                return r2;
            }
        }
        internal static Vector Abs(Vector vector)
        {
            // Componentwise absolute values in a new vector; for example (−1,2,−3) gives (1,2,3).
            return new Vector(
                Math.Abs(vector.X),
                Math.Abs(vector.Y),
                Math.Abs(vector.Z)
                );
        }
        bool[] _activeDirections;
        /// <summary>
        /// error prone, bzw. only for special cases
        /// </summary>
        public bool[] ActiveDirections
        {
            get
            {
                if(_activeDirections == null)
                {
                    // Flags each component that is exactly nonzero, so even 1e-300 counts as
                    // active; the array is cached on first read.
                    _activeDirections = new[] 
                    { 
                        this[0] != 0,
                        this[1] != 0,
                        this[2] != 0
                    };
                }
                return this._activeDirections;
            }
        }
        /// <summary>
        /// Both fields are filled only while HasOneDirection is computed, and the index keeps the
        /// last nonzero axis found.
        /// </summary>
        bool? _hasonedirection;
        int? _position;
        /// <summary>
        /// error prone
        /// </summary>
        public bool HasOneDirection
        {
            get
            {
                if (!_hasonedirection.HasValue)
                {
                    // Counts the nonzero components, and exactly one means the vector is
                    // axis-aligned. For example (0,5,0) gives true with OneDirectionIndex 1.
                    // (3,0,4) gives false but still leaves index 2, and the zero vector leaves the
                    // index null.
                    var count = 0;
                    for (int i = 0; i < ActiveDirections.Length; i++)
                    {
                        if(ActiveDirections[i])
                        {
                            count++;
                            this._position = i;
                        }
                    }
                    if (count == 1)//(a/0, 0, 0)
                    {
                        _hasonedirection = true;
                    }
                    else
                    {
                        _hasonedirection = false;
                    }
                }
                return _hasonedirection.Value;
            }
        }
        public int? OneDirectionIndex
        {
            get
            {
                // Null until HasOneDirection has been read.
                return this._position;
            }
        }
        bool? _hasazerodirection;
        int? _zeroposition;
        public bool HasAZeroDirection
        {
            get
            {
                if (!_hasazerodirection.HasValue)
                {
                    // One pass counts the zero components, records the last zero axis and records
                    // the first nonzero axis. Examples: (3,0,4) gives true with ZeroDirectionIndex
                    // 1 and NonZeroDirectionIndex 0; (0,0,7) gives ZeroDirectionIndex 1 and
                    // NonZeroDirectionIndex 2; (1,2,3) gives false with NonZeroDirectionIndex 0.
                    var count = 0;
                    for (int i = 0; i < ActiveDirections.Length; i++)
                    {
                        if (!ActiveDirections[i])
                        {
                            count++;
                            this._zeroposition = i;
                        }
                        else if(!this._nonzeroposition.HasValue)
                        {
                            this._nonzeroposition = i;
                        }
                    }
                    // The result is kept, also when no component is zero.
                    this._hasazerodirection = count > 0;
                }
                if (this._hasazerodirection.HasValue)
                {
                    return this._hasazerodirection.Value;
                }
                Debugger.Break();
                return false;
            }
        }
        public int? ZeroDirectionIndex
        {
            get
            {
                // Null until HasAZeroDirection has been read, and stays null for vectors without a
                // zero component.
                return this._zeroposition;
            }
        }
        /// <summary>
        /// Null until HasAZeroDirection has been read; Surface.GetPointInFace reads that flag in
        /// its conditions before using this index.
        /// </summary>
        int? _nonzeroposition;
        /// <summary>
        /// grundlage für schnittpunktberechnung / gibt den index des freien indeces an 
        /// </summary>
        public int? NonZeroDirectionIndex
        {
            get
            {
                return this._nonzeroposition;
            }
        }
        public Vector()
        {
            // A zero vector with its own array.
            this.Direction = new double[3];
        }
        public Vector(double x, double y, double z)
            : this(new double[] { x, y, z })
        {
        }
        public Vector(double[] direction)
        {
            // Keeps the given array itself, so later writes to it change this vector but not its
            // cached length, angles or axis flags.
            Direction = direction;
        }
        public Vector(Point x, Point y)
        {
            // The vector from x to y, that is y − x; for example from (1,2,3) to (4,6,3) gives
            // (3,4,0).
            this.Direction = new double[]{
                (y.X - x.X),
                (y.Y - x.Y),
                (y.Z - x.Z)
            };
        }
        public static Vector FromPolarCoordinates(double r, double theta, double phi)
        {
            return Vector.FromPolarCoordinates(new double[] { r, theta, phi });
        }
        public static Vector FromPolarCoordinates(double[] polarcoordinates)
        {
            // value2 is 1, so the branch always runs and phi becomes 90 − phi. That swaps sine and
            // cosine, giving x = r·sinθ·cosφ and y = r·sinθ·sinφ for angles in degrees. Example:
            // r=2, theta=90, phi=0 give (2,0,0) up to rounding.
            double value = 90;
            int value2 = 1;
            
            double r = polarcoordinates[0];
            double theta = polarcoordinates[1];
            double phi = polarcoordinates[2] + value;
            if (value2 != 0)
            {
                phi = -1.0 * polarcoordinates[2] + value;
            }
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            x = r * Math.Sin(Trigonometry.Radian(theta)) * Math.Sin(Trigonometry.Radian(phi));
            y = r * Math.Sin(Trigonometry.Radian(theta)) * Math.Cos(Trigonometry.Radian(phi));
            z = r * Math.Cos(Trigonometry.Radian(theta));
            // Negating Z puts theta 0 at −Z, so r=1 and theta=0 give (0,0,−1).
            z *= -1.0;
            return new Vector(x, y, z);
        }

        public override string ToString()
        {
            return "{" + this.X.ToString(CultureInfo.InvariantCulture) + ";" + this.Y.ToString(CultureInfo.InvariantCulture) + ";" + this.Z.ToString(CultureInfo.InvariantCulture) + "}";
        }
        public static Vector operator +(Vector x, Vector y)
        {
            return new Vector(
                x.X + y.X,
                x.Y + y.Y,
                x.Z + y.Z
                );
        }
        public static Vector operator -(Vector x, Vector y)
        {
            return new Vector(
                x.X - y.X,
                x.Y - y.Y,
                x.Z - y.Z
                );
        }
        public static Vector operator *(Vector x, double mult)
        {
            return new Vector(
                x.X * mult,
                x.Y * mult,
                x.Z * mult
                );
        }
        /// <summary>
        /// Componentwise product, not a dot or cross product; for example (1,2,3) and (4,5,6) give
        /// (4,10,18).
        /// </summary>
        public static Vector operator *(Vector x, Vector y)
        {
            return new Vector(
                x.X * y.X,
                x.Y * y.Y,
                x.Z * y.Z
                );
        }
        public static Vector operator *(double mult, Vector x)
        {
            return new Vector(
                x.X * mult,
                x.Y * mult,
                x.Z * mult
                );
        }
        public static Vector operator /(Vector x, double div)
        {
            return new Vector(
                x.X / div,
                x.Y / div,
                x.Z / div
                );
        }
        public static Vector operator /(Vector x, Vector y)
        {
            // Componentwise quotient; a zero component in y gives Infinity or NaN in that slot.
            return new Vector(
                x.X / y.X,
                x.Y / y.Y,
                x.Z / y.Z
                );
        }
        public static implicit operator Point(Vector x)
        {
            // Copies the components into a new Point with its own array, so the result has no
            // PointChanged subscribers.
            return new Point(
                x.X,
                x.Y,
                x.Z
                );
        }
        public static bool operator ==(Vector a, Vector b)
        {
            // If both are null, or both are same instance, return true.
            bool anull = (object)a == null;
            bool bnull = (object)b == null;
            if (anull && bnull)
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (anull || bnull)
            {
                return false;
            }
            // Two non-null operands are compared component by component, exactly, through Equals.
            return a.Equals(b);
        }
        public static bool operator !=(Vector a, Vector b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            bool returnvalue = false;
            if (obj is Vector)
            {
                var a = this;
                var b = obj as Vector;
                bool anull = (object)a == null;
                bool bnull = (object)b == null;
                if (anull && bnull)
                {
                    return true;
                }
                if (anull || bnull)
                {
                    return false;
                }
                // Components are compared exactly, and GetHashCode is built from them, so equal
                // vectors share a hash.
                return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
            }
            else
            {
                returnvalue = false;
            }
            return returnvalue;
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }
        public static Vector CrossProduct(Vector a, Vector b)
        {
            // Right-handed cross product, for example (1,0,0) × (0,1,0) = (0,0,1); Surface.Normal
            // is built from it.
            double Vector_x = a.Y * b.Z - a.Z * b.Y;
            double Vector_y = a.Z * b.X - a.X * b.Z;
            double Vector_z = a.X * b.Y - a.Y * b.X;

            return new Vector(Vector_x, Vector_y, Vector_z);
        }
        public static double DotProduct(Vector a, Vector b)
        {
            return (a.X * b.X) + (a.Y * b.Y) + (a.Z * b.Z);
        }
        /// <summary>
        /// Parallel or antiparallel vectors, such as (1,2,3) and (2,4,6) or (1,0,0) and (-2,0,0),
        /// have a zero cross product.
        /// </summary>
        public static bool LinearlyDependent(Vector a, Vector b)
        {
            // The test is exact: a zero vector is dependent on any vector, while nearly parallel
            // vectors whose cross product is tiny but nonzero count as independent.
            var result = CrossProduct(a, b).LengthSquared == 0.0;
            return result;
        }

        internal static Vector[] CalcVectors(Point center, List<Point> points)
        {
            // One vector from center to each point, in list order.
            var arrow = new Vector[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                arrow[i] = new Vector(center, points[i]);
            }
            return arrow;
        }

        internal bool PerpendicularTo(Vector b)
        {
            // The dot product is compared with 0 exactly, so rounding error makes nearly
            // perpendicular vectors fail; the four-point Surface constructor uses this test to
            // choose v.
            return Vector.DotProduct(this, b) == 0;
        }

        internal static Vector Min(Vector a, Vector b)
        {
            // Componentwise minimum; together with Max it builds the bounding box in
            // Surface.Points.
            return new Vector(
                Math.Min(a.X, b.X), 
                Math.Min(a.Y, b.Y), 
                Math.Min(a.Z, b.Z)
                );
        }

        internal static Vector Max(Vector a, Vector b)
        {
            return new Vector(
                Math.Max(a.X, b.X), 
                Math.Max(a.Y, b.Y), 
                Math.Max(a.Z, b.Z)
                );
        }

        public static double IntersectionAngleRad(Vector a, Vector b)
        {
            var dotproduct = Vector.DotProduct(a, b);
            var radproduct = a.Length * b.Length;
            // A zero-length operand returns 0 instead of dividing by zero, and the clamp keeps
            // rounding just beyond ±1 out of the range where acos returns NaN. For example (1,0,0)
            // and (0,1,0) give π/2, and (1,0,0) and (−2,0,0) give π.
            if(radproduct == 0.0)
            {
                return 0.0;
            }
            return Math.Acos(Math.Clamp(dotproduct / radproduct, -1.0, 1.0));//this is the cosine of the intersectionangle, now lookup angle with reverse tan-cos-sin-thingymalob
        }
        public static double IntersectionAngleDeg(Vector a, Vector b)
        {
            return Trigonometry.Degree(IntersectionAngleRad(a,b));
        }
        /// <summary>
        /// Returns the third axis index for two distinct indices.
        /// </summary>
        internal static int GetFreeIndex(int index1, int index2)
        {
            // Equal indexes, or values outside 0 to 2, break into the debugger and return 0; for
            // example 0 and 2 give 1.
            if (index1 == index2)
            {
                Debugger.Break();
                return 0;
            }
            if (index1 == 0 && index2 == 1)
            {
                return 2;
            }
            if (index1 == 1 && index2 == 0)
            {
                return 2;
            }
            if (index1 == 0 && index2 == 2)
            {
                return 1;
            }
            if (index1 == 2 && index2 == 0)
            {
                return 1;
            }
            if (index1 == 1 && index2 == 2)
            {
                return 0;
            }
            if (index1 == 2 && index2 == 1)
            {
                return 0;
            }
            Debugger.Break();
            return 0;
        }
        /// <summary>
        /// scales the vector to the given length
        /// </summary>
        /// <returns></returns>
        internal Vector Normalize(double length = 1.0)
        {
            // Scales by length/|v|, so (3,4,0) with length 10 gives (6,8,0). A zero vector gives
            // NaN components, because length/0 is infinite and 0 times infinity is NaN.
            var form = this.Length;
            double st = length / form;
            return this * st;
        }
        public Vector Normalized
        {
            get
            {
                // The unit vector is cached on first read; a zero vector yields NaN components
                // from 0/0.
                if (_normalized == null)
                {
                    _normalized = this / this.Length;
                }
                return _normalized;
            }
        }
        Vector _normalized;
        
    }
}
