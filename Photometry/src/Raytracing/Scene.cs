/*
 * Computes direct illuminance on every face of a room from a list of luminaires, and derives flux
 * shares, utilization factors and mean illuminances from those values. Most results are cached on
 * first read, so each one is computed only once. Illuminance runs face by face, then luminaire by
 * luminaire, then over the points of each face's raster grid, optionally in parallel. Setting the
 * luminaires, raster settings, interpolation or reflectances clears the caches that depend on
 * them. ResetComputations clears everything built on the illuminances, and ResetUtilizationFactors
 * clears only what depends on the reflectances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Photometry.Utilities;
using Photometry.Distribution;
using System.Threading.Tasks;

namespace Photometry.Raytracing
{
    public class Scene
    {
        /// <summary>
        /// Defaults used to lay a raster grid on each face; the object array is passed unchanged to
        /// the calculator.
        /// </summary>
        private Func<Surface, object[], Point[,]> _rastercalculator = RasterCalculation.CalcLiTGRaster;
        private object[] _rasterparameters = new object[] { 8 };
        #region Properties
        private Room _room;
        public Room Room
        {
            get { return _room; }
            set { _room = value; }
        }


        private List<Luminaire> _luminaires;
        public List<Luminaire> Luminaires
        {
            get { return _luminaires; }
            set 
            {
                this._luminaires = value; 
                // Every total, illuminance and factor follows the luminaires.
                this._totalFlux = this._totalLampFlux = this._downwardFlux = this._dlor = this._dlur = this._dF_C = null;
                this.ResetComputations();
            }
        }

        /// <summary>
        /// Null means the sum has not been taken yet; only the Luminaires setter clears it.
        /// </summary>
        private double? _totalFlux;
        public double TotalFlux
        {
            get
            {
                if (!this._totalFlux.HasValue)
                {
                    // Summed once over the current list and then reused.
                    this._totalFlux = Luminaires.Sum<Luminaire>(l => l.TotalLuminousFlux);
                }
                return _totalFlux.Value;
            }
        }

        private double? _totalLampFlux;
        public double TotalLampFlux
        {
            get
            {
                if (!this._totalLampFlux.HasValue)
                {
                    this._totalLampFlux = Luminaires.Sum<Luminaire>(l => l.TotalLampFlux);
                }
                return _totalLampFlux.Value; 
            }
        }

        private double? _downwardFlux;
        public double DownwardFlux
        {
            get
            {
                if (!this._downwardFlux.HasValue)
                {
                    this._downwardFlux = Luminaires.Sum<Luminaire>(l => l.DownwardFlux);
                }
                return _downwardFlux.Value;
            }            
        }

        private double? _upwardFlux;
        public double UpwardFlux
        {
            get
            {
                if (!this._upwardFlux.HasValue)
                {
                    this._upwardFlux = Luminaires.Sum<Luminaire>(l => l.UpwardFlux);
                }
                return _upwardFlux.Value;
            }
        }

        /// <summary>
        /// Indexes DirectFluxes by the enum value, so it relies on the room's faces following
        /// FaceDirections order.
        /// </summary>
        public double DirectTopFlux
        {
            get { return this.DirectFluxes[(int)FaceDirections.Top]; }
        }

        public double DirectBottomFlux
        {
            get { return this.DirectFluxes[(int)FaceDirections.Bottom]; }
        }

        /// <summary>
        /// Per-face mean illuminance, indexed like Room.Faces.
        /// </summary>
        private double[] _meanilluminances;
        public double[] MeanIlluminances
        {
            get
            {
                if (this._meanilluminances == null)
                    this._meanilluminances = CalcIlluminances();
                return _meanilluminances;
            }
            private set { this._meanilluminances = value; }
        }

        private double[][][,] _illuminances;
        /// <summary>
        /// Face, then luminaire, then grid cell. The data are filled as a side effect of
        /// CalcIlluminances, so reading this also fills MeanIlluminances and
        /// AllLuminaireIlluminances.
        /// </summary>
        public double[][][,] Illuminances
        {
            get 
            {
                if (this._illuminances == null)
                    this.MeanIlluminances = CalcIlluminances();
                return _illuminances;
            }
            private set { this._illuminances = value; }
        }

        private double[][,] _allLuminaireIlluminances;
        /// <summary>
        /// Per face, the grid with all luminaires summed point by point.
        /// </summary>
        public double[][,] AllLuminaireIlluminances
        {
            get 
            {
                if (this._allLuminaireIlluminances == null)
                    this._meanilluminances = CalcIlluminances();
                return _allLuminaireIlluminances;
            }
            private set { this._allLuminaireIlluminances = value; }
        }

        private double[] _directfluxes;
        /// <summary>
        /// Each entry is mean illuminance times face area; a mean of 200 on a 20-unit face gives
        /// 4000.
        /// </summary>
        public double[] DirectFluxes
        {
            get
            {
                if (this._directfluxes == null)
                {
                    this._directfluxes = new double[this.MeanIlluminances.Length];
                    for (int i = 0; i < _directfluxes.Length; i++ )
                    {
                        Double illuminance = this.MeanIlluminances[i];
                        double totalarea = this.Room.Faces[i].Area;
                        this._directfluxes[i] = illuminance * totalarea;
                    }
                }
                return _directfluxes;
            }
            private set { this._directfluxes = value; }
        }

        /// <summary>
        /// Zero marks "not yet computed", so a true sum of zero is recomputed on every read.
        /// </summary>
        private double _totaldirectroomflux = 0.0;
        public double TotalDirectRoomFlux
        {
            get 
            {
                if (_totaldirectroomflux == 0.0)
                    _totaldirectroomflux = DirectFluxes.Sum();
                return _totaldirectroomflux; 
            }
            private set { this._totaldirectroomflux = value; }
        }



        /// <summary>
        /// Setting the calculator or its parameters drops the cached raster points and the
        /// results computed on them, so they are rebuilt on next read.
        /// </summary>
        public Func<Surface, object[], Point[,]> RasterCalculator
        {
            get { return _rastercalculator; }
            set
            {
                _rastercalculator = value;
                this.RasterPoints = null;
                this.ResetComputations();
            }
        }

        public object[] RasterParameters
        {
            get { return _rasterparameters; }
            set
            {
                _rasterparameters = value;
                this.RasterPoints = null;
                this.ResetComputations();
            }
        }

        private Point[][,] _rasterpoints;
        /// <summary>
        /// One grid per face, built lazily on first read. If the calculator or its parameters are
        /// null, it breaks into the debugger and returns null.
        /// </summary>
        public Point[][,] RasterPoints
        {
            get
            {
                if (_rasterpoints == null)
                {
                    if (this.RasterCalculator != null && this.RasterParameters != null)
                    {                        
                        // Sized from the face count at first read; CalcIlluminances indexes it by
                        // face.
                        _rasterpoints = new Point[Room.Faces.Count][,];
                        for (int i = 0; i < Room.Faces.Count; i++)
                        {
                            Surface face = this.Room.Faces[i];
                            Point[,] points = RasterCalculator(face, RasterParameters);
                            this._rasterpoints[i] = points;
                        }
                    }
                    else
                        Debugger.Break();
                }
                return _rasterpoints;
            }

            private set { this._rasterpoints = value; }
        }


        private InterpolationTypes _interpolation = InterpolationTypes.Linear;
        /// <summary>
        /// Changing the value pushes it to every luminaire's distribution and clears the computed
        /// results; setting the same value does nothing.
        /// </summary>
        public InterpolationTypes Interpolation
        {
            get 
            { 
                return _interpolation; 
            }

            set 
            {
                if (value != this._interpolation)
                {
                    this._interpolation = value;
                    this.Luminaires.ForEach(l => l.Distribution.Interpolation = value);
                    this.ResetComputations();
                }
            }
        }
        #endregion


        #region UtilizationFactor

        private double? _dlor;
        /// <summary>
        /// Sum of the luminaires' DLOR divided by their summed lamp flux. For example, two
        /// luminaires with DLOR 600 and lamp flux 1000 each give 1200 / 2000 = 0.6.
        /// </summary>
        public double DLOR
        {
            get
            {
                if (!this._dlor.HasValue)
                {
                    this._dlor = this.Luminaires.Sum<Luminaire>(l => l.DLOR);
                    this._dlor /= this.Luminaires.Sum<Luminaire>(l => l.TotalLampFlux);
                }
                return _dlor.Value;
            }
        }

        private double? _dlur;
        /// <summary>
        /// The same ratio as DLOR, built from DLUR and the cached TotalLampFlux.
        /// </summary>
        public double DLUR
        {
            get 
            { 
                if (!this._dlur.HasValue) 
                {
                    this._dlur = this.Luminaires.Sum<Luminaire>(l => l.DLUR);
                    this._dlur /= this.TotalLampFlux;
                }
                return _dlur.Value; 
            }
        }

        private double? _dF_F;
        /// <summary>
        /// Share of lamp flux reaching the bottom face directly; reading it triggers the full
        /// illuminance computation.
        /// </summary>
        public double DF_F
        {
            get
            {
                if (!this._dF_F.HasValue)
                {
                    this._dF_F = this.DirectBottomFlux;
                    this._dF_F /= this.TotalLampFlux;
                }
                return _dF_F.Value;
            }
        }

        private double? _dF_W;
        /// <summary>
        /// What leaves downward but does not reach the floor directly; with DLOR 0.6 and DF_F 0.45
        /// this is 0.15.
        /// </summary>
        public double DF_W
        {
            get
            {
                if (!this._dF_W.HasValue) 
                {
                    this._dF_W = this.DLOR - this.DF_F;
                }
                return _dF_W.Value;
            }
        }

        private double? _dF_C;
        /// <summary>
        /// Equal to DLUR, cached; only the Luminaires setter clears it.
        /// </summary>
        public double DF_C
        {
            get 
            {
                if (!this._dF_C.HasValue)
                {
                    this._dF_C = this.DLUR;
                }
                return _dF_C.Value;
            }
        }

        private double? _uF_C;
        private double? _uF_F;
        private double? _uF_W;
        /// <summary>
        /// One call fills all three factors together, taking results [0], [1] and [2] as ceiling,
        /// floor and wall. It reads the direct shares and the current reflectances, so it also
        /// forces the illuminance computation.
        /// </summary>
        private void CalcUFs()
        {
            double[] ufs = UtilizationFactor.CalcUtilizationFactors(this.Room.k, this.DF_C, this.DF_F, this.DF_W, this.RC, this.RF, this.RW);
            _uF_C = ufs[0];
            _uF_F = ufs[1];
            _uF_W = ufs[2];
        }


        public double UF_C
        {
            get 
            {
                if (!this._uF_C.HasValue)
                {
                    CalcUFs();
                }
                return _uF_C.Value;
            }
        }

        public double UF_F
        {
            get
            {
                if (!this._uF_F.HasValue)
                {
                    CalcUFs();
                }
                return _uF_F.Value; 
            }
        }

        public double UF_W
        {
            get
            {
                if (!this._uF_W.HasValue)
                {
                    CalcUFs();
                }
                return _uF_W.Value;
            }
        }

        /// <summary>
        /// Set it before the first read of EC, EF or EW. Those values keep the factor in force when
        /// they were computed until a reset clears them.
        /// </summary>
        private double _maintenanceFactor = 1.0;
        public double MaintenanceFactor
        {
            get { return _maintenanceFactor; }
            set { _maintenanceFactor = value; }

        }


        /// <summary>
        /// Ceiling and floor values divide by the floor area Width × Length; the wall value divides
        /// by the wall area Height × 2 × (Width + Length). For lamp flux 10000, UF_F 0.5, factor
        /// 0.8 and a 5 × 4 room, EF = 10000 × 0.5 × 0.8 / 20 = 200. With UF_W 0.3 and height 3, EW
        /// = 2400 / 54 ≈ 44.4.
        /// </summary>
        private void ComputeIlluminances()
        {
            this._eC = TotalLampFlux * UF_C * MaintenanceFactor / (this.Room.Width * this.Room.Length);
            this._eF = TotalLampFlux * UF_F * MaintenanceFactor / (this.Room.Width * this.Room.Length);
            this._eW = TotalLampFlux * UF_W * MaintenanceFactor / (this.Room.Height * 2 * (this.Room.Width + this.Room.Length));
        }

        private double? _eC;
        public double EC
        {
            get
            {
                if (!this._eC.HasValue)
                {
                    ComputeIlluminances();
                }
                return _eC.Value;
            }
        }
        private double? _eF;

        public double EF
        {
            get
            {
                if (!this._eF.HasValue)
                {
                    ComputeIlluminances();
                }
                    return _eF.Value;
            }
        }
        private double? _eW;

        public double EW
        {
            get
            {
                if (!this._eW.HasValue)
                {
                    ComputeIlluminances();
                }
                return _eW.Value;
            }
        }

        /// <summary>
        /// Clears everything built from the illuminances, going through the private setters; the
        /// zero flux total marks it for recomputation. Raster points and the luminaire flux totals
        /// stay as they are.
        /// </summary>
        private void ResetComputations()
        {
            this.MeanIlluminances = null;
            this.Illuminances = null;
            this.AllLuminaireIlluminances = null;
            this.DirectFluxes = null;
            this.TotalDirectRoomFlux = 0;
            this._upwardFlux = null;
            // The direct shares and the utilization factors follow the direct fluxes.
            this._dF_F = this._dF_W = null;
            this.ResetUtilizationFactors();
        }

        /// <summary>
        /// Clears the utilization factors and the illuminances from them, which follow the
        /// reflectances, so they are recomputed on next read.
        /// </summary>
        private void ResetUtilizationFactors()
        {
            this._uF_C = this._uF_F = this._uF_W = null;
            this._eC = this._eF = this._eW = null;
        }

        #endregion


        /// <summary>
        /// Static, so the setting applies to every Scene at once and to both the luminaire and grid
        /// loops.
        /// </summary>
        private static bool _multiThreading = false;
        public static Boolean MultiThreading
        {
            get { return _multiThreading; }
            set { _multiThreading = value; }
        }


        /// <summary>
        /// Covers every face of the room, the six FaceDirections faces first. Results are indexed
        /// by face, then by luminaire, then by grid position.
        /// </summary>
        public double[] CalcIlluminances()
        {   
            // The loop runs over Room.Faces but reads RasterPoints[c], so the raster array must
            // have been built for the same face list.
            double[] mean_illu_all = new double[Room.Faces.Count];

            double[][][,] illuminances = new double[Room.Faces.Count][][,];
            double[][,] allluminaireilluminances = new double[Room.Faces.Count][,];
            for (int c = 0; c < illuminances.Length; c++)
            {
                Surface face = this.Room.Faces[c];
                Point[,] rasters = RasterPoints[c];
                illuminances[c] = this.CalcIlluminance(face,  out mean_illu_all[c], out allluminaireilluminances[c], rasters);
            }
            // Stored through the private setters, so the lazy getters return these arrays without
            // recomputing.
            this.Illuminances = illuminances;
            this.AllLuminaireIlluminances = allluminaireilluminances;
            return mean_illu_all;
        }


        /// <summary>
        /// Gets one grid per luminaire, sums the grids cell by cell, and averages over all cells.
        /// With a 2 × 2 grid and two luminaires each giving 100 everywhere, each cell holds 200,
        /// the sum is 800 and the mean is 200. An empty grid gives 0 / 0, which is NaN for doubles.
        /// </summary>
        private double[][,] CalcIlluminance(Surface face, out double mean_illuminance, out double[,] all_luminaire_illuminance, Point[,] points_to_calc)
        {
            mean_illuminance = 0.0;
            double[][,] result = new double[Luminaires.Count][,];
            int numpoints = points_to_calc.GetLength(0) * points_to_calc.GetLength(1);

            if (Scene.MultiThreading)
            {
                // Each iteration writes only its own slot of result, so no two threads share an
                // element.
                Parallel.For(0, Luminaires.Count, i => result[i] = CalcIlluminance(face, points_to_calc, Luminaires[i]));
            }
            else
            {
                for (int i = 0; i < Luminaires.Count; i++)
                {
                    Luminaire lum = Luminaires[i];
                    double[,] lumilluminance = CalcIlluminance(face, points_to_calc, lum);
                    result[i] = lumilluminance;
                }
            }

            double sum = 0.0;
            all_luminaire_illuminance = new double[points_to_calc.GetLength(0), points_to_calc.GetLength(1)];
            for (int i = 0; i < all_luminaire_illuminance.GetLength(0); i++)
            {
                for (int j = 0; j < all_luminaire_illuminance.GetLength(1); j++)
                {
                    all_luminaire_illuminance[i, j] = 0.0;
                    for (int k = 0; k < Luminaires.Count; k++)
                    {
                        all_luminaire_illuminance[i, j] += result[k][i, j];
                    }
                    sum += all_luminaire_illuminance[i, j];
                }
            }
            mean_illuminance = sum / numpoints;
            return result;
        }

        private double[,] CalcIlluminance(Surface face, Point[,] points, Luminaire lum)
        {
            double[,] result = new double[points.GetLength(0), points.GetLength(1)];
            
            if (Scene.MultiThreading)
            {
                // Rows and columns run as nested parallel loops, and each cell is written by
                // exactly one iteration.
                Parallel.For(0, points.GetLength(0), x => {
                    Parallel.For(0, points.GetLength(1), y => {
                        result[x, y] = this.CalcIlluminance(face, points[x, y], lum); }); });
            }
            else
            {
                for (int i = 0; i < points.GetLength(0); i++)
                {
                    for (int j = 0; j < points.GetLength(1); j++)
                    {
                        Point calcpoint = points[i, j];
                        double illuminance = this.CalcIlluminance(face, calcpoint, lum);
                        result[i, j] = illuminance;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// With DivideLuminaires set, the ratio of the distance from the point to the luminaire
        /// position over the luminaire length decides the path. Above 1, the luminaire is split by
        /// BuildSubLuminaires with the rounded-up ratio and the parts are summed. For example,
        /// distance 2.5 and length 1 pass 3. Otherwise the whole luminaire is used.
        /// </summary>
        private double CalcIlluminance(Surface face, Point calcpoint, Luminaire lum)
        {
            double result = 0.0;
            if (DivideLuminaires)
            {
                Vector luminairedirection = new Vector(calcpoint, lum.Position);
                double normlength = luminairedirection.Length / lum.Length;
                if (normlength > 1.0)
                {

                    int maxnumlum = (int)(Math.Ceiling(normlength));
                    List<Luminaire> sublums = lum.BuildSubLuminaires(maxnumlum);

                    List<double> lumilluminances = new List<double>();
                    foreach (Luminaire sublum in sublums)
                    {
                        double sublumilluminance = SimpleCalcIlluminance(face, calcpoint, sublum);
                        lumilluminances.Add(sublumilluminance);
                        result += sublumilluminance;
                    }
                    
                }
                else
                {
                    result = this.SimpleCalcIlluminance(face, calcpoint, lum); 
                }
            }
            else
            {
                result = this.SimpleCalcIlluminance(face, calcpoint, lum);
            }
            return result;
        }


        /// <summary>
        /// A null direction vector yields zero. Otherwise only points where the angle between the
        /// face normal, which points into the room, and the direction to the luminaire is below
        /// 90° get a value, intensity × cos(angle) / distance².
        /// </summary>
        private double SimpleCalcIlluminance(Surface face, Point calcpoint, Luminaire lum)
        {

            // The distance squared comes from this vector, while the angle uses the vector from
            // the point to lum.Position. For example, intensity 500, an angle of 60° (cos 0.5) and
            // a length of 2 give 500 × 0.5 / 4 = 62.5.
            Vector outvect = lum.LuminaireSurface.GetPointToFace(calcpoint);
            Double result = 0.0;
            if (outvect != Vector.Null)
            {
                double intensity = lum.GetIntensityToPoint(outvect);
                Vector normalvector = new Vector(calcpoint, lum.Position);
                Double cosalpha = Math.Cos(Trigonometry.Rad(Vector.IntersectionAngleDeg(face.Normal, normalvector)));
                if (cosalpha > 0.0)
                {
                    result = intensity * cosalpha / (outvect.Length * outvect.Length);
                }
            }
            return result;

        }

        /// <summary>
        /// Off by default, so each luminaire is treated as a single source.
        /// </summary>
        private Boolean _divideLuminaires = false;
        public Boolean DivideLuminaires
        {
            get
            {
                return _divideLuminaires;
            }
            set
            {
                this._divideLuminaires = value;
            }
        }


        /// <summary>
        /// Each setter rebuilds the room's Reflectances in ceiling, wall, floor order, reading the
        /// other two current values through their getters.
        /// </summary>
        public double RC
        {
            get { return this.Room.Reflectances[0]; }
            set
            {
                if (this.Room != null)
                {
                    this.Room.Reflectances = new double[] { value, this.RW, this.RF };
                }
                this.ResetUtilizationFactors();
            }
        }
        public double RW
        {
            get { return this.Room.Reflectances[1]; }
            set
            {
                if (this.Room != null)
                {
                    this.Room.Reflectances = new double[] { this.RC, value, this.RF };
                }
                this.ResetUtilizationFactors();
            }
        }
        public double RF
        {
            get { return this.Room.Reflectances[2]; }
            set
            {
                if (this.Room != null)
                {
                    this.Room.Reflectances = new double[] { this.RC, this.RW, value };
                }
                this.ResetUtilizationFactors();
            }
        }


        #region Constructor
        /// <summary>
        /// Places luminaires with LuminairePositioning.LiTGArrangement from the room, lph, the
        /// distribution and m and n. The Luminaires setter then starts every cache empty.
        /// </summary>
        public Scene(Room room, double lph, IntensityDistribution distribution, int m, int n)
        {
            this.Room = room;
            this.Luminaires = LuminairePositioning.LiTGArrangement(room, lph, distribution, m, n, 0.0, 0.0);
        }
        public Scene(Room room, List<Luminaire> luminaires)
        {
            this.Room = room;
            this.Luminaires = luminaires;
        }
        /// <summary>
        /// Wraps the single luminaire in a one-element list, so all per-luminaire loops see one
        /// entry.
        /// </summary>
        public Scene(Room room, Luminaire singleluminaire)
        {
            this.Room = room;
            List<Luminaire> luminaires = new List<Luminaire>();            
            luminaires.Add(singleluminaire);
            this.Luminaires = luminaires;
        }
        /// <summary>
        /// Stored in ceiling, wall, floor order to match the RC, RW and RF indexes. Nothing has
        /// been computed yet, because the chained Luminaires setter has just reset the caches.
        /// </summary>
        public Scene(Room room, List<Luminaire> luminaires, double rc, double rf, double rw)
            : this(room, luminaires)
        {
            this.Room.Reflectances = new double[] { rc, rw, rf };
        }
        #endregion
    }
}
