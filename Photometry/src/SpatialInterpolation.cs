/*
 * Estimates intensity at an arbitrary azimuth/polar direction from a small grid of neighbouring
 * samples. BicubicLagrange uses a 3×3 grid with quadratic weights from CalcKs, Bilinear a 2×2
 * cell, BicubicSpline a 4×4 grid, and LinearInterpolation a single pair of samples.
 * LeftSegmentIndex finds the pair of grid angles that brackets a target. All members are static
 * and share no state.
 */
using System;
namespace Photometry
{
    /// <summary>
    /// Interpolates intensity from a small grid of measured angles; the first array index runs
    /// along azimuth angles, the second along polar angles.
    /// </summary>
    public class SpatialInterpolation
    {
        /// <summary>
        /// Interpolates each of three azimuth rows to the target polar angle, then combines those
        /// three values along azimuth. Only the first three angles and the first 3×3 intensities
        /// are read.
        /// </summary>
        public static double BicubicLagrange(double[] azimuthangles, double[] polarangles, double[,] intensities, double targetazimuthangle, double targetpolarangle)
        {
            double FUNCRESULT = 0;
            try
            {
                double[] Ks_polar;
                double[] Ks_azimuth;
                double[] Ks_intensities = new double[3];
                double value;
                // A single polar angle gets artificial neighbours at -180 and 180 so that CalcKs
                // has three distinct nodes. Intensities still needs three polar columns.
                if (polarangles.Length == 1d)
                {
                    double lastvalue = polarangles[0];
                    polarangles = new[] { -180d, lastvalue, 180.0d };
                }
                if (azimuthangles.Length == 1d)
                {
                    double lastvalue = azimuthangles[0];
                    // Widened a full circle to each side, so the weights stay defined.
                    azimuthangles = new[] { lastvalue - 360.0d, lastvalue, lastvalue + 360.0d };
                }
                Ks_polar = CalcKs(targetpolarangle, polarangles);
                Ks_azimuth = CalcKs(targetazimuthangle, azimuthangles);
                short I = 0;
                for (I = 0; I < Ks_intensities.Length; I++)
                    Ks_intensities[I] = Ks_polar[0] * intensities[I, 0] + Ks_polar[1] * intensities[I, 1] + Ks_polar[2] * intensities[I, 2];
                value = 0;
                // The result is a plain weighted sum of all nine samples, where each weight is an
                // azimuth weight times a polar weight.
                for (I = 0; I < Ks_intensities.Length; I++)
                    value += Ks_azimuth[I] * Ks_intensities[I];
                FUNCRESULT = value;
            }
            catch (Exception ex)
            {
                throw new Exception("Error during BicubicLagrange", ex);
            }
            return FUNCRESULT;
        }

        /// <summary>
        /// Returns the quadratic Lagrange weights for angle over the nodes angles[0..2]. K3 is 1 -
        /// K1 - K2 because the three weights sum to one. Example: nodes {0, 10, 20} and angle 5
        /// give K1 = 75/200 = 0.375, K2 = -75/-100 = 0.75 and K3 = -0.125. Equal nodes divide by
        /// zero in double arithmetic, which gives infinity or NaN rather than an exception.
        /// </summary>
        private static double[] CalcKs(double angle, double[] angles)
        {
            double K1 = (angle - angles[1]) * (angle - angles[2]) / ((angles[0] - angles[1]) * (angles[0] - angles[2]));
            double K2 = (angle - angles[0]) * (angle - angles[2]) / ((angles[1] - angles[0]) * (angles[1] - angles[2]));
            double K3 = 1 - K1 - K2;
            return new[] { K1, K2, K3 };
        }

        /// <summary>
        /// Interpolates within one 2×2 cell, first along azimuth and then along polar, using the
        /// first two angles of each axis. A single angle or a non-positive spacing gives that axis
        /// a portion of 0. Portions are not clamped.
        /// </summary>
        public static double Bilinear(double[] azimuthangles, double[] polarangles, double[,] intensities, double targetazimuthangle, double targetpolarangle)
        {
            double FUNCRESULT = 0;
            try
            {
                // A second angle below the first is treated as wrapped and shifted by 180 or 360,
                // and the shift is written into the caller's array. For example, azimuth {350, 10}
                // becomes {350, 370}, and a target of 360 then gives a portion of 0.5.
                if (polarangles.Length > 1 && polarangles[1] < polarangles[0])
                    polarangles[1] = polarangles[1] + 180;
                if (azimuthangles.Length > 1 && azimuthangles[1] < azimuthangles[0])
                    azimuthangles[1] = azimuthangles[1] + 360;
                double polarportion = 0;
                double deltapolar = polarangles.Length > 1 ? polarangles[1] - polarangles[0] : 0;
                if (polarangles.Length > 1 && deltapolar > 0)
                    polarportion = (targetpolarangle - polarangles[0]) / deltapolar;
                if (Double.IsNaN(polarportion))
                {
                    throw new Exception("Double.IsNaN(polarportion) in Bilinear");
                }
                double azimuthpartion = 0;
                double deltaazimuth = azimuthangles.Length > 1 ? azimuthangles[1] - azimuthangles[0] : 0;
                if (azimuthangles.Length > 1 && deltaazimuth > 0)
                    azimuthpartion = (targetazimuthangle - azimuthangles[0]) / deltaazimuth;
                if (Double.IsNaN(azimuthpartion))
                    azimuthpartion = 0;
                // Example: intensities {{10, 20}, {30, 40}} with both portions at 0.5 give 20 and
                // 30 along azimuth and 25 overall. When the azimuth portion is zero or negative,
                // only row 0 is read, so nothing is extrapolated below the first azimuth.
                if (azimuthpartion > 0)
                {
                    double interpolatedfirst_azimuth = intensities[0, 0] + azimuthpartion * (intensities[1, 0] - intensities[0, 0]);
                    double interpolatedsecond_azimuth = intensities[0, 1] + azimuthpartion * (intensities[1, 1] - intensities[0, 1]);
                    FUNCRESULT = interpolatedfirst_azimuth + polarportion * (interpolatedsecond_azimuth - interpolatedfirst_azimuth);
                }
                else
                    FUNCRESULT = intensities[0, 0] + polarportion * (intensities[0, 1] - intensities[0, 0]);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in Bilinear", ex);
            }
            return FUNCRESULT;
        }
        /// <summary>
        /// Evaluates the bicubic polynomial through a 4×4 grid. u and v place angles[1] at 0 and
        /// angles[2] at 1, and indices 0 to 3 stand for positions -1, 0, 1 and 2, so the grid must
        /// be evenly spaced. Each weight is a cubic Lagrange weight in u times one in v.
        /// </summary>
        public static double BicubicSpline(double[] azimuthangles, double[] polarangles, double[,] intensities, double targetazimuthangle, double targetpolarangle)
        {
            double FUNCRESULT = 0;
            try
            {
                double u = (targetazimuthangle - azimuthangles[1]) / (azimuthangles[2] - azimuthangles[1]);
                double v = (targetpolarangle - polarangles[1]) / (polarangles[2] - polarangles[1]);
                double Ks_polar = 0.25d * (u - 1) * (u - 2) * (u + 1) * (v - 1) * (v - 2) * (v + 1);
                double Kl_polar = -0.25 * u * (u + 1) * (u - 2) * (v - 1) * (v - 2) * (v + 1);
                double Ku_polar = -0.25 * v * (u - 1) * (u - 2) * (u + 1) * (v + 1) * (v - 2);
                double Kr_polar = 0.25 * u * v * (u + 1) * (u - 2) * (v + 1) * (v - 2);
                double Ks_azimuth = -1d / 12 * u * (u - 1) * (u - 2) * (v - 1) * (v - 2) * (v + 1);
                double Kl_azimuth = -1d / 12 * v * (u - 1) * (u - 2) * (u + 1) * (v - 1) * (v - 2);
                double Ku_azimuth = 1d / 12 * u * v * (u - 1) * (u - 2) * (v + 1) * (v - 2);
                double Kr_azimuth = 1d / 12 * u * v * (u + 1) * (u - 2) * (v - 1) * (v - 2);
                double Klr_polar = 1d / 12 * u * (u - 1) * (u + 1) * (v - 1) * (v - 2) * (v + 1);
                double Ksu_azimuth = 1d / 12 * v * (u - 1) * (u - 2) * (u + 1) * (v - 1) * (v + 1);
                double Ksr_Ksu_KluKlr = 1d / 36 * u * v * (u - 1) * (u - 2) * (v - 1) * (v - 2);
                double Kur_polar = -1d / 12 * u * v * (u - 1) * (u + 1) * (v + 1) * (v - 2);
                double Klr_polar_Kru_polar = -1d / 12 * u * v * (u + 1) * (u - 2) * (v - 1) * (v + 1);
                double Ksl_Kur_azimuth_polar = -1d / 36 * u * v * (u - 1) * (u + 1) * (v - 1) * (v - 2);
                double Ksl_Klr_Ksr_Kru_azimuth_polar = -1d / 36 * u * v * (u - 1) * (u - 2) * (v - 1) * (v + 1);
                double Ksr_Kur_Ksu_Kru_azimuth_polar = 1d / 36 * u * v * (u - 1) * (u + 1) * (v - 1) * (v + 1);
                // At u = v = 0 only this weight is nonzero: 0.25·2·2 = 1, so the result is exactly
                // intensities[1, 1].
                FUNCRESULT += Ks_polar * intensities[1, 1];
                FUNCRESULT += Ku_polar * intensities[1, 2];
                FUNCRESULT += Kl_polar * intensities[2, 1];
                FUNCRESULT += Kr_polar * intensities[2, 2];
                FUNCRESULT += Ks_azimuth * intensities[0, 1];
                FUNCRESULT += Kl_azimuth * intensities[1, 0];
                FUNCRESULT += Kr_azimuth * intensities[2, 0];
                FUNCRESULT += Ku_azimuth * intensities[0, 2];
                FUNCRESULT += Klr_polar * intensities[3, 1];
                FUNCRESULT += Ksu_azimuth * intensities[1, 3];
                FUNCRESULT += Ksr_Ksu_KluKlr * intensities[0, 0];
                FUNCRESULT += Kur_polar * intensities[3, 2];
                FUNCRESULT += Klr_polar_Kru_polar * intensities[2, 3];
                FUNCRESULT += Ksl_Kur_azimuth_polar * intensities[3, 0];
                FUNCRESULT += Ksl_Klr_Ksr_Kru_azimuth_polar * intensities[0, 3];
                FUNCRESULT += Ksr_Kur_Ksu_Kru_azimuth_polar * intensities[3, 3];
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in BicubicSpline", ex);
            }
            return FUNCRESULT;
        }
        /// <summary>
        /// Computes the fraction of the way from angles[0] to angles[1]. For example, angles {10,
        /// 20} with target 12.5 give 0.25.
        /// </summary>
        public static double LinearInterpolation(double[] angles, double[] intensities, double targetangle)
        {
            var FUNCRESULT = (targetangle - angles[0]) / (angles[1] - angles[0]);
            if (FUNCRESULT < 0 | FUNCRESULT > 1)
            {
                throw new ArgumentOutOfRangeException();
            }
            // A target at angles[0] gives intensities[0], and a target at angles[1] gives
            // intensities[1].
            return (1d - FUNCRESULT) * intensities[0] + FUNCRESULT * intensities[1];
        }
        /// <summary>
        /// Returns the index of the left end of the segment holding t in an ascending array. On a
        /// miss, BinarySearch returns the complement of the next larger element's index, so one
        /// less is the element below. Clamping to 0..Length-2 keeps i + 1 valid. For {0, 10, 20,
        /// 30}: t = 15 gives 1, t = 40 gives 2 and t = -5 gives 0.
        /// </summary>
        public static int LeftSegmentIndex(double[] array, double t)
        {
            int index = Array.BinarySearch(array, t);
            if (index < 0)
                index = ~index - 1;
            return Math.Min(Math.Max(index, 0), array.Length - 2);
        }
    }
}
