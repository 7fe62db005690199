/*
 * Represents a mutable 3D point stored in a three-element coordinate array. Writes through X, Y
 * and Z raise a change event. Arithmetic yields new Point or Vector instances. One sum-based
 * ordering in CompareTo drives equality, the comparer interfaces and the relational operators.
 * Conversions to and from Vector copy the three components into a new object. A static helper
 * reduces a point list to per-axis bounds, which Surface uses for its raster limits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Photometry.Raytracing
{
    public class Point : IEquatable<Point>, IEqualityComparer<Point>, IComparer<Point>, IComparable<Point>
    {
        /// <summary>
        /// position of the point
        /// </summary>
        private double[] _coordinates = new double[3];
        /// <summary>
        /// The getter hands out the live array and the setter stores the given reference, so writes
        /// through either one bypass PointChanged; X, Y and Z index this array and need at least
        /// three elements.
        /// </summary>
        public double[] Coordinates 
        { 
            get
            {
                return _coordinates;
            }
            set
            {
                _coordinates = value;
            } 
        }
        public double X 
        { 
            get
            {
                return this.Coordinates[0];
            }
            set
            {
                // PointChanged fires only when the value actually changes, so assigning the
                // current value is silent; Y and Z follow the same pattern.
                if (this.Coordinates[0] != value)
                {
                    this.Coordinates[0] = value;
                    if (this.PointChanged != null)
                    {
                        this.PointChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public double Y 
        { 
            get
            {
                return this.Coordinates[1];
            }
            set
            {
                if (this.Coordinates[1] != value)
                {
                    this.Coordinates[1] = value;
                    if (this.PointChanged != null)
                    {
                        this.PointChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public double Z 
        { 
            get
            {
                return this.Coordinates[2];
            }
            set
            {
                if (this.Coordinates[2] != value)
                {
                    this.Coordinates[2] = value;
                    if (this.PointChanged != null)
                    {
                        this.PointChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public double Length
        {
            get
            {
                // Euclidean distance from the origin; for example (3,4,0) gives 5.
                return Math.Sqrt(X * X + Y * Y + Z * Z);
            }
        }
        public Point()
        {
        }
        /// <summary>
        /// Stores the caller's array itself, so later edits to that array move this point without
        /// raising PointChanged.
        /// </summary>
        public Point(double[] coordinates)
        {
            Coordinates = coordinates;
        }
        /// <summary>
        /// Each call allocates a fresh array, so points built this way share no storage.
        /// </summary>
        public Point(double X, double Y, double Z) : this(new double[] { X, Y, Z }) { }
        public bool Equals(Point other)
        {
            // Equal means CompareTo returns 0, which happens only when all three component
            // differences are exactly 0; no tolerance applies.
            return other != null && CompareTo(other) == 0;
        }
        public bool Equals(Point x,Point y)
        {
            var comparingresult = x.CompareTo(y);
            return comparingresult == 0;
        }
        public int GetHashCode(Point obj)
        {
            return this.GetHashCode();
        }
        public int Compare(Point x, Point y)
        {
            return x.CompareTo(y);
        }
        /// <summary>
        /// A shared instance whose components are all positive infinity; Surface.GetPointToFace
        /// compares ray results with it to detect a miss.
        /// </summary>
        static Point _infinity = new Point(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
        public static Point Infinity
        {
            get { return _infinity; }
        }
        /// <summary>
        /// The order uses the sign of the summed differences; distinct points whose differences
        /// sum to 0 are ordered by X, then Y, so (1,0,0) is larger than (0,1,0).
        /// </summary>
        public int CompareTo(Point other)
        {
            int comparingresult = 0;
            var x = this.X - other.X;
            var y = this.Y - other.Y;
            var z = this.Z - other.Z;
            // Example: (0,0,2) against (1,0,0) gives differences -1, 0 and 2, which sum to 1, so
            // the result is 1 even though X is smaller; the tie rules apply only when the sum is
            // exactly 0.
            if (x == 0.0 && y == 0.0 && z == 0.0)
            {
                comparingresult = 0;
            }
            else if (x + y + z > 0.0 || (x + y + z == 0.0 && (x > 0.0 || (x == 0.0 && y > 0.0))))
            {
                comparingresult = 1;
            }
            else
            {
                comparingresult = -1;
            }
            return comparingresult;
        }
        /// <summary>
        /// Copies the components into a new Vector, so the result shares no array with this point.
        /// </summary>
        public static implicit operator Vector(Point x)
        {
            return new Vector(
                x.X,
                x.Y,
                x.Z
                );
        }
        /// <summary>
        /// Adds componentwise into a new point; neither operand changes and no PointChanged fires.
        /// </summary>
        public static Point operator +(Point x, Point y)
        {
            return new Point(
                x.X + y.X,
                x.Y + y.Y,
                x.Z + y.Z
                );
        }
        public static Point operator +(Point x, Vector y)
        {
            return new Point(
                x.X + y.X,
                x.Y + y.Y,
                x.Z + y.Z
                );
        }
        /// <summary>
        /// The array is wrapped in a temporary Point without copying and needs at least three
        /// elements; for example (1,2,3) + {1,1,1} gives (2,3,4).
        /// </summary>
        public static Point operator +(Point x, double[] y)
        {
            var vector = new Point(y);
            return x + vector;
        }
        /// <summary>
        /// The result is a Vector pointing from y to x; for example (3,3,3) − (1,2,3) gives
        /// (2,1,0).
        /// </summary>
        public static Vector operator -(Point x, Point y)
        {
            return new Vector(
                x.X - y.X,
                x.Y - y.Y,
                x.Z - y.Z
                );
        }
        /// <summary>
        /// The relational operators inherit the sum-based ordering of CompareTo, so (0,0,2) &gt;
        /// (1,0,0) holds.
        /// </summary>
        public static bool operator <(Point x,Point y)
        {
            return x.CompareTo(y) < 0;
        }
        public static bool operator >(Point x, Point y)
        {
            return x.CompareTo(y) > 0;
        }
        public static bool operator <=(Point x, Point y)
        {
            return x.CompareTo(y) <= 0;
        }
        public static bool operator >=(Point x, Point y)
        {
            return x.CompareTo(y) >= 0;
        }
        /// <summary>
        /// Returns {minX, minY, minZ, maxX, maxY, maxZ}. Minima start at 9999 and maxima at 0, so
        /// an empty list yields {9999,9999,9999,0,0,0}. For (1,2,3) and (4,-1,5) the result is
        /// {1,-1,3,4,2,5}.
        /// </summary>
        public static double[] CalcMinMax(List<Point> pointlist)
        {
            double[] olValue = { 9999, 9999, 9999, 0, 0, 0 };
            for (int i = 0; i < pointlist.Count; i++)
            {
                var point = pointlist[i];
                olValue[0] = Math.Min(point.X, olValue[0]);
                olValue[1] = Math.Min(point.Y, olValue[1]);
                olValue[2] = Math.Min(point.Z, olValue[2]);
                olValue[3] = Math.Max(point.X, olValue[3]);
                olValue[4] = Math.Max(point.Y, olValue[4]);
                olValue[5] = Math.Max(point.Z, olValue[5]);
            }
            return olValue;
        }
        /// <summary>
        /// Raised by the X, Y and Z setters after a real change, with this point as sender and
        /// empty arguments.
        /// </summary>
        public event EventHandler PointChanged;
        public override string ToString()
        {
            // The invariant culture keeps the decimal point the same in every locale, for example
            // {1.5;2;3}.
            return "{" + this.X.ToString(CultureInfo.InvariantCulture) + ";" + this.Y.ToString(CultureInfo.InvariantCulture) + ";" + this.Z.ToString(CultureInfo.InvariantCulture) + "}";
        }
    }
}
