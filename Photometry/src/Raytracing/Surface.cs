/*
 * Models a planar face given by three or four corner points and derives its plane forms from them.
 * These are the spanning vectors u and v, a normal scaled by a GCD step, the coordinate form a·x +
 * b·y + c·z = d and a parameter form. Most derived values are computed on first read and cached,
 * and nothing resets those caches, so the corners and spanning vectors set by a constructor stay
 * fixed. The cached normal and coordinate form feed the containment test, projection of a point
 * onto the face through GetPointToFace and GetPointInFace, and height lookup by interpolation.
 * Raster grids are built lazily through RasterCalculation.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using Photometry.Raytracing;
using Photometry.Glare;
using Photometry.Utilities;

namespace Photometry.Raytracing
{
    /// <summary>
    /// This is the Surface class, which is defined by three or four points.
    /// </summary>
    public class Surface
    {
        private List<Point> _points;
        /// <summary>
        /// Assigned only in constructors; the setter also records the axis-aligned bounding box of
        /// the corners in MinVector and MaxVector. The list is kept by reference, so points added
        /// to it later do not update the box.
        /// </summary>
        public List<Point> Points 
        { 
            get
            {
                return _points;
            }
            private set
            {
                _points = value;
                // An empty list leaves MinVector and MaxVector null. For example, corners (0,0,1),
                // (2,0,1) and (0,3,1) give MinVector (0,0,1) and MaxVector (2,3,1).
                if (_points.Count > 0)
                {
                    var minimum = (Vector)_points[0];
                    var maximum = (Vector)_points[0];
                    foreach (var point in _points)
                    {
                        minimum = Vector.Min((Vector)point, minimum);
                        maximum = Vector.Max((Vector)point, maximum);
                    }
                    MinVector = minimum;
                    MaxVector = maximum;
                }
            }
        }
        double _reflectance = 1.0;
        public double Reflectance 
        { 
            get 
            { 
                return _reflectance; 
            } 
            set 
            {
                // Values outside 0 to 1, NaN included, are ignored, and the previous value (1.0 by
                // default) stays.
                if (value >= 0.0 && value <= 1.0)
                {
                    _reflectance = value; 
                }
            } 
        }

        private Vector _minvector;
        public Vector MinVector 
        { 
            get
            {
                return _minvector;
            }
            private set
            {
                _minvector = value;
            }
        }
        private Vector _maxvector;
        public Vector MaxVector 
        { 
            get
            {
                return _maxvector;
            }
            private set
            {
                _maxvector = value;
            }
        }

        string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Null until DIN12464Raster is first read; after that it keeps whatever
        /// RasterCalculation.Calc12464Raster returned, for the life of the surface.
        /// </summary>
        Point[,] _din12464raster;
        public Point[,] DIN12464Raster { 
            get
            {
                if(_din12464raster == null )
                {
                    _din12464raster = RasterCalculation.Calc12464Raster(this, null);
                }
                return _din12464raster;
            } 
        }
        public double[] DIN12464RasterLimits
        {
            get
            {
                // Rebuilt on every read: flattens the cached raster column by column and returns
                // Point.CalcMinMax. The six values therefore follow that method's start values of
                // 9999 for minima and 0 for maxima.
                var pointlist = new List<Point>();
                for (int column = 0; column < DIN12464Raster.GetLength(0); column++)
                {
                    for (int row = 0; row < DIN12464Raster.GetLength(1); row++)
                    {
                        pointlist.Add(DIN12464Raster[column, row]);
                    }
                }
                return Point.CalcMinMax(pointlist);
            }
        }
        Point[,] _liTG35Raster;
        /// <summary>
        /// Like the DIN raster, this is built once on first read and then cached; CalcLiTGRaster
        /// receives null as its second argument.
        /// </summary>
        public Point[,] LiTG35Raster
        {
            get
            {
                if (_liTG35Raster == null)
                {
                    _liTG35Raster = RasterCalculation.CalcLiTGRaster(this, null);
                }
                return _liTG35Raster;
            }
        }
        Point[,] _liTG35RasterFine;
        public Point[,] LiTG35RasterFine
        {
            get
            {
                if (_liTG35RasterFine == null)
                {
                    // Same grid as LiTG35Raster but built with 100 rows, cached separately.
                    _liTG35RasterFine = RasterCalculation.CalcLiTGRaster(this, new object[] { 100 });
                }
                return _liTG35RasterFine;
            }
        }
        double _area;
        public double Area
        {
            get
            {
                // A computed area of 0 is not cached, because 0 marks "not yet computed". The
                // product of the lengths of u and v equals the spanned area only when the two are
                // perpendicular; for example u=(2,0,0) and v=(0,3,0) give 6.
                if (_area == 0)
                {
                    _area = u.Length * v.Length;
                }
                return _area;
            }
        }
        public Surface()
        {
        }
        public Surface(Point point0, Point point1, Point point2)
            : this()
        {
            // Only Points is set here; u and v are derived from Points[1] and Points[2] on first
            // read.
            var pointlist = new List<Point>();
            pointlist.Add(point0);
            pointlist.Add(point1);
            pointlist.Add(point2);
            Points = pointlist;
        }
        public Surface(Point point0, Point point1, Point point2, Point point3)
            : this()
        {
            // Picks the spanning vectors before storing the points. Take a rectangle listed around
            // its edge, (0,0,0), (1,0,0), (1,1,0), (0,1,0). Here u is (1,0,0) and v starts as the
            // diagonal (1,1,0). Because u is perpendicular to (0,1,0), v becomes that edge, so
            // Area is 1.
            u = new Vector(point0, point1);
            v = new Vector(point0, point2);
            var dp = new Vector(point0, point3);
            if (u.PerpendicularTo(dp))
            {
                v = dp;
            }
            // If u and v are still parallel, the vector to the fourth point is tried. When that
            // one is parallel too, the code breaks into an attached debugger and v stays parallel
            // to u.
            if (Vector.LinearlyDependent(u, v))
            {
                v = new Vector(point0, point3);
                if (Vector.LinearlyDependent(u, v))
                {
                    Debugger.Break();
                }
            }
            // Points keeps the given order even when v was taken from point3;
            // BilinearInterpolation pairs Points[0] with Points[1] and Points[2] with Points[3].
            var pointlist = new List<Point>();
            pointlist.Add(point0);
            pointlist.Add(point1);
            pointlist.Add(point2);
            pointlist.Add(point3);
            Points = pointlist;
        }
        public Surface(Point point0, Point point1, Point point2, Point point3, string name)
            : this(point0,point1,point2,point3)
        {
            Name = name;
        }
        /// <summary>
        /// Builds an axis-aligned rectangle in the plane z = origin.Z, spanned by width along +X
        /// and length along +Y and stored as three points.
        /// </summary>
        public Surface(Point origin, double width, double length)
            : this(origin, origin + new Vector(width, 0.0, 0.0), origin + new Vector(0.0, length, 0.0))
        {
        }
        public Surface(double a, double b, double c, double d)
        {
            // Treats a, b, c and d as the plane a·x + b·y + c·z = d, and c must be nonzero because
            // the origin's Z is d/c. For example a=0, b=0, c=1, d=2 give origin (0,0,2), u=(1,0,0)
            // and v=(0,1,0). The local u and v hide the properties, which are later rebuilt from
            // Points and come out as the same vectors.
            var parameterform = CoordinateFormToParameterForm(new double[] { a, b, c, d });
            var origin = (Point)parameterform[0];
            var u = parameterform[1];
            var v = parameterform[2];
            var pointlist = new List<Point>();
            pointlist.Add(origin);
            pointlist.Add(origin + u);
            pointlist.Add(origin + v);
            Points = pointlist;
        }

        public Surface(Vector origin, Vector u, Vector v)
            : this((Point)origin, (Point)origin + u, (Point)origin + v)
        {
        }

        public Surface(Vector[] normalform)
        {
            CoordinateFormToParameterForm(NormalFormToCoordinateForm(normalform));
            Debugger.Break();
        }
        /// <summary>
        /// Turns a normal n and a point cl on the plane into {a, b, c, d} with d = n·cl; for
        /// example n=(0,0,1) and cl=(3,4,2) give {0,0,1,2}.
        /// </summary>
        public static double[] NormalFormToCoordinateForm(Vector[] normalform)
        {
            var n = normalform[0];
            var cl = normalform[1];
            var a = n[0];
            var b = n[1];
            var c = n[2];
            var d = Vector.DotProduct(n, cl);
            return new double[] { a, b, c, d };
        }
        /// <summary>
        /// Builds the origin (0,0,d/c) and two vectors orthogonal to (a,b,c): u=(c,0,−a) gives a·c
        /// − c·a = 0, and v=(0,c,−b) gives the same for b. With normalizeuv both are divided by c,
        /// so their leading component becomes 1; this does not make them unit length. A zero c
        /// gives infinite or NaN components.
        /// </summary>
        public static Vector[] CoordinateFormToParameterForm(double[] coordinateform, bool normalizeuv = false)
        {
            var a = coordinateform[0];
            var b = coordinateform[1];
            var c = coordinateform[2];
            var d = coordinateform[3];
            var origin = new Point(0,0,d/c);
            var u = new Vector();
            if (normalizeuv)
            {
                u = new Vector(c/c, 0.0 , -a/c);
            }
            else
            {
                u = new Vector(c, 0.0 , -a);
            }
            var v = new Vector();
            if (normalizeuv)
            {
                v = new Vector(0.0, c/c, -b/c);
            }
            else
            {
                v = new Vector(0.0, c, -b);
            }
            // The origin is returned as a Vector through the implicit conversion, so all three
            // entries are Vectors.
            return new Vector[] { origin, u, v };
        }
        public Vector Origin
        {
            get
            {
                // Returns a new Vector on every read, converted from the first corner.
                return (Vector)Points[0];
            }
        }
        Vector _u;
        public Vector u
        {
            get
            {
                // Built lazily from the origin to Points[1], unless the four-point constructor
                // already set it through the private setter.
                if (_u == null)
                {
                    _u = new Vector(Origin, Points[1]);
                }
                return _u;
            }
            private set
            {
                _u = value;
            }
        }
        Vector _v;
        public Vector v
        {
            get
            {
                // Built lazily from the origin to Points[2], unless the four-point constructor
                // already set it, for example to the vector towards point3.
                if (_v == null)
                {
                    _v = new Vector(Origin, Points[2]);
                }
                return _v;
            }
            private set
            {
                _v = value;
            }
        }
        double[] _coordinateform;
        public double[] CoordinateForm
        {
            get
            {
                if (_coordinateform == null)
                {
                    var nf = NormalForm;
                    // d is taken as normal·origin, so the scaling chosen in Normal carries into a,
                    // b, c and d alike. For example normal (0,0,1) and origin (0,0,2) give
                    // {0,0,1,2}.
                    var d = Vector.DotProduct(nf[0], nf[1]);
                    _coordinateform = new double[] { nf[0].X, nf[0].Y, nf[0].Z, d };
                }
                return _coordinateform;
            }
        }

        Vector[] _normalform;
        /// <summary>
        /// Returns Normalform as Position, RicthugVektor (n, Cl)
        /// </summary>
        public Vector[] NormalForm
        {
            get
            {
                if (_normalform == null)
                {
                    // Pairs the normal with the origin, and CoordinateForm is built from this
                    // pair. Both are cached, so assigning Normal changes them only if it happens
                    // before their first read.
                    _normalform = new Vector[]{Normal, ParameterForm[0]};
                }
                return _normalform;
            }
        }
        Vector _normal;
        public Vector Normal
        {
            get
            {
                if (_normal == null)
                {
                    // Takes the cross product u × v and divides it by the absolute value of a
                    // common divisor of its nonzero components, so the sign given by u × v is
                    // kept. With a single nonzero component, that component is the divisor:
                    // u=(2,0,0) and v=(0,2,0) give (0,0,4) and the normal (0,0,1). With two or
                    // three nonzero components MathHelper.GCD picks the divisor, so the normal
                    // need not have unit length.
                    var rc = Vector.CrossProduct(u, v);
                    double gcd = 0.0;
                    if (rc[0]!= 0.0 && rc[1]!= 0.0 && rc[2]!= 0.0)
                    {
                        gcd = MathHelper.GCD(rc[0], MathHelper.GCD(rc[1], rc[2]));
                    }
                    else if (rc[0]!= 0.0 && rc[1]!= 0.0)
                    {
                        gcd = MathHelper.GCD(rc[0], rc[1]);
                    }
                    else if (rc[1]!= 0.0 && rc[2]!= 0.0)
                    {
                        gcd = MathHelper.GCD(rc[1], rc[2]);
                    }
                    else if (rc[0] != 0.0 && rc[2] != 0.0)
                    {
                        gcd = MathHelper.GCD(rc[0], rc[2]);
                    }
                    else if (rc[0]!= 0.0)
                    {
                        gcd = rc[0];
                    }
                    else if (rc[1]!= 0.0)
                    {
                        gcd = rc[1];
                    }
                    else if (rc[2] != 0.0)
                    {
                        gcd = rc[2];
                    }
                    rc = rc / Math.Abs(gcd);
                    _normal = rc;
                }
                return _normal;
            }
            set
            {
                _normal = value;
            }
        }
        Vector[] _parameterform;
        public Vector[] ParameterForm
        {
            get
            {
                if (_parameterform == null)
                {
                    // Holds Origin, u and v in that order; CalcParameterPoint and
                    // BilinearInterpolation read this cached array.
                    _parameterform = new Vector[]{this.Origin, u, v};
                }
                return _parameterform;
            }
        }

        internal bool Contains(Point point)
        {
            var result = false;
            // Any NaN coordinate returns false before the plane test runs.
            if (double.IsNaN(point.X))
                return false;
            if (double.IsNaN(point.Y))
                return false;
            if (double.IsNaN(point.Z))
                return false;
            // The size of the residual is compared, so a point on either side of the plane is not
            // contained.
            if (Math.Abs(CoordinateForm[0] * point.X + CoordinateForm[1] * point.Y + CoordinateForm[2] * point.Z - CoordinateForm[3]) < Math.Pow(10.0, -6.0))
            {
                result = true;
            }
            else
            {
                Debugger.Break();
            }
            return result;
        }
        public override string ToString()
        {
            return this.Name;
        }
        public static FaceDirections GetFaceDirection(string name)
        {
            // Compares name case-sensitively with the enum names and casts the matching position
            // to FaceDirections. That gives the named member when the members carry consecutive
            // values starting at 0. An unknown name or null returns FaceDirections.Bottom.
            var names = Enum.GetNames(typeof(FaceDirections));
            var index = -1;
            for (int i = 0; i < names.Length; i++)
            {
                if( names[i] == name)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                return (FaceDirections)index;
            }
            Debugger.Break();//string enthällt einen fehler
            return FaceDirections.Bottom;



        }
        /// <summary>
        /// ermittelt den z vektor von einem (absoluten) punkt bis zu der schnittfläche
        /// </summary>
        /// <param name="p">punkt</param>
        /// <returns>vektor vom punkt bis zur fläche</returns>
        public Vector GetPointToFace(Point p)
        {
            // The ray starts at p and runs along −Normal, so a point on the side Normal points to
            // is cast back towards the plane.
            var direction = Vector.Null - Normal;
            var ray = new Ray(p, direction);
            double distance = 0.0;
            var schnittpunkt = ray.IntersectWith(this, out distance, true);
            // A result equal to Point.Infinity counts as a miss and returns the shared zero vector
            // rather than null.
            if (schnittpunkt == Point.Infinity)
            {
                return Vector.Null;
            }
            double x = 0.0;
            double y = 0.0;
            GetPointInFace(schnittpunkt,ref x,ref y);
            // The in-plane coefficients come first (s1 as X, s2 as Y), followed by the distance
            // reported by IntersectWith divided by the length of Normal.
            var result = new Vector(x, y, distance / Normal.Length);
            return result;
        }
        /// <summary>
        /// Retrieves the parameter values of this plane which can be used to 
        /// define any point in this plane. The vector schnittpunkt must be a 
        /// value in the plane.
        /// </summary>
        /// <param name="schnittpunkt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        void GetPointInFace(Vector schnittpunkt, ref double s1, ref double s2)
        {
            double a;
            double b;
            // v4 runs from the origin to the given point. The method looks for coefficients with
            // v4 = b·u + a·v and writes b to s1 and a to s2.
            var v4 = new Vector(this.Origin, schnittpunkt);
            a = ((v4[0] / u[0] - v4[1] / u[1]) / (v[0] - v[1]));
            var cl = ((v4[0] / u[0] - v4[2] / u[2]) / (v[0] - v[2]));
            var cl2 = ((v4[1] / u[1] - v4[2] / u[2]) / (v[1] - v[2]));
            IsValid(a);
            IsValid(cl);
            IsValid(cl2);
            var cl3 = ((v4[0] / v[0] - v4[1] / v[1]) / (u[0] - u[1]));
            var cl4 = ((v4[0] / v[0] - v4[2] / v[2]) / (u[0] - u[2]));
            var cl5= ((v4[1] / v[1] - v4[2] / v[2]) / (u[1] - u[2]));
            IsValid(cl3);
            IsValid(cl4);
            IsValid(cl5);
            var t = v4[0] / u[0];
            var l = v4[1] / u[1];
            var a2 = v4[2] / u[2];
            var l3 = v[0] - v[1];
            var l4 = v[0] - v[2];
            var l5 = v[1] - v[2];
            var l6 = v4[0] / v[0];
            var l7 = v4[1] / v[1];
            var a3 = v4[2] / v[2];
            var tvalid = IsValid(t);
            IsValid(l);
            IsValid(a2);
            var v1 = IsValid(l3);
            IsValid(l4);
            IsValid(l5);
            IsValid(l6);
            IsValid(l7);
            IsValid(a3);
            var ul = 0;
            var vr = 0;
            if (tvalid && v1)
            {
                ul = 0;//_ortx (=0 oder =1) = xach-Richtung des einen unechten Spannvektors (u,l,v all gleich 0)
                vr = 0;//_orty (=0 oder =1) = y-Richtung des anderen unechten Spannvektors
            }
            // Dividing by a zero component of u or v gives ±Infinity or NaN, so each candidate for
            // a falls back to another pair of axes until a finite value appears; the branches
            // below may still overwrite a and b.
            a = (v4[0] / u[0] - v4[1] / u[1]) / (v[0] - v[1]);
            if (double.IsInfinity(a) || double.IsNaN(a))
            {
                a = (v4[0] / u[0] - v4[2] / u[2]) / (v[0] - v[2]);
            }
            if (double.IsInfinity(a) || double.IsNaN(a))
            {
                a = (v4[1] / u[1] - v4[2] / u[2]) / (v[1] - v[2]);
            }
            b = (v4[0] / v[0] - v4[1] / v[1]) / (u[0] - u[1]);
            if (double.IsInfinity(a) || double.IsNaN(a))
            {
                a = (v4[0] / u[0] - v4[2] / u[2]) / (v[0] - v[2]);
            }
            if (double.IsInfinity(a) || double.IsNaN(a))
            {
                a = (v4[1] / u[1] - v4[2] / u[2]) / (v[1] - v[2]);
            }
            // When u is axis-aligned, only its component ul is nonzero, so b comes straight from
            // that axis. Example: u=(2,0,0), v=(0,3,0) and v4=(1,1.5,0) give ul=0, b=0.5, vr=1 and
            // a=0.5, so s1=0.5 and s2=0.5.
            if (u.HasOneDirection)
            {
                ul = u.OneDirectionIndex.Value;
                b = v4[ul] / u[ul];
                if (v.HasOneDirection)
                {
                    vr = v.OneDirectionIndex.Value;
                    a = v4[vr] / v[vr];
                }
                else if (v.HasAZeroDirection)
                {
                    vr = v.NonZeroDirectionIndex.Value;
                    a = v4[vr] / v[vr];
                    b = (v4[vr] - v4[ul]) / u[ul];
                }
                else
                {
                    Debugger.Break();
                }
            }
            else if (u.HasAZeroDirection)
            {
                // Here u has two nonzero components and ul is the first of them; reading
                // HasAZeroDirection in the condition is what fills NonZeroDirectionIndex.
                ul = u.NonZeroDirectionIndex.Value;
                b = v4[ul] / u[ul];
                if (v.HasOneDirection)
                {
                    // Example: u=(1,1,0), v=(0,0,1) and v4=(2,2,3) give ul=0 and vr=2, then
                    // b=2/1=2 and a=(3−2·0)/1=3, which matches v4 = 2u + 3v.
                    vr = v.OneDirectionIndex.Value;
                    // When v's axis coincides with ul, component 0 of u is used for b instead, so
                    // b and a come from different axes.
                    if(ul == vr)
                    {
                        if(ul == 0)
                        {
                            Debugger.Break();
                        }
                        ul = 0;
                    }
                    b = v4[ul] / u[ul];
                    a = (v4[vr] - b * u[vr]) / v[vr];
                }
                else if (v.HasAZeroDirection)
                {
                    vr = v.NonZeroDirectionIndex.Value;
                    // If v's first nonzero axis equals ul, a is read from the axis that is neither
                    // ul nor v's zero axis; b stays v4[ul]/u[ul].
                    if (vr == ul)
                    {
                        vr = Vector.GetFreeIndex(ul, v.ZeroDirectionIndex.Value);
                    }
                    a = v4[vr] / v[vr];
                }
                else
                {
                    Debugger.Break();
                }
            }
            else
            {
                // Here u has no zero component: a uses the X–Y difference formula and b is read
                // from v's single nonzero axis or its first nonzero axis.
                a = (v4[0] / u[0] - v4[1] / u[1]) / (v[0] - v[1]);
                if (v.HasOneDirection)
                {
                    b = v4[v.OneDirectionIndex.Value] / v[v.OneDirectionIndex.Value];
                }
                else if (v.HasAZeroDirection)
                {
                    b = v4[v.NonZeroDirectionIndex.Value] / v[v.NonZeroDirectionIndex.Value];
                }
                else
                {
                    Debugger.Break();
                }
            }
            s1 = b;
            s2 = a;
        }
        private bool IsValid(double value)
        {
            // True only for finite values: infinities and NaN both return false.
            if (double.IsInfinity(value))
                return false;
            if (double.IsNaN(value))
                return false;
            return true;
        }
        public Point BilinearInterpolation(double x,double y)
        {
            var result = new Point(x, y, 0.0);
            // With four corners, Ray.GetPointAbsX gives a point at x on the edge
            // Points[0]→Points[1] and another on Points[2]→Points[3]. The point at y on the line
            // joining them is then returned through GetPointAbsY.
            if (Points.Count > 3)
            {
                Ray ray1 = new Ray(Points[0], Points[1]);
                Ray ray2 = new Ray(Points[2], Points[3]);
                Point point1 = ray1.GetPointAbsX(x);
                Point point2 = ray2.GetPointAbsX(x);
                Ray ray5 = new Ray(point1, point2);
                result = ray5.GetPointAbsY(y);
            }
            else
            {
                // With three points, the parameters come only from u.X and v.Y, so Z is exact when
                // u has no Y part and v no X part, as the width/length constructor builds them.
                // Example: origin (0,0,1), u=(2,0,0), v=(0,4,2), x=1 and y=2 give s1=0.5, s2=0.5
                // and Z=2.
                var vector = this.ParameterForm;
                double s1 = (x - vector[0].X) / vector[1].X;
                double s2 = (y - vector[0].Y) / vector[2].Y;
                var pointvector = this.CalcParameterPoint(s1, s2);
                result = new Point(x, y, pointvector.Z);
            }
            return result;
        }
        private Vector CalcParameterPoint(double r, double s)
        {
            // Evaluates origin + r·u + s·v from the cached parameter form.
            return this.ParameterForm[0] + r * this.ParameterForm[1] + s * this.ParameterForm[2];
        }
    }
}
