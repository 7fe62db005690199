/*
 * Converts directions between Cartesian vectors or quaternions and the C/γ angle pair. γ runs
 * 0..180 from the +z pole, and C turns the plane about z within 0..360. It also integrates
 * luminous flux from an intensity grid whose rows are planes and whose columns are γ angles.
 * ComputeFluxes dispatches to a midpoint scheme or a four-corner averaging scheme, and the total,
 * per-plane and (outside the DINEN13032 case) per-γ fluxes are sums over that grid.
 * ComputeTotalFlux reads its scheme from FluxComputation, so that property should be set first.
 */
using Photometry.Raytracing;
using Photometry.Utilities;
using System;
using System.Linq;

namespace Photometry.Distribution.Systems
{
    public class CGammaSystem : ISystemOfPlanes
    {
        /// <summary>
        /// Scheme read by ComputeTotalFlux; until the setter runs it holds the enum's default
        /// value.
        /// </summary>
        private LuminousFluxComputations _fluxComputation;

        public string Name
        {
            get { return "C/γ"; }
        }

        public string SimpleName
        {
            get { return "C Gamma"; }
        }

        public string PlaneAngleName
        {
            get { return "C"; }
        }

        /// <summary>
        /// Axis for the C rotation: GetQuaternion yaws about z by −C, and GetAngles(Quaternion)
        /// turns back by +C.
        /// </summary>
        private Vector _azimuthVector = new Vector(new double[] { 0, 0, 1 });
        public Vector AzimuthVector
        {
            get { return _azimuthVector; }
        }

        public double AzimuthAngleMinimum
        {
            get { return 0.0; }
        }

        public double AzimuthAngleMaximum
        {
            get { return 360.0; }
        }

        public CoordinateSystems System
        {
            get { return CoordinateSystems.CGamma; }
        }

        public string PolarAngleName
        {
            get { return "γ"; }
        }

        /// <summary>
        /// Pole direction: GetVector(C, 0) gives (0, 0, r) for every C.
        /// </summary>
        private Vector _zeroPolarVector = new Vector(0, 0, 1);
        public Vector ZeroPolarVector
        {
            get
            {
                return _zeroPolarVector;
            }
        }

        public double PolarAngleMinimum
        {
            get { return 0.0; }
        }

        public double PolarAngleMaximum
        {
            get { return 180.0; }
        }

        /// <summary>
        /// Its cross product with ZeroPolarVector, (0, 0, 1) × (1, 0, 0) = (0, 1, 0) for a standard
        /// cross product, is the pitch axis in GetQuaternion.
        /// </summary>
        private Vector _ninetyPolarVector = new Vector(1, 0, 0);
        public Vector NinetyPolarVector
        {
            get { return _ninetyPolarVector; }
        }

        /// <summary>
        /// Converts degrees to radians inline. C = 0, γ = 90 gives (−r, 0, 0); C = 90, γ = 90 gives
        /// (0, r, 0); γ = 180 gives (0, 0, −r).
        /// </summary>
        public Vector GetVector(double azimuthangle, double polarangle, double r = 1.0)
        {
            double alpha = azimuthangle / 180.0 * Math.PI;
            double beta = polarangle / 180.0 * Math.PI;
            double x = -1.0 * r * Math.Sin(beta) * Math.Cos(alpha);
            double y = r * Math.Sin(beta) * Math.Sin(alpha);
            double z = r * Math.Cos(beta);
            return new Vector(x, y, z);
        }

        public double[] GetAngles(Vector value)
        {
            double r = value.Length;
            // Acos of z/r gives γ in 0..π. A zero vector (0/0), or a ratio pushed past ±1 by
            // rounding, yields NaN, which the next check turns into γ = 0.
            double betaRadian = Math.Acos(value[2] / r);
            // Atan2(y, −x) gives C in −π..π, with C = 0 along −x and C = 90 along +y, inverting
            // GetVector.
            double aplhaRadian = Math.Atan2(value[1], -1.0 * value[0]);

            if (double.IsNaN(betaRadian)) betaRadian = 0;

            // Negative results move up one turn, so (0, −1, 0) gives −π/2 + 2π, which is C = 270.
            if (aplhaRadian < 0)
            {
                aplhaRadian = aplhaRadian + 2 * Math.PI;
            }

            var alpha = aplhaRadian.Degree();
            // A tiny negative angle can round to exactly 2π after the shift, giving 360; % 360
            // maps that to 0.
            alpha = alpha % 360.0;

            var beta = betaRadian.Degree();

            if (alpha < this.AzimuthAngleMinimum | alpha > this.AzimuthAngleMaximum)
            {
                new ArgumentOutOfRangeException("azimuth angle not within given limits");
            }
            if (beta < this.PolarAngleMinimum | beta > this.PolarAngleMaximum)
            {
                new ArgumentOutOfRangeException("polar angle not within given limits");
            }
            return new[] { alpha, beta };
        }

        public double[] GetAngles(Quaternion q)
        {
            // C comes from the y and negated x parts, as in GetAngles(Vector); Atan2 gives
            // −180..180 here.
            double azimuthangle = Math.Atan2(q.ImagY, -q.ImagX).Degree();
            // The +C turn mirrors the −C yaw in GetQuaternion, and γ is then read from temp's x
            // and z parts. The rotation uses C before the +360 shift, which differs only by a
            // whole turn.
            Quaternion azimuthRotator = Quaternion.CreateRotationQuaternion(AzimuthVector, azimuthangle);
            Quaternion temp = azimuthRotator.RotateQuaternion(q);

            if (azimuthangle < AzimuthAngleMinimum)
            {
                azimuthangle = azimuthangle + 360;
            }
            // Atan2(−x, z) gives γ in −180..180. It returns NaN only for NaN input, which the
            // guard maps to 0.
            double zz = Math.Atan2(-temp.ImagX, temp.ImagZ);
            if (double.IsNaN(zz)) zz = 0;
            double polarangle = zz.Degree();
            // At exactly γ = 0 the direction is the pole, where every C names the same point, so C
            // is fixed to 0.
            if (zz == 0) azimuthangle = 0;

            // A small negative C can round to exactly 360 after the +360 shift; % 360 maps that to
            // 0.
            azimuthangle = azimuthangle % 360;

            if (azimuthangle < AzimuthAngleMinimum | azimuthangle > AzimuthAngleMaximum)
            {
                new ArgumentOutOfRangeException("azimuth angle not within given limits");
            }
            if (polarangle < PolarAngleMinimum | polarangle > PolarAngleMaximum)
            {
                new ArgumentOutOfRangeException("polar angle not within given limits");
            }
            return new double[] { azimuthangle, polarangle };
        }

        /// <summary>
        /// Pitch by −γ about (0, 1, 0) and yaw by −C about z are combined into one rotator, with
        /// yaw applied to pitch. That rotator is then applied to the start quaternion.
        /// </summary>
        public Quaternion GetQuaternion(double azimuthangle, double polarangle, double r = 1.0)
        {
            Quaternion quat = new Quaternion(r, 0, 0, 1);
            Quaternion pitchRotator = Quaternion.CreateRotationQuaternion(Vector.CrossProduct(ZeroPolarVector, NinetyPolarVector), -polarangle);
            Quaternion yawRotator = Quaternion.CreateRotationQuaternion(AzimuthVector, -azimuthangle);
            // Any exception from composing or rotating is discarded, and the unrotated start
            // quaternion is returned instead.
            try
            {
                Quaternion temp = yawRotator.RotateQuaternion(pitchRotator);
                return temp.RotateQuaternion(quat);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return quat;
        }

        public LuminousFluxComputations FluxComputation
        {
            get { return _fluxComputation; }
            set { _fluxComputation = value; }
        }

        /// <summary>
        /// Uses the stored FluxComputation; ComputeFlux takes the scheme as an argument instead.
        /// </summary>
        public double ComputeTotalFlux(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            return ComputeFlux(FluxComputation, azimuthangles, polarangles, intensities);
        }

        /// <summary>
        /// The total is the sum of every cell of the ComputeFluxes grid. Failures are rethrown
        /// wrapped, with the original kept as the inner exception.
        /// </summary>
        public double ComputeFlux(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double sum = 0;
            try
            {
                double[,] fluxes = ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);

                for (int a = 0; a < fluxes.GetLength(0); a++)
                {
                    for (int p = 0; p < fluxes.GetLength(1); p++)
                    {
                        sum += fluxes[a, p];
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes_DINEN13032", ex);
            }
            return sum;
        }

        /// <summary>
        /// Per-γ flux. For DINEN13032, the values from ArrayMeanRow, taken one per γ, are scaled by
        /// the band weight from ComputeSolidPolarAngle and by 2π for the full turn of planes. Other
        /// schemes sum each column of the ComputeFluxes grid.
        /// </summary>
        public double[] ComputePartialPolarFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles,
            AngleList polarangles, double[,] intensities)
        {
            double[] polarfluxes = new double[polarangles.Count];

            try
            {
                double sum = 0;

                if (fluxcomputation == LuminousFluxComputations.DINEN13032)
                {
                    double[] meanintensities = Utilities.Arrays.ArrayMeanRow(intensities);
                    double[] polarsolidangles = new double[polarangles.Count];
                    for (int polarCounter = 0; polarCounter < polarangles.Count; polarCounter++)
                    {
                        polarsolidangles[polarCounter] = ComputeSolidPolarAngle(polarangles, polarCounter, PolarAngleMinimum, PolarAngleMaximum);
                    }

                    // The loop runs over meanintensities, so its length must not exceed
                    // polarangles.Count; an index past polarfluxes throws and is wrapped below.
                    for (int iCounter = 0; iCounter < meanintensities.Length; iCounter++)
                    {
                        // Example: a mean of 100 cd on the middle band of γ 0, 90, 180 (weight
                        // 1.4142) gives 100 × 1.4142 × 2π ≈ 888.6. Each end band adds ≈ 184.0 at
                        // the same intensity.
                        polarfluxes[iCounter] = meanintensities[iCounter] * polarsolidangles[iCounter] * 2.0 * Math.PI;
                        sum += polarfluxes[iCounter];
                    }
                }
                else
                {
                    double[,] fluxes = ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);

                    // Column j holds one γ across all planes. With DIN5032 the last column stays
                    // 0, since that scheme fills only Count − 1 columns.
                    for (int j = 0; j < fluxes.GetLength(1); j++)
                    {
                        double temp = 0;
                        for (int i = 0; i < fluxes.GetLength(0); i++)
                        {
                            temp += fluxes[i, j];
                        }
                        polarfluxes[j] = temp;
                        sum += temp;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes", ex);
            }
            return polarfluxes;
        }

        /// <summary>
        /// Per-plane flux: each row of the ComputeFluxes grid summed over γ, with one entry per
        /// plane of the full circle.
        /// </summary>
        public double[] ComputePartialAzimuthFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles,
            AngleList polarangles, double[,] intensities)
        {
            double[] azimuthfluxes = new double[azimuthangles.FullCount];

            try
            {
                double[,] fluxes = ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);

                for (int a = 0; a < fluxes.GetLength(0); a++)
                {
                    double temp = 0;
                    for (int p = 0; p < fluxes.GetLength(1); p++)
                    {
                        temp += fluxes[a, p];
                    }
                    azimuthfluxes[a] = temp;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputePartialAzimuthFluxes_DINEN13032", ex);
            }
            return azimuthfluxes;
        }

        /// <summary>
        /// Hub for the flux methods: it returns a grid of per-cell fluxes, plane by γ, whose cells
        /// sum to the total. The list is passed on as given, because both schemes walk FullAngles
        /// themselves. Values other than the two named schemes fall back to DIN5032.
        /// </summary>
        public double[,] ComputeFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            // Replaced by the grid that the chosen scheme allocates below.
            double[,] result = new double[azimuthangles.FullCount, polarangles.Count];
            switch (fluxcomputation)
            {
                case LuminousFluxComputations.DIN5032:
                    result = ComputeFluxes_DIN5032(azimuthangles, polarangles, intensities);
                    break;

                case LuminousFluxComputations.DINEN13032:
                    result = ComputeFluxes_DINEN13032(azimuthangles, polarangles, intensities);
                    break;

                default:
                    result = ComputeFluxes_DIN5032(azimuthangles, polarangles, intensities);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Midpoint scheme: each measured intensity stands for a cell that reaches halfway to its γ
        /// neighbours and runs from its plane forward to the next. No intensities are averaged.
        /// </summary>
        public double[,] ComputeFluxes_DINEN13032(CircularAngleList azimuthAngles, AngleList polarangles, double[,] intensities)
        {
            double[,] result = new double[azimuthAngles.FullCount, polarangles.Count];
            try
            {
                // compute polar angle dependent solid angle
                double[] polarSolidAngles = new double[polarangles.Count];
                for (int polarCounter = 0; polarCounter < polarangles.Count; polarCounter++)
                {
                    try
                    {
                        double dummy = polarangles.Angles[polarCounter];
                        // For γ 0, 90, 180 the weights are 0.2929, 1.4142 and 0.2929, adding up to
                        // 2 over the full 0..180 range.
                        polarSolidAngles[polarCounter] = ComputeSolidPolarAngle(polarangles, polarCounter,
                            PolarAngleMinimum, PolarAngleMaximum);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
                    }
                }

                // compute azimuth differences
                double[] azimuthDifferences = new double[azimuthAngles.FullCount];
                // Widths run over FullAngles, the whole circle, forward to the next plane, and the
                // last plane runs up to azimuthAngles.Max. Planes 0, 90, 180, 270 with a Max of
                // 360 each get π/2.
                for (int i = 0; i < azimuthAngles.FullCount; i++)
                {
                    double diff = 0.0;
                    if (i < azimuthAngles.FullCount - 1)
                    {
                        diff = azimuthAngles.FullAngles[i + 1].Radian() - azimuthAngles.FullAngles[i].Radian();
                    }
                    else
                    {
                        diff = azimuthAngles.Max.Radian() - azimuthAngles.FullAngles[i].Radian();
                    }
                    azimuthDifferences[i] = diff;
                }

                // compute total flux
                for (int i = 0; i < azimuthAngles.FullCount; i++)
                {
                    for (int p = 0; p < polarangles.Count; p++)
                    {
                        result[i, p] = intensities[i, p] * polarSolidAngles[p] * azimuthDifferences[i];
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
            }
            return result;
        }

        /// <summary>
        /// Four-corner scheme: each cell spans two adjacent planes and two adjacent γ. Its flux is
        /// the corner mean times cos(γ_p) − cos(γ_p+1) times the plane width.
        /// </summary>
        public double[,] ComputeFluxes_DIN5032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] result = new double[azimuthangles.FullCount, polarangles.Count];
            try
            {
                // compute mean intensities, beyond the last azimuth angle the intensities at index 0 are used
                double[,] averageintensities = new double[azimuthangles.FullCount, polarangles.Count - 1];
                // When the full list contains 360, that plane only closes the last cell, so one
                // fewer row of cells is built. Example: planes 0, 90, 180, 270, 360 with five
                // stored rows give four cell rows, and row 3 pairs stored rows 3 and 4 instead of
                // wrapping.
                if (azimuthangles.FullAngles.Contains(360.0))
                {
                    averageintensities = new double[azimuthangles.FullCount - 1, polarangles.Count - 1];
                }

                for (int a = 0; a < averageintensities.GetLength(0); a++)
                {
                    for (int p = 0; p < averageintensities.GetLength(1); p++)
                    {
                        // An index failure for one cell is discarded, leaving that cell's mean at
                        // 0.
                        try
                        {
                            double interpolated = 0.0;
                            // Without a 360 plane the last cell wraps to row 0; with four stored
                            // rows, row 3 pairs with row 0.
                            if (a >= intensities.GetLength(0) - 1)
                            {
                                interpolated = (intensities[a, p] + intensities[a, p + 1] + intensities[0, p] + intensities[0, p + 1]) / 4.0;
                            }
                            else
                            {
                                interpolated = (intensities[a, p] + intensities[a, p + 1] + intensities[a + 1, p] + intensities[a + 1, p + 1]) / 4.0;
                            }
                            averageintensities[a, p] = interpolated;
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }
                    }
                }

                // compute azimuth angle differences
                double[] azimuthanglediffs = new double[azimuthangles.FullCount];
                for (int i = 0; i < azimuthanglediffs.Length; i++)
                {
                    // The last width runs up to a fixed 360 rather than azimuthangles.Max: a last
                    // plane at 270 gets π/2.
                    if (i >= azimuthanglediffs.Length - 1)
                    {
                        azimuthanglediffs[i] = (360.0).Radian() - azimuthangles.FullAngles[i].Radian();
                    }
                    else
                    {
                        azimuthanglediffs[i] = azimuthangles.FullAngles[i + 1].Radian() - azimuthangles.FullAngles[i].Radian();
                    }
                }

                // compute polar angle differences
                double[] polaranglediffs = new double[polarangles.Count - 1];
                for (int i = 0; i < polaranglediffs.Length; i++)
                {
                    // γ 0, 90, 180 gives cos 0 − cos 90 = 1 and cos 90 − cos 180 = 1, summing to 2
                    // over the whole range.
                    polaranglediffs[i] = (Math.Cos(polarangles[i].Radian()) - Math.Cos(polarangles[i + 1].Radian()));
                }

                // compute total flux
                for (int azimuthCounter = 0; azimuthCounter < averageintensities.GetLength(0); azimuthCounter++)
                {
                    for (int polarCounter = 0; polarCounter < polaranglediffs.Length; polarCounter++)
                    {
                        // averageintensities can have one fewer row than the width array (the 360
                        // case); the plane at 360 starts no cell, and its width is 0.
                        result[azimuthCounter, polarCounter] = averageintensities[azimuthCounter, polarCounter] * polaranglediffs[polarCounter] * azimuthanglediffs[azimuthCounter];
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DIN5032", ex);
            }
            return result;
        }

        /// <summary>
        /// Band weight for the γ found by GetIndex rather than by position. Bounds follow the
        /// midpoint rule and are clamped to the given limits. If indexing throws, the exception is
        /// discarded, and from and to keep the values they had reached, both starting at 0.
        /// </summary>
        public double ComputeSolidPolarAngle_DINEN13032(AngleList polarangles, double angle, double polarangleMinimum, double polarangleMaximum)
        {
            int index = polarangles.GetIndex(angle);

            double from = 0.0;
            double to = 0.0;
            try
            {
                if (index <= 0)
                {
                    from = polarangles[index];
                }
                else
                {
                    from = polarangles[index] - (polarangles[index] - polarangles[index - 1]) / 2.0;
                }
                if (index >= polarangles.Count - 1)
                {
                    to = polarangles[index];
                }
                else
                {
                    to = polarangles[index] + (polarangles[index + 1] - polarangles[index]) / 2.0;
                }

                if (from < polarangleMinimum)
                {
                    from = polarangleMinimum;
                }

                if (to > polarangleMaximum)
                {
                    to = polarangleMaximum;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            // The weight is cos(from) − cos(to); the band 45..135 gives 0.7071 + 0.7071 = 1.4142.
            return Math.Cos(from.Radian()) - Math.Cos(to.Radian());
        }

        /// <summary>
        /// Uses the same bounds as ComputeSolidPolarAngle_DINEN13032 but works by position;
        /// 2·sin(Δ/2)·sin(mean) equals cos(from) − cos(to). Example: p = 0 of 0, 90, 180 spans
        /// 0..45, so 2 · sin(π/8) · sin(π/8) ≈ 0.2929 = 1 − cos 45.
        /// </summary>
        public double ComputeSolidPolarAngle(AngleList polarangles, int p, double polarangleMinimum, double polarangleMaximum)
        {
            double from = 0.0;
            double to = 0.0;
            if (p <= 0)
            {
                from = polarangles[p];
            }
            else
            {
                from = polarangles[p] - (polarangles[p] - polarangles[p - 1]) / 2.0;

            }
            if (p >= polarangles.Count - 1)
            {
                to = polarangles[p];
            }
            else
            {
                to = polarangles[p] + (polarangles[p + 1] - polarangles[p]) / 2.0;
            }

            if (from < polarangleMinimum)
            {
                from = polarangleMinimum;
            }

            if (to > polarangleMaximum)
            {
                to = polarangleMaximum;
            }

            double phi1 = from.Radian();
            double phi2 = to.Radian();

            double deltaphi = phi2 - phi1;
            double phiMean = phi1 + phi2;
            phiMean /= 2.0;

            return 2.0 * Math.Sin(deltaphi / 2.0) * Math.Sin(phiMean);
        }

        /// <summary>
        /// checks if given intervals fully cover the defined measurement range
        /// </summary>
        /// <param name="azimuthdelta"></param>
        /// <param name="polardelta"></param>
        /// <returns></returns>
        public bool IsValidDelta(double azimuthdelta, double polardelta, bool mustincludemean = true)
        {
            bool validazimuthintervals = false;
            // The 360 range must split into whole steps: 22.5 gives 16 and passes, while 25 gives
            // 14.4 and fails. A zero step gives infinity, whose % 1 is NaN, so it fails.
            var q = (AzimuthAngleMaximum - AzimuthAngleMinimum) / azimuthdelta;
            if (q % 1 == 0)
            {
                validazimuthintervals = true;
            }
            else
            {
                validazimuthintervals = false;
            }

            bool validpolarintervals = false;
            // Same test on the 180-wide γ range.
            var p = (PolarAngleMaximum - PolarAngleMinimum) / polardelta;
            if (p % 1 == 0)
            {
                validpolarintervals = true;
            }
            else
            {
                validpolarintervals = false;
            }

            // With mustincludemean, both flags are recomputed from the half ranges (180 for C, 90
            // for γ), replacing the results above, so a grid from 0 also lands on C = 180 and γ =
            // 90. Example: polardelta 20 passes 180 / 20 = 9 but fails 90 / 20 = 4.5.
            if (mustincludemean)
            {
                if (((AzimuthAngleMaximum - AzimuthAngleMinimum) / 2.0) / azimuthdelta % 1 == 0)
                {
                    validazimuthintervals = true;
                }
                else
                {
                    validazimuthintervals = false;
                }

                if (((PolarAngleMaximum - PolarAngleMinimum) / 2.0) / polardelta % 1 == 0)
                {
                    validpolarintervals = true;
                }
                else
                {
                    validpolarintervals = false;
                }

            }

            if (validazimuthintervals & validpolarintervals)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool CanDoRawConvert(ISystemOfPlanes targetsystem)
        {
            // True only for an LVSystem instance; the type test is false for null.
            return targetsystem is LVSystem;
        }

        /// <summary>
        /// Wraps C by whole turns; 360 stays 360 and is not mapped to 0. γ beyond a pole is
        /// mirrored there and C turned by 180.
        /// </summary>
        public void EnsureRange(ref double azimuthangle, ref double polarangle)
        {
            // Whole turns bring C into 0..360: −30 becomes 330, and 725 becomes 5.
            while (azimuthangle < AzimuthAngleMinimum)
            {
                azimuthangle = azimuthangle + 360;
            }

            while (azimuthangle > AzimuthAngleMaximum)
            {
                azimuthangle = azimuthangle - 360;
            }

            // The azimuth loops run first because the 180 turn below keeps C in range only if C
            // starts there. Example: C = 330, γ = −20 becomes γ = 20, C = 150, and GetVector gives
            // the same direction for both pairs.
            while (polarangle < PolarAngleMinimum)
            {
                // Mirrored at the pole, with the plane turned by 180, gives the same direction.
                polarangle = 2 * PolarAngleMinimum - polarangle;
                // Subtracts 180 when adding it would pass 360: 330 becomes 150, and 100 becomes
                // 280.
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }

            while (polarangle > PolarAngleMaximum)
            {
                // γ = 200 folds to 2 · 180 − 200 = 160, with C turned by 180.
                polarangle = 2 * PolarAngleMaximum - polarangle;
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }
        }
    }
}
