/*
 * Maps directions to and from the L/V angle pair and integrates a luminous intensity table over
 * the sphere. L turns about the z axis from 0 to 360, starting at +y and moving toward +x, and V
 * runs from +z at 0 to −z at 180. GetVector/GetAngles convert vectors both ways, and
 * GetQuaternion/GetAngles convert quaternions. Most flux work goes through ComputeFluxes, which
 * unfolds a symmetric azimuth list and hands off to a per-cell scheme whose polar weights are
 * cosine differences measured from the pole. ComputeFlux and the partial methods then sum that
 * matrix over cells, columns or rows, except the DINEN13032 path of ComputePartialPolarFluxes,
 * which weights zones by ComputeSolidPolarAngle and a full 2π turn.
 */
using System;
using System.Linq;

using Photometry.Raytracing;
using Photometry.Utilities;

namespace Photometry.Distribution.Systems
{
    public class LVSystem :ISystemOfPlanes
    {
        #region ISystemOfPlanes Members

        /// <summary>
        /// L turns about +z; GetQuaternion and GetAngles(Quaternion) rotate about it.
        /// </summary>
        Vector _azimuthVector = new Vector(new double[] { 0, 0, 1 });
        /// <summary>
        /// V = 0 points here, along the same axis that L turns about.
        /// </summary>
        Vector _zeroPolarVector = new Vector(new double[] { 0, 0, 1 });  //direction of zero polar
        /// <summary>
        /// Where V = 90 lands for L = 0 by GetVector; it is exposed as NinetyPolarVector and
        /// crossed with the zero-polar vector in GetQuaternion.
        /// </summary>
        Vector _ninetyPolarVector = new Vector(new double[] { 0, 1, 0 });  //direction of 90° azimuth

        /// <summary>
        /// Scheme used by ComputeTotalFlux, set through FluxComputation.
        /// </summary>
        LuminousFluxComputations _fluxComputation;

        public string Name
        {
            get
            {
                return "L/V";
            }
        }
        public string SimpleName
        {
            get
            {
                return "L V";
            }
        }

        public CoordinateSystems System
        {
            get
            {
                return CoordinateSystems.LV;
            }
        }

        public string PlaneAngleName
        {
            get { return "L"; }
        }

        public Vector AzimuthVector
        {
            get
            {
                return this._azimuthVector;
            }
        }

        public double AzimuthAngleMinimum
        {
            get
            {
                return 0;
            }
        }

        public double AzimuthAngleMaximum
        {
            get
            {
                return 360;
            }
        }

        public string PolarAngleName
        {
            get { return "V"; }
        }

        public Vector ZeroPolarVector
        {
            get { return this._zeroPolarVector; }
        }

        public double PolarAngleMinimum
        {
            get { return 0; }
        }
        public double PolarAngleMaximum
        {
            get { return 180; }
        }

        public Vector NinetyPolarVector
        {
            get { return this._ninetyPolarVector; }
        }

        public LuminousFluxComputations FluxComputation
        {
            get
            {
                return this._fluxComputation;
            }
            set
            {
                this._fluxComputation = value;
            }
        }

        /// <summary>
        /// Degrees are converted inline. V tilts away from +z, and L turns the tilted part from +y
        /// toward +x. So L 90, V 90 gives (1, 0, 0), and L 0, V 180 gives (0, 0, −1) up to
        /// rounding.
        /// </summary>
        public Vector GetVector(double azimuthangle, double polarangle, double r = 1)
        {
            double azi = (azimuthangle / 180) * (Math.PI);
            double pol = (polarangle / 180) * (Math.PI);
            double x = r * Math.Sin(pol) * Math.Sin(azi);
            double y = r * Math.Sin(pol) * Math.Cos(azi);
            double z = r * Math.Cos(pol);
            return new Vector(new double[] { x, y, z });
        }
        /// <summary>
        /// Inverts GetVector: V is acos of z over the length, and L is atan2 of x over y, moved
        /// into [0, 2π). Example: (1, 0, 0) gives V = acos 0 = 90 and L = atan2(1, 0) = 90. A zero
        /// vector makes z/r NaN, so V is set to 0, and atan2(0, 0) gives L 0, returning (0, 0).
        /// </summary>
        public double[] GetAngles(Vector value)
        {
            double r = value.Length;
            double polarangle = Math.Acos(value[2] / r);
            double azimuthangle = Math.Atan2(value[0], value[1]);
            if (Double.IsNaN(polarangle))
            {
                polarangle = 0;
            }
            if (azimuthangle < 0)
            {
                // Atan2 returns (−π, π]; adding a turn to negative values gives [0, 2π), so −π/2
                // becomes 3π/2, which is L 270.
                azimuthangle += (2 * Math.PI);
            }
            double azimuthangle_deg = Trigonometry.Degree(azimuthangle);
            // Folds a value that rounds up to 360 back to 0.
            azimuthangle_deg %= 360;
            double polarangle_deg = Trigonometry.Degree(polarangle);
            if (
                azimuthangle_deg < AzimuthAngleMinimum |
                azimuthangle_deg > AzimuthAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("polarangle not within given limits");
            }
            if (
                polarangle_deg < PolarAngleMinimum |
                polarangle_deg > PolarAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("azimuthangle not within given limits");
            }
            return new double[] { azimuthangle_deg, polarangle_deg };
        }
        /// <summary>
        /// Reads L from the imaginary x and y parts, turns the quaternion about z by L, then reads
        /// V from atan2 of the turned y and z parts. When V comes out exactly 0 the direction lies
        /// on the axis, so L is reset to 0 and that pole gives a single answer.
        /// </summary>
        public double[] GetAngles(Quaternion q)
        {
            double azimuthangle = Trigonometry.Degree(Math.Atan2(q.ImagX, q.ImagY));
            Quaternion qAzimuth = Quaternion.CreateRotationQuaternion(this.AzimuthVector, azimuthangle);
            Quaternion qzero = qAzimuth.RotateQuaternion(q);

            // Adds whole turns until L is non-negative, and the remainder then folds a full 360 to
            // 0, leaving L in [0, 360).
            for (; azimuthangle < AzimuthAngleMinimum; azimuthangle = azimuthangle + 360) ;
            azimuthangle %= 360;

            double polarangle_rad = Math.Atan2(qzero.ImagY, qzero.ImagZ);
            if (Double.IsNaN(polarangle_rad))
            {
                polarangle_rad = 0;
            }
            double polarangle = Trigonometry.Degree(polarangle_rad);
            if (polarangle_rad == 0)
            {
                azimuthangle = 0;
            }
            if (
                azimuthangle < AzimuthAngleMinimum |
                azimuthangle > AzimuthAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("polarangle not within given limits");
            }
            if (
                polarangle < PolarAngleMinimum |
                polarangle > PolarAngleMaximum
                )
            {
                new ArgumentOutOfRangeException("azimuthangle not within given limits");
            }
            return new double[] { azimuthangle, polarangle };
        }


        /// <summary>
        /// V turns about (0, 0, 1) × (0, 1, 0) = (−1, 0, 0), and L turns about z by −L. The azimuth
        /// rotation is applied to the polar one first, and that combination is then applied to
        /// qzero.
        /// </summary>
        public Quaternion GetQuaternion(double azimuth, double polarangle, double r = 1)
        {
            Quaternion qzero = new Quaternion(r, 0, 0, 1);
            Vector vnz90azi = Vector.CrossProduct(this.ZeroPolarVector, this.NinetyPolarVector);

            Quaternion qpolar = Quaternion.CreateRotationQuaternion(vnz90azi, polarangle);

            Quaternion qpolarn = Quaternion.CreateRotationQuaternion(AzimuthVector, -azimuth);
            return qpolarn.RotateQuaternion(qpolar).RotateQuaternion(qzero);
        }

        /// <summary>
        /// Same as ComputeFlux with the stored FluxComputation.
        /// </summary>
        public double ComputeTotalFlux(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            return this.ComputeFlux(this._fluxComputation, azimuthangles, polarangles, intensities);
        }

        /// <summary>
        /// Sums every cell of the ComputeFluxes matrix; cells the scheme leaves unfilled are zero.
        /// Any failure is rethrown wrapped, with the original as inner exception.
        /// </summary>
        public double ComputeFlux(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double flux = 0;
            try
            {
                double[,] fluxes = this.ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);

                for (int a = 0; a < (fluxes.GetLength(0)); a++)
                {
                    for (int p = 0; p < fluxes.GetLength(1); p++)
                    {
                        flux = flux + fluxes[a, p];
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes_DINEN13032", ex);
            }

            return flux;
        }

        /// <summary>
        /// Returns one flux per polar angle. DINEN13032 skips the matrix: it takes one intensity
        /// per polar angle from Arrays.ArrayMeanRow, weights it by ComputeSolidPolarAngle and a
        /// full turn of 2π, and ignores the azimuth list. Other schemes sum each polar column of
        /// the ComputeFluxes matrix over all rows.
        /// </summary>
        public double[] ComputePartialPolarFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[] fluxes = new double[polarangles.Count];
            try
            {
                double totalflux = 0;
                if (fluxcomputation == LuminousFluxComputations.DINEN13032)
                {
                    double[] partialpolarintensities = Arrays.ArrayMeanRow(intensities);

                    //compute the x polar deltas
                    double[] xpolardeltas = new double[polarangles.Count];
                    for (int p = 0; p < polarangles.Count; p++)
                    {
                        xpolardeltas[p] = this.ComputeSolidPolarAngle(polarangles, p, this.PolarAngleMinimum, this.PolarAngleMaximum);
                    }

                    //compute the polar fluxes
                    for (int p = 0; p < partialpolarintensities.Length; p++)
                    {
                        fluxes[p] = partialpolarintensities[p] * xpolardeltas[p] * 2.0 * Math.PI;
                        totalflux += fluxes[p];
                    }
                }
                else
                {
                    double[,] fluxmatrix = this.ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);
                    for (int p = 0; p < (fluxmatrix.GetLength(1)); p++)
                    {
                        double polarflux = 0;
                        for (int a = 0; a < (fluxmatrix.GetLength(0)); a++)
                        {
                            polarflux = polarflux + fluxmatrix[a, p];
                        }
                        fluxes[p] = polarflux;
                        totalflux += polarflux;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes", ex);
            }

            return fluxes;
        }

        /// <summary>
        /// The result has one entry per azimuth of the full circle.
        /// </summary>
        public double[] ComputePartialAzimuthFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[] fluxes = new double[azimuthangles.FullCount];
            try
            {
                double[,] fluxmatrix = this.ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);
                // Each entry sums one azimuth row over all polar columns.
                for (int a = 0; a < (fluxmatrix.GetLength(0)); a++)
                {
                    double azimuthflux = 0;
                    for (int p = 0; p < fluxmatrix.GetLength(1); p++)
                    {
                        azimuthflux = azimuthflux + fluxmatrix[a, p];
                    }
                    fluxes[a] = azimuthflux;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes_DINEN13032", ex);
            }

            return fluxes;
        }

        /// <summary>
        /// Hands off to DIN5032 or DINEN13032, falling back to DIN5032 for any other value; the
        /// result has azimuth rows and polar columns.
        /// </summary>
        public double[,] ComputeFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] fluxes = new double[azimuthangles.FullCount, polarangles.Count];

            // The intensities hold the full circle of planes, so the widths are taken over it.
            if (azimuthangles.Symmetry != Symmetries.NoSymmetry)
                azimuthangles = new CircularAngleList(azimuthangles.FullAngles.ToArray(), Symmetries.NoSymmetry, false);
            switch (fluxcomputation)
            {
                case LuminousFluxComputations.DIN5032:
                    fluxes = this.ComputeFluxes_DIN5032(azimuthangles, polarangles, intensities);
                    break;
                case LuminousFluxComputations.DINEN13032:
                    fluxes = this.ComputeFluxes_DINEN13032(azimuthangles, polarangles, intensities);
                    break;
                default:
                    fluxes = this.ComputeFluxes_DIN5032(azimuthangles, polarangles, intensities);
                    break;
            }
            return fluxes;
        }

        /// <summary>
        /// Point-centred scheme: each angle owns a cell reaching halfway to its neighbours, with V
        /// clipped to [0, 180] and weighted by cos(min) − cos(max), measured from the pole. Each
        /// azimuth width is the gap to the next L, and the last runs to Max. Example: V 0, 90, 180
        /// gives [0, 45], [45, 135], [135, 180] with weights 0.2929, 1.4142, 0.2929; L 0, 90, 180,
        /// 270 with Max 360 gives four widths of π/2. Rows past azimuthangles.Count stay zero.
        /// </summary>
        public double[,] ComputeFluxes_DINEN13032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] fluxes = new double[azimuthangles.FullCount, polarangles.Count];
            try
            {
                /* PART SOLID POLAR ANGLES */
                double[] xpolarangles = new double[polarangles.Count];
                double[] xazimuthangles = new double[azimuthangles.Count];

                for (int p = 0; p < polarangles.Count; p++)
                {
                    try
                    {
                        double polarmin = 0;
                        double polarmax = 0;
                        // End angles get only the inner half-cell, so a V list that stops short of
                        // 0 or 180 leaves those caps out.
                        if (p <= 0)
                        {
                            polarmin = polarangles[p];
                        }
                        else
                        {
                            polarmin = (polarangles[p] - (polarangles[p] - polarangles[p - 1]) / 2);
                        }
                        if (p >= polarangles.Count - 1)
                        {
                            polarmax = polarangles[p];
                        }
                        else
                        {
                            polarmax = (polarangles[p] + (polarangles[p + 1] - polarangles[p]) / 2);
                        }
                        // Midpoints of in-range angles stay in range, so this clipping only acts
                        // when listed angles lie outside [0, 180].
                        if (polarmin < this.PolarAngleMinimum)
                        {
                            polarmin = this.PolarAngleMinimum;
                        }
                        if (polarmax > this.PolarAngleMaximum)
                        {
                            polarmax = this.PolarAngleMaximum;
                        }
                        xpolarangles[p] = Math.Cos(Trigonometry.Radian(polarmin)) - Math.Cos(Trigonometry.Radian(polarmax));
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
                    }
                }

                // Widths are radian gaps without wrapping, so a descending pair would give a
                // negative width; the last gap closes the circle at Max.
                for (int a = 0; a < azimuthangles.Count; a++)
                {
                    if (a < azimuthangles.Count - 1)
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles[a + 1]) - Trigonometry.Radian(azimuthangles[a]);
                    }
                    else
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles.Max) - Trigonometry.Radian(azimuthangles[a]);
                    }
                }

                double flux = 0;
                for (int a = 0; a < azimuthangles.Count; a++)
                {
                    double fluxint = 0;
                    for (int p = 0; p < polarangles.Count; p++)
                    {
                        // The cell holds intensity × polar weight × azimuth width.
                        fluxes[a, p] = intensities[a, p] * xpolarangles[p] * xazimuthangles[a];
                        fluxint += fluxes[a, p];
                    }
                    double thisflux = fluxint;
                    flux += thisflux;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
            }

            return fluxes;
        }

        public double[,] ComputeFluxes_DIN5032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] fluxes = new double[azimuthangles.FullCount, polarangles.Count];
            try
            {
                double[,] meanintensities = new double[azimuthangles.Count, polarangles.Count - 1];
                // When Max equals the largest listed angle, the mean-intensity grid gets one row
                // fewer, so the last listed angle does not start a cell of its own; the flux loop
                // further down runs over the rows of this grid.
                if (azimuthangles.Max == azimuthangles.Angles.Max())
                {
                    meanintensities = new double[azimuthangles.Count - 1, polarangles.Count - 1];
                }
                for (int a = 0; a < meanintensities.GetLength(0); a++)
                {
                    for (int p = 0; p < meanintensities.GetLength(1); p++)
                    {
                        // At the last intensity row the cell wraps back onto plane 0.
                        if (a >= intensities.GetLength(0) - 1)
                        {
                            //this situation is not correct but will result in the correct value
                            meanintensities[a, p] = (intensities[a, p] + intensities[0, p] + intensities[a, p + 1] + intensities[0, p + 1]) / 4;
                        }
                        else
                        {
                            meanintensities[a, p] = (intensities[a, p] + intensities[a + 1, p] + intensities[a, p + 1] + intensities[a + 1, p + 1]) / 4;
                        }
                    }
                }

                double[] xpolarangles = new double[polarangles.Count - 1];
                double[] xazimuthangles = new double[azimuthangles.Count];

                for (int p = 0; p < xpolarangles.Length; p++)
                {
                    // Band from V[p] to V[p+1], measured from the pole; for example, 90 to 180
                    // gives cos90 − cos180 = 1.
                    xpolarangles[p] = Math.Cos(Trigonometry.Radian(polarangles[p])) - Math.Cos(Trigonometry.Radian(polarangles[p + 1]));
                }

                for (int a = 0; a < xazimuthangles.Length; a++)
                {
                    // The last width runs to Max, so if the last listed L equals Max this width is
                    // zero.
                    if (a >= xazimuthangles.Length - 1)
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles.Max) - Trigonometry.Radian(azimuthangles[a]);
                    }
                    else
                    {
                        xazimuthangles[a] = Trigonometry.Radian(azimuthangles[a + 1]) - Trigonometry.Radian(azimuthangles[a]);
                    }
                }

                double flux = 0;
                // Runs over the grid rows, so a dropped last row adds no cells and its row in the
                // result stays zero.
                for (int a = 0; a < meanintensities.GetLength(0); a++)
                {
                    double fluxint = 0;
                    for (int p = 0; p < xpolarangles.Length; p++)
                    {
                        fluxes[a, p] = meanintensities[a, p] * xpolarangles[p] * xazimuthangles[a];
                        fluxint += fluxes[a, p];
                    }
                    double thisflux = fluxint;
                    flux += thisflux;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DIN5032", ex);
            }
            return fluxes;
        }

        /// <summary>
        /// Uses the same cell limits as ComputeFluxes_DINEN13032. 2·sin(Δ/2)·sin(mid) equals
        /// cos(min) − cos(max), the zone measured from the pole. Example: [0, 90] gives
        /// 2·sin45·sin45 = 1 = cos0 − cos90.
        /// </summary>
        private double ComputeSolidPolarAngle(AngleList polarangles, int p, double polarangleMinimum, double polarangleMaximum)
        {
            double polarmin = 0;
            double polarmax = 0;
            if (p <= 0)
            {
                polarmin = polarangles[p];
            }
            else
            {
                polarmin = (polarangles[p] - (polarangles[p] - polarangles[p - 1]) / 2);
            }
            if (p >= polarangles.Count - 1)
            {
                polarmax = polarangles[p];
            }
            else
            {
                polarmax = (polarangles[p] + (polarangles[p + 1] - polarangles[p]) / 2);
            }
            if (polarmin < polarangleMinimum)
            {
                polarmin = polarangleMinimum;
            }
            if (polarmax > polarangleMaximum)
            {
                polarmax = polarangleMaximum;
            }

            double fromtheta = Trigonometry.Radian(polarmin);
            double totheta = Trigonometry.Radian(polarmax);
            double deltaangle = totheta - fromtheta;
            double hangle = fromtheta + totheta;
            hangle /= 2;
            return 2 * Math.Sin(deltaangle / 2) * Math.Sin(hangle);
        }

        /// <summary>
        /// Accepts steps that divide the full range, 360 for L and 180 for V. With mustincludemean
        /// the tests switch to half the range, so the steps must also land on L 180 and V 90.
        /// Example: L 40 passes 360/40 = 9 but fails 180/40 = 4.5, while V 30 passes both 180/30
        /// and 90/30. A zero step yields infinity, whose remainder is NaN, so it fails.
        /// </summary>
        public bool IsValidDelta(double azimuthdelta, double polardelta, bool mustincludemean = true)
        {
            bool f = false;
            if ((this.AzimuthAngleMaximum - this.AzimuthAngleMinimum) / azimuthdelta % 1 == 0)
            {
                f = true;
            }
            else
            {
                f = false;
            }

            bool g = false;
            if ((this.PolarAngleMaximum - this.PolarAngleMinimum) / polardelta % 1 == 0)
            {
                g = true;
            }
            else
            {
                g = false;
            }

            if (mustincludemean)
            {
                // These results replace the full-range ones; any step that divides half the range
                // divides the whole too.
                if ((this.AzimuthAngleMaximum - this.AzimuthAngleMinimum) / 2 / azimuthdelta % 1 == 0)
                {
                    f = true;
                }
                else
                {
                    f = false;
                }

                if ((this.PolarAngleMaximum - this.PolarAngleMinimum) / 2 / polardelta % 1 == 0)
                {
                    g = true;
                }
                else
                {
                    g = false;
                }
            }

            if (f & g)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only a CGammaSystem target qualifies for raw conversion.
        /// </summary>
        public bool CanDoRawConvert(ISystemOfPlanes targetsystem)
        {
            return targetsystem is CGammaSystem;
        }

        /// <summary>
        /// Azimuth wraps by 360; V beyond a pole is mirrored there and L turned by 180, and both
        /// limits are inclusive. For example, L = -90 becomes 270 and L 0, V 200 becomes L 180,
        /// V 160. NaN passes through unchanged.
        /// </summary>
        public void EnsureRange(ref double azimuthangle, ref double polarangle)
        {
            // Each pass moves one turn, so 730 takes two passes to reach 10, while 360 itself
            // stays 360.
            while (azimuthangle < AzimuthAngleMinimum)
            {
                azimuthangle = azimuthangle + 360;
            }
            while (azimuthangle > AzimuthAngleMaximum)
            {
                azimuthangle = azimuthangle - 360;
            }
            while (polarangle < PolarAngleMinimum)
            {
                // Mirrored at the pole, with the plane turned by 180, gives the same direction.
                polarangle = 2 * PolarAngleMinimum - polarangle;
                // For L already within [0, 360], this picks the turn by 180 that stays inside: 270
                // becomes 90, 90 becomes 270, and 180 becomes 360.
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }
            while (polarangle > PolarAngleMaximum)
            {
                polarangle = 2 * PolarAngleMaximum - polarangle;
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }
        }

        #endregion
    }
}
