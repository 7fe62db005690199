using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using Photometry.Utilities;
using Photometry.Distribution.Systems;
using Photometry.Distribution.Operators;
using System.Text;
using Photometry.Raytracing;

namespace Photometry.Distribution
{
    /// <summary>
    /// Data class of a photometric intensity distribution distribution
    /// </summary>
    /// <remarks>
    ///     results[azimuthindex, polarindex]
    ///     azimuth index starts with 0 and increases with increasing azimuth angle
    ///     polar index starts with 0 and increases with increasing polar angle
    ///     
    /// If the azimuth angles do not coincide with the plane system symmetry they will be corrected accordingly with nodos beeing added
    /// 
    /// IntensityDistribution only ever works on the definition of a system, not directly on a distribution
    /// from A GONIOMETRIC MEASUREMENT the raw data is taken and transformed to a intensity distribution
    /// </remarks>
    public class IntensityDistribution
    {
		#region Fields
        private double _maximum = -1;
        private double _minimum = -1;
        #endregion

		#region Properties

		/// <summary>
		/// Name of the distribution
		/// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

		/// <summary>
		/// Definition of the system of planes the IntensityDistribution is based on
		/// </summary>
		/// <seealso cref="ISystemOfPlanes"/>
        private ISystemOfPlanes _system;
        public ISystemOfPlanes System
        {
            get { return _system; }
            set { _system = value; }
        }

		/// <summary>
		/// Azimuth angles of the complete plane system
		/// </summary>
		/// <seealso cref="AngleList"/>
		private CircularAngleList _azimuthAngles;
		public CircularAngleList AzimuthAngles
		{
			get { return _azimuthAngles; }
			private set { _azimuthAngles = value; }
		}

		/// <summary>
		/// Polar angles of the planes
		/// </summary>
		/// <seealso cref="AngleList"/>
		private AngleList _polarAngles;
        public AngleList PolarAngles
        {
            get { return _polarAngles; }
            private set { _polarAngles = value; }
        }

		/// <summary>
		/// Double based intensity array
		/// </summary>
        #region DIntensities

        private Lazy<double[,]> _dIntensities = null;
        private double[,] dIntensities;
        public double[,] DIntensities
        {
            get
            {
                // Exactly one of dIntensities or the lazy builder is set by each constructor, so
                // this never falls through to a null Lazy in normal use.
                if (dIntensities == null)
                {
                    return _dIntensities.Value;
                }
                return dIntensities;
            }
            private set { dIntensities = value; }
        }

        #endregion

		/// <summary>
		/// Quaternion based intensity array
		/// isn't calculated from raw data anymore
		/// </summary>
        #region QIntensities

        private Lazy<Quaternion[,]> _qIntensities = null;
        private Quaternion[,] qIntensities;
        public Quaternion[,] QIntensities
        {
            get
            {
                // Same lazy pattern as DIntensities, but sourced the other way round.
                if(qIntensities== null)
                {
                    return _qIntensities.Value;
                }
                return qIntensities;
            }
            private set { qIntensities = value; }
        }

        #endregion

		private LVKDirections? _direction;
        public LVKDirections Direction
        {
            get
            {
                // Derived once from the polar range and cached. Data starting below 90 and ending
                // at or below 90 is Down, data spanning past 90 is UpDn, and data starting at 90
                // or above is Up.
                if(_direction == null)
                {
                    if(PolarAngles.Min < 90.0)
                    {
                        if(PolarAngles.Max <= 90.0)
                        {
                            _direction = LVKDirections.Down;
                        }
                        else
                        {
                            _direction = LVKDirections.UpDn;
                        }
                    }
                    else
                    {
                        _direction = LVKDirections.Up;
                    }
                }
                return (LVKDirections)_direction;
            }
        }

		/// <summary>
		/// Maximum value of the intensity array
		/// computes maximum if not allready done
		/// </summary>

        public double Maximum
        {
            get
            {
                // -1 serves as the "not computed" marker. A true maximum of -1 would be recomputed
                // on every read.
                if (_maximum == -1 && DIntensities != null)
                {
                    _maximum = DIntensities.Max2D();
                }
                return _maximum;
            }
            private set { _maximum = value; }
        }

		/// <summary>
        /// Maximum position in the intensity array
		/// computes maximum if not allready done
		/// </summary>
        private int[] _maxPosition;
        public int[] MaxPosition
        {
            get
            {
                if (_maxPosition == null)
                {
                    // A single scan fills both positions; whichever property is read first caches
                    // both of them. Position arrays are {azimuthIndex, polarIndex}.
                    int[][] maxminpos = FindMinMax(DIntensities);
                    MinPosition = maxminpos[0];
                    _maxPosition = maxminpos[1];
                }
                return _maxPosition;
            }
            set { _maxPosition = value; }
        }

		/// <summary>
		/// Minimum value of the intensity array
		/// computes minimum if not allready done
		/// </summary>
        public double Minimum
        {
            get
            {
                // Same -1 marker as Maximum, but DIntensities is not checked for null here.
                if (_minimum == -1)
                {
                    _minimum = DIntensities.Min2D();
                }
                return _minimum;
            }
            private set { _minimum = value; }
        }

		/// <summary>
		/// Minimum position in the intensity array
		/// computes minimum if not allready done
		/// </summary>
        private int[] _minPosition;
        public int[] MinPosition
        {
            get
            {
                if (_minPosition == null)
                {
                    int[][] maxminpos = FindMinMax(DIntensities);
                    _minPosition = maxminpos[0];
                    MaxPosition = maxminpos[1];
                }
                return _minPosition;
            }
            set { _minPosition = value; }
        }

		/// <summary>
		/// Access to the intensity array
		/// </summary>
		/// <param name="azimuthindex">Index of the azimuth angle</param>
		/// <param name="polarindex">Index of the polar angle</param>
		/// <returns></returns>
        public double this[int azimuthindex, int polarindex]
        {
            get { return DIntensities[azimuthindex, polarindex]; }
        }

		/// <summary>
		/// Access to the intensity array by angles
		/// </summary>
		/// <param name="azimuthangle">Azimuth angle</param>
		/// <param name="polarangle">Polar angle</param>
		/// <returns></returns>
        public double this[double azimuthangle, double polarangle]
        {
            get
            {
                int azimuthindex = AzimuthAngles.GetIndex(azimuthangle);
                int polarindex = PolarAngles.GetIndex(polarangle);
                return DIntensities[azimuthindex, polarindex];
            }
        }

		private double[] _directRatios;

        public double[] DirectRatio
        {
            get
            {
                if (_directRatios == null)
                {
                    _directRatios = ComputeDirectRatios();
                }
                return _directRatios;
            }
            set { _directRatios = value; }
        }

		/// <summary>
		/// Interpolation degree that will be used in linear, cubic, lagrange and spline interpolation
		/// </summary>
        private InterpolationTypes _interpolation = InterpolationTypes.Linear;
        public InterpolationTypes Interpolation
        {
            get { return _interpolation; }
            set
            {
                _interpolation = value;
                // Keeps the function and the neighbour count consistent; InterpolateQuaternion
                // requests InterpolationDegree neighbours per axis. Setting a value not listed
                // here leaves the previous function and degree in place.
                switch (_interpolation)
                {
                    case InterpolationTypes.Linear:
                        InterpolationFunction = SpatialInterpolation.Bilinear;
                        InterpolationDegree = 2;
                        break;
                    case InterpolationTypes.Lagrange:
                        InterpolationFunction = SpatialInterpolation.BicubicLagrange;
                        InterpolationDegree = 3;
                        break;
                    case InterpolationTypes.CubicSpline:
                        InterpolationFunction = SpatialInterpolation.BicubicSpline;
                        InterpolationDegree = 4;
                        break;
                }
            }
        }

		/// <summary>
		/// Intensity values as acually measured
		/// will be saved here
		/// </summary>
		private double[,] _rawData;
        public double[,] RawData
        {
            get { return _rawData; }
            set { _rawData = value; }
        }

		/// <summary>
		/// Acually measured azimuth angles
		/// </summary>
		#region RawAzimuth

		private double[] _rawAzimuth;
		public double[] RawAzimuth
		{
			get { return _rawAzimuth; }
			set { _rawAzimuth = value; }
		}

		#endregion

		/// <summary>
		/// Acually measured polar angles
		/// </summary>
		#region RawPolar

		private double[] _rawPolar;
		public double[] RawPolar
		{
			get { return _rawPolar; }
			set { _rawPolar = value; }
		}

		#endregion

		/// <summary>
		/// Sum of the intensities multiplied with solid angles integrated over the hole sphere.
		/// </summary>
		private double _totalFlux;
        public double TotalFlux
        {
            get
            {
                // Zero or negative is treated as "not computed", so a distribution whose flux
                // really is 0 recomputes it on every read.
                if (_totalFlux <= 0)
                {
                    _totalFlux = System.ComputeTotalFlux(AzimuthAngles, PolarAngles, DIntensities);
                }
                return _totalFlux;
            }
        }
        
		/// <summary>
		/// Light output ratio of the LUT measured
		/// </summary>
		/// <remarks>
		/// Returns 1 if setter is never called
		/// </remarks>
		public double LightOutputRatio
        {
            // With LampFlux unset, LampFlux takes TotalFlux and this ratio is 1. If TotalFlux is
            // 0, the division is 0/0 and gives NaN.
            get { return TotalFlux / LampFlux; }
            set { return ; }    // setting is meaningless because of the dependency to TotalFlux
        }

		/// <summary>
		/// Lumen output of the LUT used for measuring
		/// </summary>
		/// <remarks>
		/// If not set it equals the TotalFlux and LightOutputRatio is 1
		/// </remarks>
		private double _lampFlux;
        public double LampFlux
        {
            get {
                    // 0 means unset. Reading LampFlux before any value is assigned stores
                    // TotalFlux permanently, so a later change to the intensities does not update
                    // it.
                    if (_lampFlux == 0)
                        _lampFlux = this.TotalFlux;
                    return _lampFlux;
                }
            set { _lampFlux = value; }

        }
		
		/// <summary>
		/// The fraction of flux emitted below the target plane or the physical plane of the intensity array measured
		/// </summary>
		private double? _downwardFluxFraction;
        public double DownwardFluxFraction
        {
            get
            {
                // Computed on first read and cached. Partial flux to 90° is divided by TotalFlux
                // and clamped to [0,1], so interpolation overshoot cannot produce a fraction
                // outside that range.
                if(_downwardFluxFraction == null)
                {
                    _downwardFluxFraction = InterpolatePartialFlux(90.0);
                    _downwardFluxFraction = _downwardFluxFraction / TotalFlux;
                    _downwardFluxFraction = Math.Max((double)_downwardFluxFraction, 0.0);
                    _downwardFluxFraction = Math.Min((double)_downwardFluxFraction, 1.0);
                }
                return (double)_downwardFluxFraction;
            }
            set { _downwardFluxFraction = value; }
        }
        
		/// <summary>
		/// The flux emitted below the target plane or the physical plane of the intensity array measured.
		/// In Lumen (according to CIE 70 1987)
		/// </summary>
		public double DownwardFlux
        {
            get { return TotalFlux * DownwardFluxFraction; }
        }
        
		/// <summary>
		/// The fraction of flux emitted above the target plane or the physical plane of the intensity array measured
		/// </summary>
		public double UpwardFluxFraction
        {
            get { return 1.0 - DownwardFluxFraction; }
        }
        
		/// <summary>
		/// The flux emitted above the target plane or the physical plane of the intensity array measured.
		/// In Lumen (according to CIE 70 1987)
		/// </summary>
		public double UpwardFlux
        {
            get { return TotalFlux * UpwardFluxFraction; }
        }

		/// <summary>
		/// An array of the partial fluxes of each zone of data
		/// translating the intensities calculated to partspheres of light which is equal to the luminous power transmitted by the source
		/// </summary>
		private double[] _partialFluxes;
        public double[] PartialFluxes
        {
            get
            {
                if (_partialFluxes == null)
                {
                    // Running sum of ZonalFluxes: entry i is the flux from the first polar angle up
                    // to polar angle i, the zones before it. For zonal values 10, 20 and 30 this
                    // gives 0, 10, 30. DINEN13032 zones are centred on their rows (the first and
                    // last end at theirs), so there entry i ends in the middle of row i's own
                    // zone: 0, 20, 60.
                    double[] retarr = new double[ZonalFluxes.Length];
                    bool centred = System.FluxComputation == LuminousFluxComputations.DINEN13032;
                    for (int i1 = 1; i1 < retarr.Length; i1++)
                    {
                        retarr[i1] = !centred ? ZonalFluxes[i1 - 1] + retarr[i1 - 1]
                            : retarr[i1 - 1] + ZonalFluxes[i1 - 1] * (i1 == 1 ? 1 : 0.5) + ZonalFluxes[i1] * (i1 == retarr.Length - 1 ? 1 : 0.5);
                    }
                    _partialFluxes = retarr;
                }
                return _partialFluxes;
            }
        }

		/// <summary>
		/// An array of the surface flux of each zone of data
		/// translating the intensities calculated to Lumen of the defined surface sections
		/// </summary>
		#region ZonalFluxes

		private double[] _zonalFluxes;
		public double[] ZonalFluxes
		{
			get
			{
				if (_zonalFluxes == null)
				{
					_zonalFluxes = System.ComputePartialPolarFluxes(System.FluxComputation, AzimuthAngles, PolarAngles, DIntensities);
				}
				return _zonalFluxes;
			}
		}

		#endregion

		#region FCL

		/// <summary>
		/// FCL1..4 are cumulative flux from the first polar angle up to 41.4, 60, 75.5 and 90
		/// degrees, each computed once and cached.
		/// </summary>
		private double[] fcl_angles = new double[] { 41.4, 60.0, 75.5, 90.0 };
		public double FCL1
		{
			get
			{
				if (_fCL1 == null)
				{
					_fCL1 = InterpolatePartialFlux(fcl_angles[0]);
				}
				return (double)_fCL1;
			}
		}
		public double FCL2
		{
			get
			{
				if (_fCL2 == null)
				{
					_fCL2 = InterpolatePartialFlux(fcl_angles[1]);
				}
				return (double)_fCL2;
			}
		}
		public double FCL3
		{
			get
			{
				if (_fCL3 == null)
				{
					_fCL3 = InterpolatePartialFlux(fcl_angles[2]);
				}
				return (double)_fCL3;
			}
		}
		public double FCL4
		{
			get
			{
				if (_fCL4 == null)
				{
					_fCL4 = InterpolatePartialFlux(fcl_angles[3]);
				}
				return (double)_fCL4;
			}
		}
		private double? _fCL1;
		private double? _fCL2;
		private double? _fCL3;
		private double? _fCL4;

		#endregion

		#region FCU

		/// <summary>
		/// FCU1..4 are flux above 138.6, 120, 104.5 and 90 degrees, taken as the total minus
		/// partial flux and clamped at 0, so a rounding excess never turns negative.
		/// </summary>
		private double[] fcu_angles = new double[] { 138.6, 120.0, 104.5, 90.0 };
        public double FCU1
        {
            get
            {
                if (_fCU1 == null)
                {
                    double temp = InterpolatePartialFlux(fcu_angles[0]);
                    _fCU1 = TotalFlux - temp;
                    _fCU1 = Math.Max((double)_fCU1, 0.0);
                }
                return (double)_fCU1;
            }
        }
        public double FCU2
        {
            get
            {
                if (_fCU2 == null)
                {
                    double temp = InterpolatePartialFlux(fcu_angles[1]);
                    _fCU2 = TotalFlux - temp;
                    _fCU2 = Math.Max((double)_fCU2, 0.0);
                }
                return (double)_fCU2;
            }
        }
        public double FCU3
        {
            get
            {
                if (_fCU3 == null)
                {
                    double temp = InterpolatePartialFlux(fcu_angles[2]);
                    _fCU3 = TotalFlux - temp;
                    _fCU3 = Math.Max((double)_fCU3, 0.0);
                }
                return (double)_fCU3;
            }
        }
        public double FCU4
        {
            get
            {
                if (_fCU4 == null)
                {
                    double temp = InterpolatePartialFlux(fcu_angles[3]);
                    _fCU4 = TotalFlux - temp;
                    _fCU4 = Math.Max((double)_fCU4, 0.0);
                }
                return (double)_fCU4;
            }
        }
        private double? _fCU1;
        private double? _fCU2;
        private double? _fCU3;
        private double? _fCU4;
		#endregion

		/// <summary>
		/// Symmetry of the azimuth angles
		/// </summary>
		#region Symmetry

		public Symmetries Symmetry
        {
            get { return this.AzimuthAngles.Symmetry; }
        }

		#endregion

		/// <summary>
		/// Partial flux up to a polar angle. An exact grid hit returns the cumulative flux at that
		/// row. Between rows it interpolates linearly: with PartialFluxes 100 at 80° and 200 at
		/// 100°, the value at 90° is 150. Above the maximum it returns the total, and below the
		/// minimum it returns 0.
		/// </summary>
		public double InterpolatePartialFlux(double angle)
        {
            double result = 0;
            if(PolarAngles.Angles.Contains(angle))
            {
                int ind = PolarAngles.Angles.IndexOf(angle);
                result = PartialFluxes[ind];
            }
            else
            {
                // Neighbours are used for linear interpolation only, whatever Interpolation is set
                // to.
                Tuple<double, int>[] neighbours = PolarAngles.GetNeighbourAngles(angle, 2);
                if (neighbours != null)
                {
                    double frac = (angle - neighbours[0].Item1) / (neighbours[1].Item1 - neighbours[0].Item1);
                    double a = PartialFluxes[neighbours[0].Item2];
                    double da = PartialFluxes[neighbours[1].Item2] - a;
                    result = a + (frac * da);
                }
                else if (angle > PolarAngles.Max)
                {
                    result = PartialFluxes.Last();
                }
                else
                {
                    result = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Full width half maximum angles in all 4 quadrants
        /// </summary>
        /// <returns></returns>
        #region FWHMAngles

        private Lazy<double[]> _fWHMAngles;
        public double[] FWHMAngles
        {
            get
            {
                if (_fWHMAngles == null)
                {
                    _fWHMAngles = new Lazy<double[]>(CalcFWHMAngles);
                }
                return _fWHMAngles.Value;
            }
        }

        #endregion

        /// <summary>
        /// Full width twentieth maximum angles in all 4 quadrants
        /// </summary>
        /// <returns></returns>
        #region FWTMAngles

        private Lazy<double[]> _fWTMAngles;
        public double[] FWTMAngles
        {
            get
            {
                if (_fWTMAngles == null)
                {
                    _fWTMAngles = new Lazy<double[]>(CalcFWTMAngles);
                }
                return _fWTMAngles.Value;
            }
        }

        #endregion

        /// <summary>
        /// Beam angle of the intensity data: the full width at half maximum in the C0/C180 plane
        /// </summary>
        #region BeamAngle

        public double BeamAngle
        {
            get { return FWHMAngles[0] - FWHMAngles[2]; }
        }

        #endregion

		/// <summary>
		/// Was mean data computed from raw data?
		/// written in constructor
		/// </summary>
		private bool _meanDataModified;
        public bool MeanDataModified
        {
            get { return _meanDataModified; }
            private set { _meanDataModified = value; }
        }

		private static bool _correctPolarZeroToMean = true;
        public static bool CorrectPolarZeroToMean
        {
            get { return _correctPolarZeroToMean; }
        }

		/// <summary>
		/// Returns ten zeros; nothing is computed here.
		/// </summary>
		private double[] ComputeDirectRatios()
		{
			double[] retval = new double[10];
			return retval;
		}

		/// <summary>
		/// Interpolates a quaternion from neighbour direction quaternions
		/// </summary>
		/// <param name="direction">The Quaternion with imaginary units</param>
		/// <param name="sourceazimuthangle">The source azimuth angle of the quaternion to interpolate</param>
		/// <param name="sourcepolarangle">The source polar angle of the quaternion to interpolate</param>
		/// <returns></returns>
		public Quaternion InterpolateQuaternion(Quaternion direction, double sourceazimuthangle, double sourcepolarangle)
		{
			Quaternion retQ = new Quaternion();
			try
			{
				Tuple<double, int>[] neighbourazimuth = AzimuthAngles.GetNeighbourAngles(sourceazimuthangle, InterpolationDegree);
				Tuple<double, int>[] neighbourpolar = PolarAngles.GetNeighbourAngles(sourcepolarangle, InterpolationDegree);
				if (neighbourazimuth == null)
					throw new NullReferenceException("azimuthangles == null in InterpolateQuaternion");
				if (neighbourpolar == null)
					throw new NullReferenceException("polarangles == null in InterpolateQuaternion");
				// create azimuthangles x polarangles array to interpolate from
				double[,] neighbourquaternions = new double[neighbourazimuth.Length, neighbourpolar.Length];
				double neighboursazimuth;
				double neighbourspolar;
				for (int i = 0; i < neighbourazimuth.Length; i++)
				{
					neighboursazimuth = neighbourazimuth[i].Item1;
					for (int j = 0; j < neighbourpolar.Length; j++)
					{
						try
						{
							neighbourspolar = neighbourpolar[j].Item1;
							// Neighbours flagged with a negative index contribute 0 intensity, so
							// samples beyond the grid pull the interpolated value toward zero.
							if (neighbourazimuth[i].Item2 < 0 || neighbourpolar[j].Item2 < 0)
								neighbourquaternions[i, j] = 0.0;
							else
								neighbourquaternions[i, j] = QIntensities[neighbourazimuth[i].Item2, neighbourpolar[j].Item2].Real;
						}
						catch (Exception ex)
						{
							throw new Exception("Error in InterpolateQuaternion for|for: " + ex.Message);
						}
					}
				}
				double intensity = InterpolationFunction(neighbourazimuth.Select(x => x.Item1).ToArray(), neighbourpolar.Select(x => x.Item1).ToArray(), neighbourquaternions, sourceazimuthangle, sourcepolarangle);
				retQ = new Quaternion(intensity, direction.ImagX, direction.ImagY, direction.ImagZ);
			}
			catch (Exception ex)
			{
				throw new Exception("Error in InterpolateQuaternion: " + ex.Message);
			}
			return retQ;
		}

		/// <summary>
		/// Converts itself to a new Intensity distribution based on the target coordinate system.
		/// </summary>
		/// <param name="targetsystem">Target coordinate system.</param>
		/// <param name="targetazimuthangles"></param>
		/// <param name="targetpolarangles"></param>
		/// <param name="luminousfluxcorrection">Should luminous flux be kept constant?</param>
		/// <returns>a new Intensity Distribution.</returns>
		[Obsolete("Please use ConvertTo(ISystemOfPlanes targetsystem, double targetpolarangle_delta, double targetazimuthangle_delta) to avoid angular problems. This method will removed in Version 2.0")]
		public IntensityDistribution ConvertTo(ISystemOfPlanes targetsystem, double[] targetazimuthangles, double[] targetpolarangles, bool luminousfluxcorrection = true)
		{
			return ConvertTo(targetsystem, new CircularAngleList(targetazimuthangles, true), new AngleList(targetpolarangles), luminousfluxcorrection);
		}
		[Obsolete("Please use ConvertTo(ISystemOfPlanes targetsystem, double targetpolarangle_delta, double targetazimuthangle_delta) to avoid angular problems. This method will removed in Version 2.0")]
		public IntensityDistribution ConvertTo(ISystemOfPlanes targetsystem, CircularAngleList targetazimuthangles, AngleList targetpolarangles, bool luminousfluxcorrection = true)
		{
			Quaternion[,] convertedQIntensities = new Quaternion[targetazimuthangles.Count, targetpolarangles.Count];
			double[,] convertedIntensities = new double[targetazimuthangles.Count, targetpolarangles.Count];
			for (int iazimuth = 0; iazimuth < targetazimuthangles.Count; iazimuth++)
			{
				for (int ipolar = 0; ipolar < targetpolarangles.Count; ipolar++)
				{
					try
					{
						// This is the azimuth, polar order. The resulting quaternion is the target
						// direction, and System.GetAngles turns it back into source-system angles.
						Quaternion targetquaternion = targetsystem.GetQuaternion(targetazimuthangles.Angles[iazimuth], targetpolarangles[ipolar]);
						double[] sourceangles = System.GetAngles(targetquaternion);                 // sourceangles = the angles of the initial distribution system that hit the target
						// Rounding removes float noise so that the exact-hit equality checks in
						// QuaternionInterpolation can match grid angles.
						MathHelper.RoundToDoublePrecision(ref sourceangles);
						convertedQIntensities[iazimuth, ipolar] = QuaternionInterpolation(targetquaternion, sourceangles[0], sourceangles[1]);
					}
					catch (Exception ex)
					{
						throw new Exception("Error during Interpolation", ex);
					}
					convertedIntensities[iazimuth, ipolar] = convertedQIntensities[iazimuth, ipolar].Real;      // Intensities are stored in the real parts of the quaternions
				}
			}
			// Landing target: targetarimuthangles, targetpolarangles, targetsystem
			IntensityDistribution converteddistribution = new IntensityDistribution(targetsystem, targetazimuthangles, targetpolarangles, convertedIntensities);
			if (luminousfluxcorrection)
			{
				double initialflux = this.TotalFlux;
				double convertedflux = converteddistribution.TotalFlux;
				// Access to luminous fluxes of source and target
				double factor = initialflux / convertedflux;
				// transform with factor
				double[,] correctedintensities = convertedIntensities.ScaleArray(factor);
				// and clone
				converteddistribution = new IntensityDistribution(targetsystem, targetazimuthangles, targetpolarangles, correctedintensities);
			}
			return converteddistribution;
		}

		/// <summary>
		/// interpolates a source QIntensities array to a target QIntensities array using linear interpolation
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="azimuthangle"></param>
		/// <param name="polarangle"></param>
		/// <returns></returns>
		private Quaternion QuaternionInterpolation(Quaternion direction, double azimuthangle, double polarangle)
		{
			Quaternion retquat = Quaternion.Identity;
			Tuple<double, int>[] aangles = AzimuthAngles.GetNeighbourAngles(azimuthangle, 2);
			Tuple<double, int>[] pangles = PolarAngles.GetNeighbourAngles(polarangle, 2);
			if (aangles == null || pangles == null)
			{
				//no known measured values within the angle limits
				// obviously not correct? don't know what to do with points outside light distribution?
				retquat = direction;
			}
			else if (aangles[0].Item1 == azimuthangle || aangles[1].Item1 == azimuthangle)
			{
				if (pangles[0].Item1 == polarangle || pangles[1].Item1 == polarangle)
				{
					int azimuthindex = AzimuthAngles.GetIndex(azimuthangle);
					int polarindex = PolarAngles.GetIndex(polarangle);
					retquat = QIntensities[azimuthindex, polarindex];
				}
				else    // calculate inbetween values using lagrange interpolation
				{
					try
					{
						retquat = InterpolateQuaternion(direction, azimuthangle, polarangle);
					}
					catch (Exception ex)
					{
						throw new Exception("Error during Interpolation", ex);
					}
				}
			}
			else    // calculate inbetween values using lagrange interpolation
			{
				try
				{
					retquat = InterpolateQuaternion(direction, azimuthangle, polarangle);
				}
				catch (Exception ex)
				{
					throw new Exception("Error during Interpolation", ex);
				}
			}
			return retquat;
		}

		/// <summary>
		/// Converts itself to a new Intensity distribution based on the target coordinate system.
		/// </summary>
		/// <param name="targetsystem">Target coordinate system.</param>
		/// <param name="targetazimuth_angle_delta"></param>
		/// <param name="targetpolarangle_delta"></param>
		/// <param name="luminousfluxcorrection">Should luminous flux be kept constant?</param>
		/// <returns>a new Intensity Distribution.</returns>
		public IntensityDistribution ConvertTo(ISystemOfPlanes targetsystem, double targetazimuth_angle_delta, double targetpolarangle_delta, bool luminousfluxcorrection = true)
		{
			CircularAngleList targetazimuthangles = new CircularAngleList(targetsystem.AzimuthAngleMinimum, targetsystem.AzimuthAngleMaximum - targetazimuth_angle_delta, targetazimuth_angle_delta);
			AngleList targetpolarangles = new AngleList(targetsystem.PolarAngleMinimum, targetsystem.PolarAngleMaximum, targetpolarangle_delta);
			Quaternion[,] convertedQIntensities = new Quaternion[targetazimuthangles.Count, targetpolarangles.Count];
			double[,] convertedIntensities = new double[targetazimuthangles.Count, targetpolarangles.Count];
			for (int iazimuth = 0; iazimuth < targetazimuthangles.Count; iazimuth++)
			{
				double azimuth = targetazimuthangles[iazimuth];
				for (int ipolar = 0; ipolar < targetpolarangles.Count; ipolar++)
				{
					try
					{
						double polar = targetpolarangles[ipolar];
						Quaternion targetquaternion = targetsystem.GetQuaternion(azimuth, polar);
						double[] sourceangles = System.GetAngles(targetquaternion);                 // sourceangles = the angles of the initial distribution system that hit the target
						// The first rounding makes the exact-hit comparisons below possible; this
						// second call repeats it on the same values.
						MathHelper.RoundToDoublePrecision(ref sourceangles);
						MathHelper.RoundToDoublePrecision(ref sourceangles);

						Tuple<double, int>[] aneighbours = AzimuthAngles.GetNeighbourAngles(sourceangles[0], 2);
						Tuple<double, int>[] pneighbours = PolarAngles.GetNeighbourAngles(sourceangles[1], 2);
						try
						{
							// When no neighbours exist, the target gets a quaternion with
							// intensity 0 for that direction rather than the unchanged direction
							// used by QuaternionInterpolation.
							if (aneighbours == null || pneighbours == null)
							{
								// obviously not correct? don't know what to do with points outside light distribution?
								convertedQIntensities[iazimuth, ipolar] = targetsystem.GetQuaternion(targetazimuthangles[iazimuth], targetpolarangles[ipolar], 0);
							}
							else if (aneighbours[0].Item1 == sourceangles[0] || aneighbours[1].Item1 == sourceangles[0])
							{
								if (pneighbours[0].Item1 == sourceangles[1] || pneighbours[1].Item1 == sourceangles[1])
								{
									int azimuthindex = AzimuthAngles.GetIndex(sourceangles[0]);
									int polarindex = PolarAngles.GetIndex(sourceangles[1]);
									convertedQIntensities[iazimuth, ipolar] = QIntensities[azimuthindex, polarindex];
								}
								else    // calculate inbetween values using lagrange interpolation
								{
									try
									{
										convertedQIntensities[iazimuth, ipolar] = InterpolateQuaternion(targetquaternion, sourceangles[0], sourceangles[1]);
									}
									catch (Exception ex)
									{
										throw new Exception("Error during Interpolation", ex);
									}
								}
							}
							else    // calculate inbetween values using lagrange interpolation
							{
								try
								{
									convertedQIntensities[iazimuth, ipolar] = InterpolateQuaternion(targetquaternion, sourceangles[0], sourceangles[1]);
								}
								catch (Exception ex)
								{
									throw new Exception("Error during Interpolation", ex);
								}
							}
						}
						catch (Exception ex)
						{
							throw new Exception("Error during Interpolation", ex);
						}
					}
					catch (Exception ex)
					{
						throw new Exception("Error during Interpolation", ex);
					}
					convertedIntensities[iazimuth, ipolar] = convertedQIntensities[iazimuth, ipolar].Real;      // Intensities are stored in the real parts of the quaternions
				}
			}
			// Landing target: targetarimuthangles, targetpolarangles, targetsystem
			IntensityDistribution converteddistribution = new IntensityDistribution(targetsystem, targetazimuthangles, targetpolarangles, convertedIntensities);
			if (luminousfluxcorrection)
			{
				double initialflux = this.TotalFlux;
				double convertedflux = converteddistribution.TotalFlux;
				// Access to luminous fluxes of source and target
				double factor = initialflux / convertedflux;
				// transform with factor
				double[,] correctedintensities = convertedIntensities.ScaleArray(factor);
				// and clone
				converteddistribution = new IntensityDistribution(targetsystem, targetazimuthangles, targetpolarangles, correctedintensities);
			}
			return converteddistribution;
		}

		/// <summary>
		/// Converts the light distribution to a different picture representation and returns a new IntensityDistribution 
		/// with corresponding to the target plane system.
		/// </summary>
		/// <param name="targetsystem">the target plane system containing targetangles</param>
		/// <returns>A converted intensity distribution based on the targetangles</returns>
		public IntensityDistribution RawConvertTo(ISystemOfPlanes targetsystem)
		{
			IntensityDistribution result = null;
			try
			{
				double[,] convertedintensities = new double[AzimuthAngles.FullCount, PolarAngles.Count];
				List<double> convertedazimuthangles = new List<double>();
				double polarangle = (System.PolarAngleMaximum + System.PolarAngleMinimum) / 2;
				foreach (double aangle in AzimuthAngles.Angles)
				{
					Quaternion currentquaternion = System.GetQuaternion(aangle, polarangle);
					double[] convertedangles = targetsystem.GetAngles(currentquaternion);
					MathHelper.RoundToDoublePrecision(ref convertedangles);
					convertedazimuthangles.Add(convertedangles[0]);
				}
				List<double> sortedazimuthangles = new List<double>(convertedazimuthangles);
				sortedazimuthangles.Sort();
				List<double> convertedpolarangles = new List<double>();
				double azimuthangle = (double)(System.AzimuthAngleMaximum + System.AzimuthAngleMinimum) / 2;
				foreach (double pangle in PolarAngles.Angles)
				{
					Quaternion currentquaternion = System.GetQuaternion(azimuthangle, pangle);
					double[] convertedangles = targetsystem.GetAngles(currentquaternion);
					MathHelper.RoundToDoublePrecision(ref convertedangles);
					convertedpolarangles.Add(convertedangles[1]);
				}
				List<double> sortedpolarangles = new List<double>(convertedpolarangles);
				sortedpolarangles.Sort();
				int[] azimuthindices = new int[convertedazimuthangles.Count];
				for (int i = 0; i < sortedazimuthangles.Count; i++)
				{
					double currentvalue = sortedazimuthangles[i];
					// IndexOf returns the first match, so duplicate converted angles would all
					// point to the same source row.
					azimuthindices[i] = convertedazimuthangles.IndexOf(currentvalue);
				}
				int[] polarindices = new int[convertedpolarangles.Count];
				for (int j = 0; j < sortedpolarangles.Count; j++)
				{
					double currentvalue = sortedpolarangles[j];
					polarindices[j] = convertedpolarangles.IndexOf(currentvalue);
				}
				for (int ia = 0; ia < convertedazimuthangles.Count; ia++)
				{
					int sa = azimuthindices[ia];
					for (int pa = 0; pa < convertedpolarangles.Count; pa++)
					{
						// Copies the source row for each sorted position, so the intensities
						// follow their angles into sorted order.
						convertedintensities[ia, pa] = DIntensities[sa, polarindices[pa]];
					}
				}
				result = new IntensityDistribution(targetsystem, new CircularAngleList(sortedazimuthangles, true), new AngleList(sortedpolarangles), convertedintensities);
			}
			catch (Exception ex)
			{
				throw new Exception("Exception in RawConvertTo", ex);
			}
			return result;
		}

		/// <summary>
		/// Building a quaternion based intensity array from a double based intensity array
		/// </summary>
		/// <returns></returns>
		#region BuildQuaternions

		private Quaternion[,] BuildQuaternions()
		{
            Quaternion[,] quaternions;
            quaternions = new Quaternion[AzimuthAngles.FullCount, PolarAngles.Count];
			try
			{
				for (int i = 0; i < AzimuthAngles.FullCount; i++)
				{
					for (int j = 0; j < PolarAngles.Count; j++)
					{
						try
						{
							double azimuthangle = AzimuthAngles[i];
							double polarangle = PolarAngles[j];
							double intensity = DIntensities[i, j];
							// azimuth, polar order, as in the other GetQuaternion calls
							quaternions[i, j] = System.GetQuaternion(azimuthangle, polarangle, intensity);
							System.GetAngles(quaternions[i,j]);
						}
						catch (Exception ex1)
						{
							string emsg = ex1.Message;
						}
					}
				}
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
			}
			return quaternions;
		}

		#endregion

		/// <summary>
		/// Building a double based intensity array from a quaternion based intensity array
		/// </summary>
		/// <returns></returns>
		#region BuildDoubles

		private double[,] BuildDoubles()
		{
			// Reads QIntensities once for each element. When the quaternion-based constructor was
			// used, this is the array passed to it.
			double[,] intensities = new double[AzimuthAngles.FullCount, PolarAngles.Count];
			for (int iazimuth = 0; iazimuth < AzimuthAngles.FullCount; iazimuth++)
			{
				for (int ipolar = 0; ipolar < PolarAngles.Count; ipolar++)
				{
					intensities[iazimuth, ipolar] = QIntensities[iazimuth, ipolar].Real;
				}
			}
			return intensities;
		}

		#endregion

		#region GetExcelString

		/// <summary>
		/// Creates a string to be streamed to a file as excel part
		/// </summary>
		/// <param name="celldivider"></param>
		/// <returns></returns>
		public string GetExcelString(string celldivider = "\t")
		{
			StringBuilder sb = new StringBuilder();
			for (int polarangle = 0; polarangle < PolarAngles.Count; polarangle++)
			{
				for (int azimuthangle = 0; azimuthangle < AzimuthAngles.FullCount; azimuthangle++)
				{
					double measuredvalue = DIntensities[azimuthangle, polarangle];
					// Polar rows and azimuth columns, values only. The current culture is used for
					// number formatting.
					sb.Append(measuredvalue.ToString());
					if (azimuthangle < AzimuthAngles.FullCount - 1)
					{
						sb.Append(celldivider);
					}
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		#endregion

		/// <summary>
		/// Creates a string of the raw measured values to be streamed to a file as excel part
		/// </summary>
		/// <returns></returns>
		#region GetRawExcelString

		public string GetRawExcelString(string celldivider = "\t")
		{
			StringBuilder sb = new StringBuilder();
			// Uses the unexpanded measured arrays, so column counts can differ from
			// GetExcelString.
			for (int polarangle = 0; polarangle < this.RawPolar.Length; polarangle++)
			{
				for (int azimuthangle = 0; azimuthangle < this.RawAzimuth.Length; azimuthangle++)
				{
					double measuredvalue = this.RawData[azimuthangle, polarangle];
					sb.Append(measuredvalue.ToString());
					if (azimuthangle < this.RawAzimuth.Length - 1)
					{
						sb.Append(celldivider);
					}
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		#endregion

		/// <summary>
		/// Makes the first column the angle array
		/// </summary>
		/// <returns></returns>
		#region GetExcelAnglesString

		public string GetExcelAnglesString(string celldivider = "\t")
		{
			// Header cell holds the system name, followed by the azimuth angles. This is the
			// layout FromExcelAnglesString reads back.
			StringBuilder sb = new StringBuilder();
			sb.Append(System.Name);
			sb.Append(celldivider);
			for (int iazimuth = 0; iazimuth < AzimuthAngles.FullCount; iazimuth++)
			{
				sb.Append(AzimuthAngles.FullAngles[iazimuth]);
				if (iazimuth < AzimuthAngles.FullCount - 1)
				{
					sb.Append(celldivider);
				}
			}
			sb.AppendLine();
			for (int ipolar = 0; ipolar < PolarAngles.Count; ipolar++)
			{
				sb.Append(PolarAngles[ipolar]);
				sb.Append(celldivider);
				for (int iazimuth = 0; iazimuth < AzimuthAngles.FullCount; iazimuth++)
				{
					double measuredvalue = DIntensities[iazimuth, ipolar];
					sb.Append(measuredvalue);
					if (iazimuth < AzimuthAngles.FullCount - 1)
					{
						sb.Append(celldivider);
					}
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}
		#endregion

		#region GetAngleLimits

		/// <summary>
		/// Bounds of every grid direction expressed in the target system, as
		/// [[aMin,pMin],[aMax,pMax]]. This visits every azimuth and polar pair once.
		/// </summary>
		public double[,] GetAngleLimits(ISystemOfPlanes targetsystem)
		{
			// return value [[amin,pmin],[amax,pmax]]
			double[,] retval = new double[2, 2];
			Stopwatch sw = Stopwatch.StartNew();
			double lowazimuth = double.MaxValue, highazimuth = double.MinValue, lowpolar = double.MaxValue, highpolar = double.MinValue;
			List<AnglePosition> anglepositions = new List<AnglePosition>();
			for (int ia = 0; ia < AzimuthAngles.FullCount; ia++)
			{
				for (int ip = 0; ip < PolarAngles.Count; ip++)
				{
					anglepositions.Add(new AnglePosition { AzimuthAngle = AzimuthAngles[ia], PolarAngle = PolarAngles[ip] });
				}
			}
			for (int i = 0; i < anglepositions.Count; i++)
			{
				AnglePosition anglepos = anglepositions[i];
				Vector v = this.System.GetVector(anglepos.AzimuthAngle, anglepos.PolarAngle);
				double[] vangles = targetsystem.GetAngles(v);
				if (vangles[0] < lowazimuth)
				{
					lowazimuth = Math.Min(vangles[0], lowazimuth);
				}
				if (vangles[0] > highazimuth)
				{
					highazimuth = Math.Max(vangles[0], highazimuth);
				}
				if (vangles[1] < lowpolar)
				{
					lowpolar = Math.Min(vangles[1], lowpolar);
				}
				if (vangles[1] > highpolar)
				{
					highpolar = Math.Max(vangles[1], highpolar);
				}
			}
			sw.Stop();

			retval[0, 0] = lowazimuth;
			retval[1, 0] = highazimuth;
			retval[0, 1] = lowpolar;
			retval[1, 1] = highpolar;
			return retval;
		}

		#endregion
		#endregion


		#region Methods

		/// <summary>
        /// Returns an array with both angles of the FWHM
        /// </summary>
        /// <returns></returns>
        #region CalcFWHMAngles

        private double[] CalcFWHMAngles()
        {
            return CalcFWHMAngles(relintensity: 0.5);
        }

        #endregion

        #region CalcFWTMAngles

        private double[] CalcFWTMAngles()
        {
            return CalcFWHMAngles(relintensity: 0.1);
        }
        #endregion

        /// <summary>
        /// Shared finder for beam-width angles; relintensity is the fraction of the plane maximum
        /// to search for, 0.5 for FWHM and 0.1 for FWTM. Returns four angles: [0] and [2] from the
        /// 0/180 planes, [1] and [3] from the 90/270 planes. Any angle not found stays 0, and every
        /// exception is swallowed, so a result of all zeros can mean either no crossing or a
        /// failure.
        /// </summary>
        private double[] CalcFWHMAngles(double relintensity)
        {
            double[] retval = new double[4];
            try
            {
                int maxazindex = 0;
                int maxpindex = MaxPosition[1];
                double maxazangle = AzimuthAngles[maxazindex];
                double maxintensity = this.Maximum;
                int azimuth0Idx = AzimuthAngles.GetIndex(0);
                int azimuth90Idx = AzimuthAngles.GetIndex(90);
                int azimuth180Idx = AzimuthAngles.GetIndex(180);
                int azimuth270Idx = AzimuthAngles.GetIndex(270);
                double[] azimuth0 = DIntensities.GetColumn(azimuth0Idx);
                double[] azimuth90 = DIntensities.GetColumn(azimuth90Idx);
                double[] azimuth180 = DIntensities.GetColumn(azimuth180Idx);
                double[] azimuth270 = DIntensities.GetColumn(azimuth270Idx);
                // GetColumn results are only checked for null here; the Max calls that follow
                // throw on an empty column, and that exception is absorbed by the catch below.
                if (azimuth0 != null && azimuth90 != null && azimuth180 != null && azimuth270 != null)
                {
                    double az0max = azimuth0.Max();
                    double az90max = azimuth90.Max();
                    double az180max = azimuth180.Max();
                    double az270max = azimuth270.Max();
                    double maxhorizontalintensity = Math.Max(az0max, az180max);
                    double maxverticalintensity = Math.Max(az90max, az270max);
                    int azimuth0maxindex = azimuth0.GetIndex(maxhorizontalintensity);
                    int azimuth90maxindex = azimuth90.GetIndex(maxverticalintensity);
                    int azimuth180maxindex = azimuth180.GetIndex(maxhorizontalintensity);
                    int azimuth270maxindex = azimuth270.GetIndex(maxverticalintensity);

                    // Joins two opposite half-planes into one profile running through the pole.
                    // The first column is reversed and the second is appended without its first
                    // element, so the shared polar-0 sample appears once. With polar angles 0,5,10
                    // this gives 10,5,0,5,10 in the source order, 2n-1 values.
                    double[] azimuth0and180 = azimuth0.Reverse().Concat(azimuth180.Skip(1).Take(azimuth180.Length - 1)).ToArray();
                    // The threshold is taken from the larger peak of the two opposite planes, not
                    // from the global Maximum. For example, a peak of 800 with relintensity 0.5
                    // searches for the level 400.
                    double[] horizontalangles = FindAngles(azimuth0and180, (double)maxhorizontalintensity*relintensity);
                    double[] azimuth90and270 = azimuth90.Reverse().Concat(azimuth270.Skip(1).Take(azimuth270.Length - 1)).ToArray();
                    double[] verticalangles = FindAngles(azimuth90and270, (double)maxverticalintensity*relintensity);

                    if (horizontalangles != null)
                    {
                        retval[0] = horizontalangles[0];
                        retval[2] = horizontalangles[1];
                    }
                    if (verticalangles != null)
                    {
                        retval[1] = verticalangles[0];
                        retval[3] = verticalangles[1];
                    }
                    // Take Both Horizontal Angles
                    // Take Both Vertical Angles
                    // return 4 angles
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return retval;
        }

        /// <summary>
        /// Single-angle version of FindAngles. Its mirrored angle layout is reversed compared with
        /// FindAngles: negative angles come first. It returns -1 when there is no crossing at all,
        /// and MathHelper.MinusOne when only rising crossings exist.
        /// </summary>
        private double FindAngle(double[] columnvalues, double leveltofind)
        {
            double retval = 0.0;
			double[] angles = this.PolarAngles.AngleArray(); ;
            if (columnvalues.Length != angles.Length && columnvalues.Length == angles.Length * 2 - 1)
            {
                angles = new double[columnvalues.Length];
                for (int i = 0; i < this.PolarAngles.Count; i++)
                {
                    double polarangle = (this.PolarAngles[this.PolarAngles.Count - 1 - i]);
                    angles[i] = -1 * polarangle;
                    angles[columnvalues.Length - 1 - i] = polarangle;
                }
            }

            List<int[]> indicesA = new List<int[]>();
            List<double[]> anglesA = new List<double[]>();
            List<double[]> valuesA = new List<double[]>();
            List<int[]> indicesD = new List<int[]>();
            List<double[]> anglesD = new List<double[]>();
            List<double[]> valuesD = new List<double[]>();
            try
            {
                for (int i = 0; i < columnvalues.Length - 1; i++)
                {
                    if (columnvalues[i] < leveltofind && columnvalues[i + 1] > leveltofind)
                    {
                        indicesA.Add(new int[] { i, i + 1 });
                        anglesA.Add(new double[] { angles[i], angles[i + 1] });
                        valuesA.Add(new double[] { columnvalues[i], columnvalues[i + 1] });
                    }
                    if (columnvalues[i] > leveltofind && columnvalues[i + 1] < leveltofind)
                    {
                        indicesD.Add(new int[] { i, i + 1 });
                        anglesD.Add(new double[] { angles[i], angles[i + 1] });
                        valuesD.Add(new double[] { columnvalues[i], columnvalues[i + 1] });
                    }
                }

                List<double> factorsA = new List<double>();
                List<double> foundanglesA = new List<double>();
                if (indicesA.Count > 0)
                {
                    for (int i = 0; i < indicesA.Count; i++)
                    {
                        double factor = (leveltofind - valuesA[i][0]) / (valuesA[i][1] - valuesA[i][0]);
                        double foundangle = anglesA[i][0] + (anglesA[i][1] - anglesA[i][0]) * factor;
                        factorsA.Add(factor);
                        foundanglesA.Add(foundangle);
                    }
                }

                List<double> factorsD = new List<double>();
                List<double> foundanglesD = new List<double>();
                if (indicesD.Count > 0)
                {
                    for (int i = 0; i < indicesD.Count; i++)
                    {
                        double factor = (leveltofind - valuesD[i][0]) / (valuesD[i][1] - valuesD[i][0]);
                        double foundangle = anglesD[i][0] + (anglesD[i][1] - anglesD[i][0]) * factor;
                        factorsD.Add(factor);
                        foundanglesD.Add(foundangle);
                    }
                }
                if (indicesA.Count == 0 && indicesD.Count == 0)
                {
                    return -1;
                }
                else if (foundanglesD == null || foundanglesD.Count == 0)
                {
                    retval = MathHelper.MinusOne;
                }
                else if (foundanglesD.Count == 1)
                {
                    retval = foundanglesD[0];
                }
                else
                {
                    if (foundanglesD.Count == 2)
                    {
                        int currentdownindex = indicesD.First()[0];
                        int currentupindex = indicesD.Last()[1];
                        double currentmaxint = 0.0;
                        for (int i = currentdownindex; i < currentupindex; i++)
                        {
                            if (columnvalues[i] > currentmaxint)
                            {
                                currentmaxint = columnvalues[i];
                            }
                        }
                        if (currentmaxint / leveltofind > this.fwtm_decision_factor)
                        {
                            retval = foundanglesD.Last();
                        }
                        else
                        {
                            retval = foundanglesD.First();
                        }
                    }
                    // A result of exactly 0.0 is treated as unset, so a real crossing at 0 degrees
                    // is replaced by the last falling crossing.
                    if (retval == 0.0)
                    {
                        retval = foundanglesD.Last();
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return retval;
        }

        /// <summary>
        /// Finds one rising crossing and one falling crossing of leveltofind in a profile and
        /// interpolates each linearly. For values 100 and 300 around a level of 200, the factor is
        /// 0.5, so the angle lies halfway between the two samples. Returns null when there is no
        /// crossing or when either direction is missing. A sample exactly equal to the level counts
        /// as neither below nor above it, so it starts no crossing.
        /// </summary>
        private double[] FindAngles(double[] columnvalues, double leveltofind)
        {
            double[] retval = null;
            double[] angles = this.PolarAngles.AngleArray();
            // A profile of length 2n-1 is treated as the joined profile built in CalcFWHMAngles.
            // It is given mirrored angles running from +max down through 0 to -max, so its index
            // order matches that joined layout. A profile of any other length keeps the plain
            // polar angles.
            if (columnvalues.Length != angles.Length && columnvalues.Length == angles.Length * 2 - 1)
            {
                angles = new double[columnvalues.Length];
                for (int i = 0; i < this.PolarAngles.Count; i++)
                {
                    double polarangle = (this.PolarAngles[this.PolarAngles.Count - 1 - i]);
                    angles[i] = polarangle;
                    angles[columnvalues.Length - 1 - i] = -1 * polarangle;
                }
            }

            List<int[]> indicesA = new List<int[]>();
            List<double[]> anglesA = new List<double[]>();
            List<double[]> valuesA = new List<double[]>();
            List<int[]> indicesD = new List<int[]>();
            List<double[]> anglesD = new List<double[]>();
            List<double[]> valuesD = new List<double[]>();
            try
            {
                for (int i = 0; i < columnvalues.Length - 1; i++)
                {
                    if (columnvalues[i] < leveltofind && columnvalues[i + 1] > leveltofind)
                    {
                        indicesA.Add(new int[] { i, i + 1 });
                        anglesA.Add(new double[] { angles[i], angles[i + 1] });
                        valuesA.Add(new double[] { columnvalues[i], columnvalues[i + 1] });
                    }
                    if (columnvalues[i] > leveltofind && columnvalues[i + 1] < leveltofind)
                    {
                        indicesD.Add(new int[] { i, i + 1 });
                        anglesD.Add(new double[] { angles[i], angles[i + 1] });
                        valuesD.Add(new double[] { columnvalues[i], columnvalues[i + 1] });
                    }
                }

                List<double> factorsA = new List<double>();
                List<double> foundanglesA = new List<double>();
                if (indicesA.Count > 0)
                {
                    for (int i = 0; i < indicesA.Count; i++)
                    {
                        double factor = (leveltofind - valuesA[i][0]) / (valuesA[i][1] - valuesA[i][0]);
                        double foundangle = anglesA[i][0] + (anglesA[i][1] - anglesA[i][0]) * factor;
                        factorsA.Add(factor);
                        foundanglesA.Add(foundangle);
                    }
                }

                List<double> factorsD = new List<double>();
                List<double> foundanglesD = new List<double>();
                if (indicesD.Count > 0)
                {
                    for (int i = 0; i < indicesD.Count; i++)
                    {
                        double factor = (leveltofind - valuesD[i][0]) / (valuesD[i][1] - valuesD[i][0]);
                        double foundangle = anglesD[i][0] + (anglesD[i][1] - anglesD[i][0]) * factor;
                        factorsD.Add(factor);
                        foundanglesD.Add(foundangle);
                    }
                }
                if (indicesA.Count == 0 && indicesD.Count == 0)
                {
                    return null;
                }
                else if (foundanglesD == null || foundanglesD.Count == 0 || foundanglesA == null || foundanglesA.Count == 0)
                {
                    retval = null;
                }
                else if (foundanglesD.Count == 1 && foundanglesA.Count == 1)
                {
                    retval = new double[] { foundanglesA[0], foundanglesD[0] };
                }
                else
                {
                    // With two falling crossings, fwtm_decision_factor chooses the side. If the
                    // peak between the crossings is more than twice the level, the last pair is
                    // used; otherwise the first pair is used. The peak scan starts from 0.0, so
                    // negative intensities never become the peak.
                    if (foundanglesD.Count == 2)
                    {
                        int currentdownindex = indicesD.First()[0];
                        int currentupindex = indicesD.Last()[1];
                        double currentmaxint = 0.0;
                        for (int i = currentdownindex; i < currentupindex; i++)
                        {
                            if (columnvalues[i] > currentmaxint)
                            {
                                currentmaxint = columnvalues[i];
                            }
                        }
                        if (currentmaxint / leveltofind > this.fwtm_decision_factor)
                        {
                            retval = new double[] { foundanglesA.Last(), foundanglesD.Last() };
                        }
                        else
                        {
                            retval = new double[] { foundanglesA.First(), foundanglesD.First() };
                        }
                    }
                    else
                    {
                        // With more than two crossings, or with mismatched counts, the first
                        // rising and first falling crossings are taken.
                        retval = new double[] { foundanglesA[0], foundanglesD[0] };
                    }
                    if (retval == null)
                    {
                        retval = new double[] { foundanglesD.Last() };
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return retval;
        }

        /// <summary>
		/// Finds maximum- and minimum position of an array
		/// </summary>
		/// <param name="intensityarray"></param>
		/// <returns>array with 2 arrays of positions for min and max</returns>
		private static int[][] FindMinMax(double[,] intensityarray)
		{
			// Returns {minPos, maxPos}. The first occurrence wins on ties because the comparisons
			// are strict. A null array returns two null entries.
			int[][] retval = new int[2][];
			if (intensityarray != null)
			{
				int minAInd = 0, minPInd = 0;
				double minimum = intensityarray[minAInd, minPInd];
				int maxAInd = 0, maxPInd = 0;
				double maximum = intensityarray[maxAInd, maxPInd];
				for (int iazimuth = 0; iazimuth < intensityarray.GetLength(0); iazimuth++)
				{
					for (int ipolar = 0; ipolar < intensityarray.GetLength(1); ipolar++)
					{
						// get the minimum position
						if (intensityarray[iazimuth, ipolar] < minimum)
						{
							minimum = intensityarray[iazimuth, ipolar];
							minAInd = iazimuth;
							minPInd = ipolar;
						}
						// get the maximum position
						if (intensityarray[iazimuth, ipolar] > maximum)
						{
							maximum = intensityarray[iazimuth, ipolar];
							maxAInd = iazimuth;
							maxPInd = ipolar;
						}
					}
				}
				retval[0] = new int[] { minAInd, minPInd };
				retval[1] = new int[] { maxAInd, maxPInd };
			}
			return retval;
		}

		/// <summary>
		/// Min and max inside inclusive index ranges. Indices outside the grid are skipped. An
		/// empty range returns {double.MaxValue, double.MinValue}.
		/// </summary>
		public double[] FindMinMax(int[] azimuthlimits, int[] polarlimits)
		{
			double minval = double.MaxValue;
			double maxval = double.MinValue;
			for (int ia = azimuthlimits[0]; ia <= azimuthlimits[1]; ia++)
			{
				if (ia >= 0 && ia < AzimuthAngles.FullCount)
				{
					for (int ip = polarlimits[0]; ip <= polarlimits[1]; ip++)
					{
						if (ip >= 0 && ip < PolarAngles.Count)
						{
							minval = Math.Min(minval, this.DIntensities[ia, ip]);
							maxval = Math.Max(maxval, this.DIntensities[ia, ip]);
						}
					}
				}
			}
			double[] retval = new double[] { minval, maxval };
			return retval;
		}

		/// <summary>
		/// Checks if the given Flux is within the limits of 0.5% of 1000 Lm
		/// </summary>
		/// <param name="totalflux">The flux to check</param>
		/// <returns></returns>
		#region IsKiloLumen
		private bool IsKiloLumen(double totalflux)
        {
            // 0.5% tolerance, so 995 to 1005 lm counts as one kilolumen.
            const double kilolumenstolerance = 0.005;
            double check = totalflux / 1000.0;
            if (Math.Abs(1 - check) > kilolumenstolerance)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
		/// Interpolates values of a viewer
		/// </summary>
		/// <param name="azimuthangle"></param>
		/// <param name="polarangle"></param>
		/// <returns></returns>
		#region Interpolate

		public double Interpolate(double azimuthangle, double polarangle)
		{
			// An exact grid hit returns the stored value directly. Only the lower indices are
			// used; the upper tuples built for that case are never read.
			Tuple<double, int>[] selectedazimuthangles = null;
			Tuple<double, int>[] selectedpolarangles = null;
			// An azimuth is an exact hit only if it is in FullAngles; a polar angle only if it is
			// in Angles. Angles that are not on the grid fall through to the interpolation below.
			if (AzimuthAngles.FullAngles.Contains(azimuthangle))
			{
				int lowerindex = AzimuthAngles.GetIndex(azimuthangle);
				int upperindex = lowerindex + 1;
				if (upperindex >= AzimuthAngles.Count)
				{
					upperindex = 0;
				}
				// list with angles beneath and angles above the requested angle
				selectedazimuthangles = new Tuple<double, int>[] { new Tuple<double, int>(azimuthangle, lowerindex), new Tuple<double, int>(AzimuthAngles.Max, upperindex) };
			}
			if (PolarAngles.Angles.Contains(polarangle))
			{
				int lowerindex = PolarAngles.GetIndex(polarangle);
				int upperindex = lowerindex + 1;
				if (upperindex == PolarAngles.Count)
				{
					upperindex = lowerindex;
				}
				if (upperindex > PolarAngles.Count)
				{
					upperindex = 0;
				}
				// list with angles beneath and angles above the requested angle
				selectedpolarangles = new Tuple<double, int>[] { new Tuple<double, int>(PolarAngles[lowerindex], lowerindex), new Tuple<double, int>(PolarAngles[upperindex], upperindex) };
			}
			if (selectedazimuthangles != null && selectedpolarangles != null)
			{
				return this.DIntensities[selectedazimuthangles[0].Item2, selectedpolarangles[0].Item2];
			}
			Tuple<double, int>[] neighbourazimuth = AzimuthAngles.GetNeighbourAngles(azimuthangle, InterpolationDegree);
			Tuple<double, int>[] neighbourpolar = PolarAngles.GetNeighbourAngles(polarangle, InterpolationDegree);
			// A query outside the measured range returns 0 instead of extrapolating.
			if (neighbourazimuth == null || neighbourpolar == null)
			{
				return 0;
			}
			// create azimuthangles x polarangles array to interpolate from
			int[,][] neighbours = new int[neighbourazimuth.Length, neighbourpolar.Length][];
			for (int i = 0; i < neighbourazimuth.Length; i++)
			{
				for (int j = 0; j < neighbourpolar.Length; j++)
				{
					neighbours[i, j] = new int[2] { neighbourazimuth[i].Item2, neighbourpolar[j].Item2 };
				}
			}
			// Gathers the neighbour samples into a small grid for InterpolationFunction, in the
			// same order as the neighbour angle arrays.
			double[,] neighbourintensities = this.DIntensities.GetSubArray<double>(neighbours);
			return InterpolationFunction(neighbourazimuth.Select(x => x.Item1).ToArray(), neighbourpolar.Select(x => x.Item1).ToArray(), neighbourintensities, azimuthangle, polarangle);
		}

		#endregion

		/// <summary>
		/// ManagePolar() will be removed. It was just a problem that needed to be solved
		/// </summary>
		/// <param name="polarangles"></param>
		/// <param name="intensities"></param>
		/// <returns></returns>
		#region ManagePolar

		private double[,] ManagePolar(ref AngleList polarangles, double[,] intensities)
		{
			// Returns the input unchanged.
			return intensities ;
		}
		#endregion

		#endregion

		#region Operators

		/// <summary>
			/// Multiplies an Intensity Distribution by a Coefficient
			/// </summary>
			/// <returns>New Intensity Distribution</returns>
		public static IntensityDistribution operator *(IntensityDistribution distribution, double factor)
		{
			// The scaled copy is rounded to `round` (7) decimals. This constructor recomputes flux
			// and may apply the kilolumen scaling rules again to the new data.
			IntensityDistribution retIntensityDistribution = new IntensityDistribution(distribution.System, new CircularAngleList(distribution.AzimuthAngles.ToArray(), true), new AngleList(distribution.PolarAngles.ToArray()),
																					distribution.DIntensities.ArrayMultiply(factor, round), distribution.LampFlux * factor, distribution.LightOutputRatio, distribution.AzimuthAngles.Symmetry);
			// Reassigned after construction so the stored lamp flux is exactly the scaled one.
			retIntensityDistribution.LampFlux = distribution.LampFlux * factor;
			retIntensityDistribution.Name = distribution.Name + " * " + factor.ToString("f3");
			return retIntensityDistribution;
		}
		public static IntensityDistribution operator *(double factor, IntensityDistribution distribution)
		{
			IntensityDistribution retIntensityDistribution = distribution * factor;
			retIntensityDistribution.Name = factor.ToString("f3") + " * " + distribution.Name;
			return retIntensityDistribution;
		}
		public static IntensityDistribution operator /(IntensityDistribution distribution, double factor)
		{
			// Division uses multiplication by 1/factor. A factor of 0 gives infinite intensities.
			IntensityDistribution retIntensityDistribution = new IntensityDistribution(distribution.System, new CircularAngleList(distribution.AzimuthAngles.ToArray(), true), new AngleList(distribution.PolarAngles.ToArray()),
																					distribution.DIntensities.ArrayMultiply(1 / factor, round), distribution.LampFlux / factor, distribution.LightOutputRatio, distribution.AzimuthAngles.Symmetry);
			retIntensityDistribution.LampFlux = distribution.LampFlux / factor;
			retIntensityDistribution.Name = distribution.Name + " / " + factor.ToString("f3");
			return retIntensityDistribution;
		}
		/// <summary>
		/// The name puts the factor first, but the value computed is still distribution / factor.
		/// </summary>
		public static IntensityDistribution operator /(double factor, IntensityDistribution distribution)
		{
			IntensityDistribution retIntensityDistribution = distribution / factor;
			retIntensityDistribution.Name = factor.ToString("f3") + " / " + distribution.Name;
			return retIntensityDistribution;
		}

		#endregion

        #region QBasedInterpolation

        /// <summary>
        /// Creates a clone of the intensity distribution
        /// </summary>
        /// <returns>This distribution</returns>
        internal IntensityDistribution Clone()
        {
            // Shares the same angle-list and intensity instances and does not copy them, and it
            // runs the flux-scaling constructor again.
            return new IntensityDistribution(System, AzimuthAngles, PolarAngles, DIntensities, LampFlux, LightOutputRatio, Symmetry);
        }
        #endregion

        #region Constants

        /// <summary>
        /// Interpolation function is one of the used in the static class SpatialInterpolation
        /// </summary>
        public Func<double[], double[], double[,], double, double, double> InterpolationFunction = SpatialInterpolation.Bilinear;
        /// <summary>
        /// Interpolation degree, number of points, vertical and horizontal needed periodically to perform interpolation
        /// </summary>
        public int InterpolationDegree = 2;
		/// <summary>
		/// Decision Factor is used, when found an angle could be different. 
		/// FWTM on top of a high intensity value can be on the left as well as on the right
		/// </summary>
		double fwtm_decision_factor = 2.0;
		/// <summary>
		/// Rounding position after the decimal point
		/// </summary>
		private int fluxround = 2;
		/// <summary>
		/// Rounding position after the decimal point for scaled intensities
		/// </summary>
		private const int round = 7;

        #endregion

        #region Constructors

        #region RAW

        /// <summary>
        /// Creates an IntensityDistribution
        /// </summary>
        /// <param name="system">Plane system of the data</param>
        /// <param name="azimuthangles">Angles of the rays on the first plane axis systemx</param>
        /// <param name="polarangles">angles of the planes of the measurement</param>
        /// <param name="intensities">measured intensities</param>
        public IntensityDistribution(ISystemOfPlanes system, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            // Initialize all properties from the Measured Data
            this.System = system;
			// RawData keeps the caller's array before symmetry expansion. ManageSymmetry may
			// return a different array, and the expanded one is what DIntensities holds.
			this.RawData = intensities;
			this.RawAzimuth = azimuthangles.AngleArray();
			this.RawPolar = polarangles.AngleArray();

			// Symmetries are not raw data
			intensities = SymmetryOperators.ManageSymmetry(azimuthangles, intensities);

			// Calculate Flux always anyways
			this.System.ComputeTotalFlux(azimuthangles, polarangles, intensities);

			// Assumption: raw data corresponds to one of the predefined systemxs
			this.AzimuthAngles = azimuthangles;
            this.PolarAngles = polarangles;
            if (CorrectPolarZeroToMean)
            {
                // May rewrite intensities in place through ref, so it has to run before
                // DIntensities is stored. The return value records whether the data was changed.
                this._meanDataModified = CPlaneCorrectionOperators.CheckMeanValueCorrect(ref intensities, azimuthangles, polarangles, system);
            }
            this.DIntensities = intensities;


            // Generate the Quaternion-Intensities from the Intensity Distribution when needed
            this._qIntensities = new Lazy<Quaternion[,]>(BuildQuaternions);
        }

		/// <summary>
		/// Creates an IntensityDistribution
		/// </summary>
		/// <param name="system">angles of the planes of the measurement</param>
		/// <param name="azimuthangles">Angles of the rays on the first plane axis systemx</param>
		/// <param name="polarangles">angles of the planes of the measurement</param>
		/// <param name="intensities">measured intensities</param>
		/// <param name="lampflux"></param>
		/// <param name="lor"></param>
		/// <param name="symmetry"></param>
		public IntensityDistribution(ISystemOfPlanes system, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities, double lampflux, double lor, Symmetries symmetry = Symmetries.NoSymmetry)
        {
			// Initialize all properties from the Measured Data
			this.System = system;
			this.RawData = intensities;
			this.RawAzimuth = azimuthangles.AngleArray();
			this.RawPolar = polarangles.AngleArray();

			// Symmetries are not raw data
			intensities = SymmetryOperators.ManageSymmetry(azimuthangles, intensities);

			double totalmeasuredflux = this.System.ComputeTotalFlux(azimuthangles, polarangles, intensities);
			// A lampflux of 0 means "use the measured flux", which makes calculatedflux equal
			// totalmeasuredflux times lor.
			if (lampflux == 0)
			{
				lampflux = totalmeasuredflux;
			}
			double calculatedflux = lampflux * lor;
			// fluxfactor is rounded to fluxround (2) decimals, so a ratio such as 1.004 rounds to
			// 1.00 and leads to no scaling.
			double fluxfactor = Math.Round(calculatedflux / totalmeasuredflux, this.fluxround);
			this.LampFlux = lampflux;
            if (fluxfactor != 1)
            {
				// Scaling by the rounded factor happens only when that factor, rounded once more
				// to one decimal, equals LampFlux/1000. For example, LampFlux 2000, lor 1 and a
				// measured flux of 1000 give a factor of 2.00 and 2000/1000 = 2, so the data is
				// scaled. This matches data that was measured per 1000 lm.
				if (Math.Round(fluxfactor, this.fluxround - 1) == this.LampFlux / 1000.0)
				{
					intensities = intensities.ArrayMultiply(fluxfactor);
				}
				else if (this.IsKiloLumen(totalmeasuredflux) == true)
				{
					intensities = intensities.ArrayMultiply(calculatedflux / totalmeasuredflux);
				}
			}
            // System is already set at the start of the constructor; this assignment repeats it
            // with the same value.
            this.System = system;
			// Assumption: raw data corresponds to one of the predefined systemxs
			this.AzimuthAngles = azimuthangles;
            this.PolarAngles = polarangles;
            if (CorrectPolarZeroToMean)
            {
                this._meanDataModified = CPlaneCorrectionOperators.CheckMeanValueCorrect(ref intensities, azimuthangles, polarangles, system);
            }
            this.DIntensities = intensities;
           

            // Generate the Quaternion-Intensities from the Intensity Distribution when needed
            this._qIntensities = new Lazy<Quaternion[,]>(BuildQuaternions);
        }
        #endregion

        #region QBased
        /// <summary>
        /// Creates an IntensityDistribution
        /// </summary>
        /// <param name="system">System of planes on which the intensity distribution is based</param>
        /// <param name="azimuthangles">all azimuth angles that denote a measurement above the plane system</param>
        /// <param name="polarangles">all polar angles that denote a measurement above the plane system</param>
        /// <param name="intensities">The quaternion values as column instead of the intensity values in the real part of the quaternion</param>
        public IntensityDistribution(ISystemOfPlanes system, CircularAngleList azimuthangles, AngleList polarangles, Quaternion[,] intensities)
        {
			this.RawAzimuth = azimuthangles.AngleArray();
			this.RawPolar = polarangles.AngleArray();

			this.System = system;
            this.AzimuthAngles = azimuthangles;
            this.PolarAngles = polarangles;
            if (CorrectPolarZeroToMean)
            {
                this._meanDataModified = CPlaneCorrectionOperators.CheckMeanValueCorrect(ref intensities, azimuthangles, polarangles, system);
            }
            this.QIntensities = intensities;


            // Generate the Intensities from the Quaternion-Intensities when needed
            this._dIntensities = new Lazy<double[,]>(BuildDoubles);
        }
        #endregion

        #endregion

        #region Import

        public static IntensityDistribution FromExcelAnglesString(string excelanglestring)
        {
			IntensityDistribution retIntensityDistribution = null;
			try
            {
                // Lines are split on any newline form and blank lines are dropped. The first row
                // holds azimuth angles and the first column holds polar angles.
                string[] lines = excelanglestring.Split(new string[] { "\n\r", "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                if (lines.Length > 1)
                {
                    string[] firstline = lines[0].Split(new string[] { "\t" }, StringSplitOptions.None);
                    // Laid out as [column, row], so excelsource[0,0] is the header cell with the
                    // system name.
                    string[,] excelsource = new string[firstline.Length, lines.Length];
                    for (int horizontalline = 0; horizontalline < lines.Length; horizontalline++)
                    {
                        string[] currentline = lines[horizontalline].Split(new string[] { "\t" }, StringSplitOptions.None);
                        // Short rows leave cells null. TryParse fails on them, so missing values
                        // become 0.
                        for (int verticalline = 0; verticalline < firstline.Length; verticalline++)
                        {
                            if (verticalline < currentline.Length)
                            {
                                excelsource[verticalline, horizontalline] = currentline[verticalline];
                            }
                        }
                    }

                    double[] azimuthangles = new double[firstline.Length - 1];
                    for (int i = 0; i < azimuthangles.Length; i++)
                    {
                        double testvalue = 0.0;
                        if (double.TryParse(excelsource[i + 1, 0], out testvalue))
                        {
                            azimuthangles[i] = testvalue;
                        }
                    }

                    double[] polarangles = new double[lines.Length - 1];
                    for (int i = 0; i < polarangles.Length; i++)
                    {
                        double testvalue = 0.0;
                        if (double.TryParse(excelsource[0, i + 1], out testvalue))
                        {
                            polarangles[i] = testvalue;
                        }
                    }

                    double[,] intensities = new double[azimuthangles.Length, polarangles.Length];

                    for (int azimuthindex = 0; azimuthindex < azimuthangles.Length; azimuthindex++)
                    {
                        for (int polarindex = 0; polarindex < polarangles.Length; polarindex++)
                        {
                            try
                            {
                                double testvalue = 0.0;
                                if (double.TryParse(excelsource[azimuthindex+1 , polarindex + 1], out testvalue))
                                {
                                    intensities[azimuthindex, polarindex] = testvalue;
                                }
                            }
                            catch (Exception ex)
                            {
                                string emsg = ex.Message;
                            }
                        }
                    }

                    // The header cell names the system that GetExcelAnglesString wrote; C/γ is the
                    // default.
                    ISystemOfPlanes system = new CGammaSystem();
                    if (excelsource[0,0].Contains("C/G"))
                    {
                        system = new CGammaSystem();
                    }
                    else if (excelsource[0,0].Contains("C/γ"))
                    {
                        system = new CGammaSystem();
                    }
                    else if (excelsource[0,0].Contains("L/V"))
                    {
                        system = new LVSystem();
                    }
                    else if (excelsource[0,0].Contains("A/α"))
                    {
                        system = new AAlphaSystem();
                    }
                    else if (excelsource[0,0].Contains("B/β"))
                    {
                        system = new BBetaSystem();
                    }
                    else if (excelsource[0,0].Contains(""))
                    {
                        system = new CGammaSystem();
                    }

                    CircularAngleList aangles = new CircularAngleList(azimuthangles, true);
                    AngleList pangles = new AngleList(polarangles);
                    retIntensityDistribution = new IntensityDistribution(system, aangles, pangles, intensities);
                }
            }
            catch (Exception ex)
            {
                // Any exception leads to a null return; a single line of input also returns null.
                string emsg = ex.Message;
            }
            return retIntensityDistribution;
        }

        #endregion

    }
}
