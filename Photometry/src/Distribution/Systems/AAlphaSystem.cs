/*
 * Converts directions between Cartesian vectors or quaternions and the A/α angle pair. A turns the
 * plane about the x axis within −180..180, and α tilts from the z axis toward −x within −90..90.
 * It also integrates luminous flux from an intensity grid whose rows are planes and whose columns
 * are α angles. ComputeFluxes first expands a symmetric plane list to the full circle, then picks
 * one of two per-cell schemes; the total, per-plane and (outside the DINEN13032 case) per-α fluxes
 * are sums over that grid. ComputeTotalFlux reads its scheme from FluxComputation, so that
 * property should be set first.
 */
using Photometry.Raytracing;
using Photometry.Utilities;
using System;

namespace Photometry.Distribution.Systems
{
    public class AAlphaSystem : ISystemOfPlanes
    {
        /// <summary>
        /// Scheme read by ComputeTotalFlux; until the setter runs it holds the enum's default
        /// value.
        /// </summary>
        private LuminousFluxComputations _fluxComputation;

        public string Name
        {
            get { return "A/α"; }
        }

        public string SimpleName
        {
            get { return "A Alpha"; }
        }

        public CoordinateSystems System
        {
            get { return CoordinateSystems.AAlpha; }
        }

        public string PlaneAngleName
        {
            get { return "A"; }
        }

        /// <summary>
        /// Axis for the A rotation: GetQuaternion yaws about it by −A, and GetAngles(Quaternion)
        /// turns back by +A. In GetVector, A likewise turns a direction around x, from +z (A = 0)
        /// toward +y (A = 90).
        /// </summary>
        private Vector _azimuthVector = new Vector(new double[] { 1, 0, 0 });
        public Vector AzimuthVector
        {
            get { return _azimuthVector; }
        }

        public double AzimuthAngleMinimum
        {
            get { return -180.0; }
        }

        public double AzimuthAngleMaximum
        {
            get { return 180.0; }
        }

        public string PolarAngleName
        {
            get { return "α"; }
        }

        /// <summary>
        /// Direction at A = 0, α = 0: GetVector(0, 0) gives (0, 0, r), and GetAngles maps (0, 0, 1)
        /// back to A = 0, α = 0.
        /// </summary>
        private Vector _zeroPolarVector = new Vector(new double[] { 0, 0, 1 });
        public Vector ZeroPolarVector
        {
            get
            {
                return _zeroPolarVector;
            }
        }

        public double PolarAngleMinimum
        {
            get { return -90.0; }
        }

        public double PolarAngleMaximum
        {
            get { return 90.0; }
        }

        /// <summary>
        /// Direction at A = 0, α = 90, since GetVector(0, 90) gives x = r·sin(−90°) = −r. Its cross
        /// product with ZeroPolarVector is the pitch axis in GetQuaternion.
        /// </summary>
        private Vector _ninetyPolarVector = new Vector(new double[] { -1, 0, 0 });
        public Vector NinetyPolarVector
        {
            get { return _ninetyPolarVector; }
        }

        public LuminousFluxComputations FluxComputation
        {
            get { return _fluxComputation; }
            set { _fluxComputation = value; }
        }

        public double[] GetAngles(Vector v)
        {
            double r = v.Length;
            // Math.Atan2 already returns −180..180, so A needs no wrapping; A is measured from +z
            // toward +y about the x axis.
            double azimuthangle = Math.Atan2(v[1], v[2]).Degree();
            // Angle from +x in 0..180. Dividing by r makes the length irrelevant, and a
            // zero-length vector yields NaN here.
            double polarangle = Math.Acos(v[0] / r).Degree();
            // Subtracting 90 moves the 0..180 angle into −90..90: (0, 0, 1) gives 90 − 90 = 0, and
            // (−1, 0, 0) gives 180 − 90 = 90, matching what GetVector produces for those α.
            double[] result = new double[] { azimuthangle, polarangle + PolarAngleMinimum };
            if (azimuthangle < AzimuthAngleMinimum | azimuthangle > AzimuthAngleMaximum)
            {
                new ArgumentOutOfRangeException("polarangle not within given limits");
            }
            if (polarangle < PolarAngleMinimum | polarangle > PolarAngleMaximum)
            {
                new ArgumentOutOfRangeException("azimuthangle not within given limits");
            }
            return result;
        }

        /// <summary>
        /// Spherical to Cartesian with α as latitude from the z axis toward −x. A = 90, α = 0 gives
        /// (0, r, 0); A = 0, α = 90 gives (−r, 0, 0); α = ±90 drops y and z to 0 for any A. Angles
        /// are in degrees and converted by Radian().
        /// </summary>
        public Vector GetVector(double azimuthangle, double polarangle, double r = 1.0)
        {
            double x = r * Math.Sin((-1.0 * polarangle).Radian());
            double y = r * Math.Sin(azimuthangle.Radian()) * Math.Cos(polarangle.Radian());
            double z = r * Math.Cos(azimuthangle.Radian()) * Math.Cos(polarangle.Radian());
            Vector result = new Vector(new double[] { x, y, z });
            return result;
        }

        public double[] GetAngles(Quaternion q)
        {
            // A is read from the y and z imaginary parts, just as GetAngles(Vector) reads y and z.
            double azimuthangle = Math.Atan2(q.ImagY, q.ImagZ).Degree();
            // The +A turn here mirrors the −A yaw in GetQuaternion; α is then read from temp's x
            // and z parts.
            Quaternion azimuthRotator = Quaternion.CreateRotationQuaternion(AzimuthVector, azimuthangle);
            Quaternion temp = azimuthRotator.RotateQuaternion(q);
            // Math.Atan returns −90..90, matching the α limits. A zero ImagZ with a nonzero ImagX
            // gives an infinite ratio and so ±90.
            double polarangle = Math.Atan(-1.0 * temp.ImagX / temp.ImagZ).Degree();

            if (azimuthangle < AzimuthAngleMinimum | azimuthangle > AzimuthAngleMaximum)
            {
                new ArgumentOutOfRangeException("polarangle not within given limits");
            }
            if (polarangle < PolarAngleMinimum | polarangle > PolarAngleMaximum)
            {
                new ArgumentOutOfRangeException("azimuthangle not within given limits");
            }
            return new double[] { azimuthangle, polarangle };
        }

        /// <summary>
        /// Builds the result in two fixed steps, pitch by α and then yaw by −A. The order matters
        /// because rotations about different axes do not commute.
        /// </summary>
        public Quaternion GetQuaternion(double azimuthangle, double polarangle, double r = 1.0)
        {
            Quaternion quat = new Quaternion(r, 0, 0, 1);
            // For a standard cross product the pitch axis is (0, 0, 1) × (−1, 0, 0) = (0, −1, 0).
            Quaternion pitchRotator = Quaternion.CreateRotationQuaternion(Vector.CrossProduct(ZeroPolarVector, NinetyPolarVector), polarangle);
            Quaternion temp = pitchRotator.RotateQuaternion(quat);
            Quaternion yawRotator = Quaternion.CreateRotationQuaternion(AzimuthVector, -azimuthangle);
            return yawRotator.RotateQuaternion(temp);
        }

        public double ComputeTotalFlux(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            // Uses the stored FluxComputation; ComputeFlux takes the scheme as an argument
            // instead.
            return ComputeFlux(FluxComputation, azimuthangles, polarangles, intensities);
        }

        /// <summary>
        /// The total is the sum of every cell of the ComputeFluxes grid, so it adds up the same
        /// per-cell values that the partial methods split by row or column.
        /// </summary>
        public double ComputeFlux(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double sum = 0;
            // Any failure inside is rethrown wrapped, with the original kept as the inner
            // exception.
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
        /// Per-α flux. For DINEN13032, the values from ArrayMeanRow, taken one per α, are scaled by
        /// the band weight from ComputeSolidPolarAngle and by 2π for the full turn of planes. Other
        /// schemes sum each column of the ComputeFluxes grid.
        /// </summary>
        public double[] ComputePartialPolarFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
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
                        // Example: a mean of 100 cd on the middle band of α −90, 0, 90 (weight
                        // 1.4142) gives 100 × 1.4142 × 2π ≈ 888.6.
                        polarfluxes[iCounter] = meanintensities[iCounter] * polarsolidangles[iCounter] * 2.0 * Math.PI;
                        sum += polarfluxes[iCounter];
                    }
                }
                else
                {
                    double[,] fluxes = ComputeFluxes(fluxcomputation, azimuthangles, polarangles, intensities);

                    // Column j holds one α across all planes. With DIN5032 the last column stays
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
        /// Per-plane flux: each row of the ComputeFluxes grid summed over α, with one entry per
        /// plane of the full circle.
        /// </summary>
        public double[] ComputePartialAzimuthFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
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
        /// Hub for the flux methods here: it returns a grid of per-cell fluxes, plane by α, whose
        /// entries sum to the total.
        /// </summary>
        public double[,] ComputeFluxes(LuminousFluxComputations fluxcomputation, CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            // Replaced by whichever scheme runs below, because each scheme allocates its own grid.
            double[,] result = new double[azimuthangles.FullCount, polarangles.Count];
            // The intensities hold the full circle of planes, so the widths are taken over it.
            if (azimuthangles.Symmetry != Symmetries.NoSymmetry)
                azimuthangles = new CircularAngleList(azimuthangles.FullAngles.ToArray(), Symmetries.NoSymmetry, false);
            // Reassigning azimuthangles above changes only this call's reference, and the caller's
            // list is untouched. Any value other than the two named schemes falls back to DIN5032.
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
        /// Midpoint scheme: each measured intensity stands for a cell that reaches halfway to its α
        /// neighbours and runs from its plane forward to the next. No intensities are averaged.
        /// </summary>
        public double[,] ComputeFluxes_DINEN13032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            double[,] result = new double[azimuthangles.FullCount, polarangles.Count];

            try
            {
                double[] azimuthanglediffs = new double[azimuthangles.Count];
                double[] polaranglediffs = new double[polarangles.Count];
                double totalflux;

                //compute polar angle dependent solid angle
                for (int polarCounter = 0; polarCounter < polarangles.Count; polarCounter++)
                {
                    try
                    {
                        double from = 0.0;
                        double to = 0.0;

                        // The first angle's band starts at the angle itself, and the last one's
                        // ends at itself; interior bands run between midpoints. With −90, 0, 90
                        // the bands are −90..−45, −45..45 and 45..90.
                        if (polarCounter <= 0)
                        {
                            from = polarangles[polarCounter];
                        }
                        else
                        {
                            from = polarangles[polarCounter] - (polarangles[polarCounter] - polarangles[polarCounter - 1]) / 2.0;

                        }
                        if (polarCounter >= polarangles.Count - 1)
                        {
                            to = polarangles[polarCounter];
                        }
                        else
                        {
                            to = polarangles[polarCounter] + (polarangles[polarCounter + 1] - polarangles[polarCounter]) / 2.0;
                        }

                        // Clamping matters only when the angles or their midpoints lie beyond ±90,
                        // so no band reaches past a pole.
                        if (from < PolarAngleMinimum)
                        {
                            from = PolarAngleMinimum;
                        }

                        if (to > PolarAngleMaximum)
                        {
                            to = PolarAngleMaximum;
                        }

                        // The weight is sin(to) − sin(from). For −45..45 it is 0.7071 + 0.7071 =
                        // 1.4142, and for −90..−45 it is 0.2929. The three bands above add to 2,
                        // the whole α range.
                        polaranglediffs[polarCounter] = (Math.Sin(to.Radian()) - Math.Sin(from.Radian()));
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
                    }
                }

                //compute azimuth angle differences
                for (int i = 0; i < azimuthangles.Count; i++)
                {
                    // Each plane's width runs forward to the next plane, and the last one runs up
                    // to azimuthangles.Max. With planes −180, −90, 0, 90 and a Max of 180, every
                    // width is π/2.
                    if (i < azimuthangles.Count - 1)
                    {
                        azimuthanglediffs[i] = azimuthangles[i + 1].Radian() - azimuthangles[i].Radian();
                    }
                    else
                    {
                        azimuthanglediffs[i] = azimuthangles.Max.Radian() - azimuthangles[i].Radian();
                    }
                }

                //compute total flux
                totalflux = 0.0;
                // Uniform 100 cd with the three α bands and four π/2 planes above gives 100 × 2 ×
                // 2π ≈ 1256.6 over all cells, which is 4π × 100.
                for (int i = 0; i < azimuthangles.Count; i++)
                {
                    double sumPolar = 0.0;

                    for (int p = 0; p < polarangles.Count; p++)
                    {
                        // Stored cells hold intensity × polar weight × azimuth width.
                        result[i, p] = intensities[i, p] * polaranglediffs[p] * azimuthanglediffs[i];
                        sumPolar += result[i, p];
                    }

                    double phi = sumPolar;
                    totalflux += phi;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DINEN13032", ex);
            }
            return result;
        }

        /// <summary>
        /// compute according to din5032
        /// </summary>
        /// <param name="azimuthangles"></param>
        /// <param name="polarangles"></param>
        /// <param name="intensities"></param>
        /// <returns></returns>
        public double[,] ComputeFluxes_DIN5032(CircularAngleList azimuthangles, AngleList polarangles, double[,] intensities)
        {
            // Four-corner scheme: each cell spans two adjacent planes and two adjacent α. Its flux
            // is the mean of the four corner intensities times the α width and the plane width.
            double[,] result = new double[azimuthangles.FullCount, polarangles.Count];
            try
            {
                // One row per plane and one column per α interval. An empty α list makes the
                // second length −1, and that exception is wrapped below.
                double[,] averageintensities = new double[azimuthangles.Count, polarangles.Count - 1];
                double[] polarangledifferences;
                double[] azimuthangledifferences;
                double totalflux;

                //compute mean intensities (Compute mean of intensity, assuming rectangles)
                for (int a = 0; a < averageintensities.GetLength(0); a++)
                {
                    for (int p = 0; p < averageintensities.GetLength(1); p++)
                    {
                        // The cell after the last stored plane wraps to row 0, closing the circle;
                        // with four stored rows, row 3 pairs with row 0.
                        if (a >= intensities.GetLength(0) - 1)
                        {
                            averageintensities[a, p] = (intensities[a, p] + intensities[0, p] + intensities[a, p + 1] + intensities[0, p + 1]) / 4.0;
                        }
                        else
                        {
                            averageintensities[a, p] = (intensities[a, p] + intensities[a + 1, p] + intensities[a, p + 1] + intensities[a + 1, p + 1]) / 4.0;
                        }
                    }
                }

                //compute polar angle differences
                polarangledifferences = new double[polarangles.Count - 1];
                azimuthangledifferences = new double[azimuthangles.Count];
                for (int i = 0; i < polarangledifferences.Length; i++)
                {
                    // Width of the interval between consecutive α, not between midpoints: −90, 0,
                    // 90 gives 1 and 1.
                    polarangledifferences[i] = (Math.Sin(polarangles[i + 1].Radian()) - Math.Sin(polarangles[i].Radian()));
                }

                //compute azimuth angle differences
                for (int i = 0; i < azimuthangledifferences.Length; i++)
                {
                    // Same forward widths as the midpoint scheme, with the last plane running up
                    // to azimuthangles.Max.
                    if (i >= azimuthangledifferences.Length - 1)
                    {
                        azimuthangledifferences[i] = azimuthangles.Max.Radian() - azimuthangles[i].Radian();
                    }
                    else
                    {
                        azimuthangledifferences[i] = azimuthangles[i + 1].Radian() - azimuthangles[i].Radian();
                    }
                }

                //compute total flux
                totalflux = 0.0;
                // Uniform 100 cd with planes −180, −90, 0, 90 (Max 180) and α −90, 0, 90 makes
                // each cell 100 × 1 × π/2 ≈ 157.08, and the eight cells total ≈ 1256.6.
                for (int azimuthCounter = 0; azimuthCounter < azimuthangledifferences.Length; azimuthCounter++)
                {
                    double sumPolar = 0.0;

                    for (int polarCounter = 0; polarCounter < polarangledifferences.Length; polarCounter++)
                    {
                        // Only the first Count-1 polar columns are filled.
                        result[azimuthCounter, polarCounter] = averageintensities[azimuthCounter, polarCounter] * polarangledifferences[polarCounter] * azimuthangledifferences[azimuthCounter];
                        sumPolar += result[azimuthCounter, polarCounter];
                    }

                    double phi = sumPolar;
                    totalflux += phi;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in ComputeTotalFlux_DIN5032", ex);
            }
            return result;
        }

        /// <summary>
        /// Polar band weight written as 2·sin(Δ/2)·cos(mean). This identity equals sin(to) -
        /// sin(from), for α measured from the equator.
        /// </summary>
        private double ComputeSolidPolarAngle(AngleList polarangles, int p, double polarangleMinimum, double polarangleMaximum)
        {
            double from = 0.0;
            double to = 0.0;
            // Band bounds follow the same midpoint rule as ComputeFluxes_DINEN13032, clamped to
            // the limits passed in.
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

            // Example: for the middle band of −90, 0, 90, from = −45 and to = 45, so Δ = π/2, the
            // mean is 0, and 2 · sin(π/4) · cos 0 ≈ 1.4142.
            return 2.0 * Math.Sin(deltaphi / 2.0) * Math.Cos(phiMean);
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
            // A step is valid when the range splits into whole steps: 360 / 15 = 24 passes, while
            // 360 / 7 ≈ 51.43 fails. A zero step gives infinity, whose % 1 is NaN, so it fails.
            if ((AzimuthAngleMaximum - AzimuthAngleMinimum) / azimuthdelta % 1 == 0)
            {
                validazimuthintervals = true;
            }
            else
            {
                validazimuthintervals = false;
            }

            bool validpolarintervals = false;
            // Same test on the 180-wide α range.
            if ((PolarAngleMaximum - PolarAngleMinimum) / polardelta % 1 == 0)
            {
                validpolarintervals = true;
            }
            else
            {
                validpolarintervals = false;
            }

            // With mustincludemean, both flags are recomputed from the half ranges (180 for A, 90
            // for α), replacing the results above, so a grid from the minimum also lands on A = 0
            // and α = 0. Example: polardelta 60 passes 180 / 60 = 3 but fails 90 / 60 = 1.5.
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

        /// <summary>
        /// This system reports no raw conversion to any target.
        /// </summary>
        public bool CanDoRawConvert(ISystemOfPlanes targetsystem)
        {
            return false;
        }

        /// <summary>
        /// Wraps A into range by whole turns of 360; α beyond a pole is mirrored there and A turned
        /// by 180. Boundary values such as 180 stay unchanged.
        /// </summary>
        public void EnsureRange(ref double azimuthangle, ref double polarangle)
        {
            // Whole turns bring A into −180..180: 190 becomes −170, and −540 becomes −180.
            while (azimuthangle < AzimuthAngleMinimum)
            {
                azimuthangle = azimuthangle + 360;
            }

            while (azimuthangle > AzimuthAngleMaximum)
            {
                azimuthangle = azimuthangle - 360;
            }

            // The azimuth loops run first because the 180 turn below keeps A in range only if A
            // starts in range. Example: α = −100 folds to 2 · (−90) + 100 = −80.
            while (polarangle < PolarAngleMinimum)
            {
                // Mirrored at the pole, with the plane turned by 180, gives the same direction.
                polarangle = 2 * PolarAngleMinimum - polarangle;
                // Adds 180 unless that would pass 180, and otherwise subtracts it, so A stays in
                // range: −170 becomes 10, and 90 becomes −90.
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }

            // Example: A = 90, α = 100 becomes α = 80, A = −90, and GetVector gives about (−0.985,
            // −0.174, 0) for both pairs.
            while (polarangle > PolarAngleMaximum)
            {
                polarangle = 2 * PolarAngleMaximum - polarangle;
                azimuthangle = azimuthangle + 180 > AzimuthAngleMaximum ? azimuthangle - 180 : azimuthangle + 180;
            }
        }
    }
}
