using Photometry.Distribution;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Class for a luminaire with photometric properties
    /// </summary>
    public class Luminaire
    {
    
        private Surface _luminaireSurface;
        private IntensityDistribution _distribution;

        /// <summary>
        /// Position of the luminaire
        /// </summary>
        public Point Position { get 
            { 
                // The position is the origin of the luminaire surface, or Point.Infinity when
                // there is no surface.
                if(LuminaireSurface != null)
                    return (Point)LuminaireSurface.Origin;
                return Point.Infinity;
            }
            // Rebuilds the surface at the new origin, keeping its u and v axes; Point.Infinity is
            // ignored.
            set
            {
                if (value != Point.Infinity)
                {
                    Vector u = this.LuminaireSurface.u;
                    Vector v= this.LuminaireSurface.v;
                    this.LuminaireSurface = new Surface((Vector)value, u, v); 
                }

            }
        }
        /// <summary>
        /// The C0-Gamma 90-axis of the luminaire
        /// </summary>
        public Vector C0G90 { 
            get
            {
                if (LuminaireSurface != null)
                    return LuminaireSurface.u;
                else
                    return Vector.Null;
            }
        
        }
        /// <summary>
        /// The C90-Gamma 90-axis of the luminaire
        /// </summary>

        public Vector C90G90 
        {
            get
            {
                if (LuminaireSurface != null)
                    return LuminaireSurface.v;
                else
                    return Vector.Null;
            }

        }

        /// <summary>
        /// Surface of the luminaire
        /// </summary>
        public Surface LuminaireSurface { get => _luminaireSurface; set => _luminaireSurface = value; }
        /// <summary>
        /// The optical axis of the luminaire
        /// </summary>
        public Vector OpticalAxis
        {
            
            get
            {
                // Points opposite to the surface normal, as Vector.Null minus the normal.
                if (LuminaireSurface != null)
                    return Vector.Null - LuminaireSurface.Normal;
                else 
                    return Vector.Null;
            }

        }
        /// <summary>
        /// The intensity distribution of the luminaire
        /// </summary>
        public IntensityDistribution Distribution { get => _distribution; set => _distribution = value; }
        /// <summary>
        /// Total Luminous Flux of the luminaire
        /// </summary>
        public double TotalLuminousFlux { get 
            { 
                if(this.Distribution != null)
                    return this.Distribution.TotalFlux;
                return 0; }  }
        /// <summary>
        /// Total Lamp Flux of the luminaire
        /// </summary>
        public double TotalLampFlux { get
            { 
                if(this.Distribution != null)
                    return this.Distribution.LampFlux;
                return 0; }  }
        /// <summary>
        /// Downward Flux of the luminaire
        /// </summary>
        public double DownwardFlux { get
            { 
                if(this.Distribution != null) 
                    return this.Distribution.DownwardFlux;
                return 0;} }
        /// <summary>
        /// Alias for Downward Flux
        /// </summary>
        public double DLOR { get => DownwardFlux; }
        /// <summary>
        /// Upward Flux of the luminaire
        /// </summary>
        public double UpwardFlux { get
            { 
                if(this.Distribution != null) 
                    return this.Distribution.UpwardFlux;
                return 0;} }
        /// <summary>
        /// Alias for Upward Flux
        /// </summary>
        public double DLUR { get => UpwardFlux; }
        private double _length;
        private double _width;
        private double _height;

        /// <summary>
        /// Length of the luminaire, default in the x-direction
        /// </summary>
        public double Length { 
            get {
                // A zero length is filled in from the longer of the surface's u and v axes and
                // cached; Width takes the shorter.
                if (this._length == 0)
                    this._length = Math.Max(this.LuminaireSurface.u.Length,this.LuminaireSurface.v.Length);
                return _length; 
            } 
            private set => _length= value; }
        /// <summary>
        /// Width of the luminaire, default in the y-direction
        /// </summary>
        public double Width
        {
            get
            {
                if (this._width == 0)
                    this._width = Math.Min(this.LuminaireSurface.u.Length, this.LuminaireSurface.v.Length);
                return _width;
            }
            private set => _width = value;
        }

        public double Height { get => _height; private set => _height = value; }

        public override string ToString()
        {
            return this.Distribution.ToString()+" @ "+ this.Position.ToString();
        }

        /// <summary>
        /// Copies position, size and distribution; the distribution object is shared, not copied;
        /// on an exception the result is null.
        /// </summary>
        internal Luminaire Clone()
        {
            Luminaire luminaire = null;
            try
            {
                luminaire = new Luminaire(this.Position, this.Width, this.Length, this.Height, this.Distribution);
            }
            catch (Exception ex)
            {
                string en = ex.Message;
            }

            return luminaire;
            
        }
        /// <summary>
        /// Constructor for luminaire
        /// </summary>
        public Luminaire()
        {
            this.LuminaireSurface = new Surface(new Vector(0,0,0), new Vector(1,0,0), new Vector(0,1,0));
        }

        /// <summary>
        /// Constructor for luminaire
        /// </summary>
        /// <param name="position">Position of the luminaire</param>
        /// <param name="distribution">Intensity distribution of the luminaire</param>
        public Luminaire(Point position,IntensityDistribution distribution)
            : this()
        {
            this.LuminaireSurface = new Surface((Vector)position, new Vector(1, 0, 0), new Vector(0, 1, 0));
            this.Distribution = distribution;
        }
        /// <summary>
        /// Constructor for luminaire
        /// </summary>
        /// <param name="position">Position of the luminaire</param>
        /// <param name="width">Width of the luminaire (y)</param>
        /// <param name="length">Length of the luminaire (x)</param>
        /// <param name="height">Height of the luminaire (z)</param>
        /// <param name="distribution">Intensity distribution of the luminaire</param>
        public Luminaire(Point position, double width, double length, double height, IntensityDistribution distribution)
            : this()
        {
            // Width and Length are set first; the fixed unit axes of the new surface do not change
            // them because the values are already cached.
            this.Width = width;
            this.Length = length;
            this.Height = height;
            this.LuminaireSurface = new Surface((Vector)position, new Vector(1, 0, 0), new Vector(0, 1, 0));
            this.Distribution = distribution;
        }
       
        /// <summary>
        /// Returns the view vector to the given point on the plane or surface
        /// </summary>
        /// <param name="point">View point</param>
        /// <returns></returns>
        public Vector GetVectorToPoint(Point point)
        {
            return new Vector(this.Position, point);
        }
        /// <summary>
        /// Gets the intensity for a vector from the origin to the point
        /// </summary>
        /// <param name="p">The vector from the luminaire to the point in planar coordinates</param>
        /// <returns></returns>
        public double GetIntensityToPoint(Vector p)
        {
            double Phi;
            Phi = p.Phi;
            double gamma;
            // Gamma is the polar angle of the optical axis minus that of the view vector.
            gamma = this.OpticalAxis.Theta-p.Theta ;

            double intensity = this.Distribution.Interpolate(Phi, gamma);
            return intensity;
        }
        /// <summary>
        /// Built sub luminaires for a given divisor (not unit indipendent!)
        /// </summary>
        /// <param name="divisor">Number of sub luminaires to create</param>
        /// <returns></returns>
        internal List<Luminaire> BuildSubLuminaires(int divisor)
        {
            List<Luminaire> luminaires = new List<Luminaire>();
            try
            {
                // With a divisor of 1 the list holds this instance itself, not a copy.
                if (divisor == 1)
                {
                    luminaires.Add(this);
                }
                else
                {
                    // Splits the distribution into equal parts and places the parts along the
                    // C90-G90 axis, stepLength apart and centred on the luminaire: divisor 3
                    // gives offsets -1, 0 and 1 stepLength, divisor 4 -1.5 to 1.5.
                    IntensityDistribution newDistribution = this.Distribution / divisor;
                    double stepLength = this.Length / divisor;
                    Vector length = this.C90G90.Normalized;
                    double middle = (divisor - 1) / 2.0;
                    for (int i = 0; i < divisor; i++)
                    {
                        double factor = (i - middle) * stepLength;
                        Luminaire luminaire = new Luminaire(this.Position + factor * length, this.Width, this.Length / divisor, this.Height, newDistribution);
                        luminaires.Add(luminaire);
                    }
                }
            }
            catch (Exception ex)
            {
                string en = ex.Message;
            }
            return luminaires;
        }
        
    }
}
