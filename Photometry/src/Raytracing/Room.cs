using System;
using System.Collections.Generic;
using System.Linq;

namespace Photometry.Raytracing
{
    /// <summary>
    /// A generic room class
    /// </summary>
    public abstract class Room
    {

        /// <summary>
        /// Generates the room-geometry for the base-points 
        /// </summary>
        /// <returns></returns>
        public abstract List<Point> GeneratePoints();
        /// <summary>
        /// Generates the faces for the given points
        /// </summary>
        /// <param name="points">List of points of the faces' edges</param>
        /// <returns></returns>
        public abstract List<Surface> GenerateFaces(List<Point> points);
        /// <summary>
        /// Indicates if the point is inside the room or on the surface
        /// </summary>
        /// <param name="point">The point to be checked</param>
        /// <returns></returns>
        public abstract bool ContainsPoint(Point point);
        /// <summary>
        /// Assigns the reflectances of the faces
        /// </summary>
        /// <param name="reflectances">The reflectances of the surface in order of the FaceDirections enum </param>
        public abstract void AssignReflectances(double[] reflectances);


        /// <summary>
        /// The position or origin of the room
        /// </summary>
        public Point Position { get => _position;
            // A new position regenerates the corners, which through the Points setter also
            // rebuilds the faces.
            set
            {
                if (value != _position)
                {
                    _position = value;
                    Points = GeneratePoints();

                }

            }
        }
        /// <summary>
        /// The width of the room
        /// </summary>
        public double Width { get => _width; set
            {
                // Changing a dimension raises DimensionsChanged, which clears the cached corners,
                // faces and longest-side flag.
                if (value != _width)
                {
                    _width = value;
                    if (DimensionsChanged != null)
                    {
                        DimensionsChanged(this, new EventArgs());
                    }

                }
            }
        }
        /// <summary>
        /// The length of the room
        /// </summary>
        public double Length
        {
            get => _length; set
            {
                if (value != _length)
                {
                    _length = value;
                    if (DimensionsChanged != null)
                    {
                        DimensionsChanged(this, new EventArgs());
                    }

                }
            }
        }
        /// <summary>
        /// The height of the room
        /// </summary>
        public double Height
        {
            get => _height; set
            {
                if (value != _height)
                {
                    _height = value;
                    if (DimensionsChanged != null)
                    {
                        DimensionsChanged(this, new EventArgs());
                    }

                }
            }
        }

        /// <summary>
        /// The reflectances of the room surfaces in order of the FaceDirections enum
        /// </summary>
        public double[] Reflectances { get => _reflectances; 
            // Reflectances are pushed to the faces on every set, even if the array is the same.
            set
            {
                _reflectances = value;
                AssignReflectances(_reflectances);
            } 
        }

        private bool? _yLongestSide;
        /// <summary>
        /// Indicates if the longest side lies in the y-direction instead of the x-direction
        /// </summary>
        public bool YLongestSide
        {
            get
            {
                // Cached until a dimension changes; equal width and length count as the
                // x-direction being longest.
                if (_yLongestSide == null)
                    if (this.Width < this.Length)
                        _yLongestSide = true;
                    else
                        _yLongestSide = false;
                return (bool)_yLongestSide;
            }
        }

        /// <summary>
        /// The longest side of the room
        /// </summary>
        public double a
        {
            get
            {
                if (YLongestSide)
                    return this.Length;
                else
                    return this.Width;
            }
        }
        /// <summary>
        /// The shortest side of the room
        /// </summary>
        public double b
        {
            get
            {
                if (YLongestSide)
                    return this.Width;
                else
                    return this.Length;
            }
        }
        /// <summary>
        /// The height of the room
        /// </summary>
        public double H
        {
            get { return this.Height; }
        }
        /// <summary>
        /// The (0.75*height inside the luminaire area) height for the CIE190-Calc
        /// </summary>
        public double h { get => this.Lph; }

        /// <summary>
        /// Room index k = a·b / (h·(a+b)); for a 10 by 5 room of height 2 this is 50/30, about
        /// 1.67.
        /// </summary>
        public virtual double Lph { get=> this.H; }
        /// <summary>
        /// The room index
        /// </summary>
        public double k
        {
            get
            {
                return (a * b) / (h * (a + b));
            }
        }


        public Room()
        {
            // Subscribed in the constructor so that changes to width, length or height drop the
            // cached geometry.
            this.DimensionsChanged += Room_DimensionsChanged;
        }

        List<Point> _points;
        private Point _position = new Point(0, 0, 0);
        private double _width = 10;
        private double _length = 10;
        private double _height = 10;
        private double[] _reflectances = new double[] { 0.7, 0.5, 0.3 };
        
        /// <summary>
        /// A list of all points that define the room geometry
        /// </summary>
        public List<Point> Points
        {
            get
            {
                if (_points == null)
                {
                    this.Points = this.GeneratePoints();
                }
                return _points;
            }
            
            // Setting the points also rebuilds the faces; setting null leaves the old faces until
            // Faces is cleared too.
            set
            {
                _points = value;
                if (_points != null)
                {
                    this.Faces = this.GenerateFaces(_points);
                }

            }
        }
        /// <summary>
        /// A list of all surfaces within the room
        /// </summary>
        public List<Surface> Faces
        {
            get
            {
                if (_faces == null)
                {
                    this.Faces = this.GenerateFaces(this.Points);
                }
                return _faces;
            }
            
            set
            {
                if (_faces != value)
                {
                    // Replacing the faces re-applies the stored reflectances, since new surfaces
                    // carry none.
                    _faces = value;

                    //  Send updated reflectances
                    AssignReflectances(this.Reflectances);
                }

            }
        }

        private List<Surface> _faces;

        /// <summary>
        /// The minimum point of the room
        /// </summary>
        public Point MinPoint
        {
            get
            {
                double minx = this.Points.Cast<Point>().Select<Point, double>(p => p.X).Min();
                double miny = this.Points.Cast<Point>().Select<Point, double>(p => p.Y).Min();
                double minz= this.Points.Cast<Point>().Select<Point, double>(p => p.Z).Min();
                return new Point(minx, miny, minz);
            }
        }
        /// <summary>
        /// The maximum point of the room
        /// </summary>
        public Point MaxPoint
        {
            get
            {
                double maxx = this.Points.Cast<Point>().Select<Point, double>(p => p.X).Max();
                double maxy = this.Points.Cast<Point>().Select<Point, double>(p => p.Y).Max();
                double maxz = this.Points.Cast<Point>().Select<Point, double>(p => p.Z).Max();
                return new Point(maxx, maxy, maxz);
            }
        }

        /// <summary>
        /// Gets the surface for the given face direction
        /// </summary>
        /// <param name="direction">The direction of the surface</param>
        /// <returns></returns>
        public Surface this[FaceDirections direction]
        {
            get
            {

                return Faces[(int)direction];
            }
        }

        public event EventHandler DimensionsChanged;

        private void Room_DimensionsChanged(object sender, EventArgs e)
        {
            _yLongestSide = null;
            // Points is cleared before Faces so the next Faces read regenerates from fresh
            // corners.
            this.Points = null;
            this.Faces = null;
        }

        /// <summary>
        /// Gets the vector from the center to all edges of the room
        /// </summary>
        /// <param name="center">The midpoint of the room</param>
        /// <param name="room">The room to build the vector for</param>
        /// <returns></returns>
        public static Vector[] CalcVectorToEdges(Point center, Room room)
        {
            return Vector.CalcVectors(center, room.Points);
        }
        /// <summary>
        /// Gets the vector from the center to all edges of the room
        /// </summary>
        /// <param name="center">The midpoint of the room</param>
        /// <param name="points">Points of surface to build the vector for</param>
        /// <returns></returns>
        public static Vector[] CalcVectorToEdges(Point center, List<Point> points)
        {
            return Vector.CalcVectors(center, points);
        }
    }
}
