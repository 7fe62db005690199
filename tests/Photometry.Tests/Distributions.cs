/*
 * Builds intensity distributions for the tests by calling an intensity function at each point of
 * an angle grid. The grid is either two given angle lists or one spanning a plane system's range.
 * The file also supplies a cosine profile that is cut off at 90°, for use as that function.
 */
using System;
using Photometry.Distribution;
using Photometry.Distribution.Systems;

namespace Photometry.Tests
{
    /// <summary>
    /// Hand-made intensity distributions for the tests.
    /// </summary>
    internal static class Distributions
    {
        public static IntensityDistribution Make(ISystemOfPlanes system, CircularAngleList azimuth, AngleList polar, Func<double, double, double> intensity)
        {
            // Rows are azimuth planes and columns are polar angles, and the function receives the
            // azimuth first.
            double[,] values = new double[azimuth.Count, polar.Count];
            for (int a = 0; a < azimuth.Count; a++)
            {
                for (int p = 0; p < polar.Count; p++)
                {
                    values[a, p] = intensity(azimuth.Angles[a], polar[p]);
                }
            }
            return new IntensityDistribution(system, azimuth, polar, values);
        }

        /// <summary>
        /// Full grid of the system: 15° azimuth and 5° polar steps unless said.
        /// </summary>
        public static IntensityDistribution Make(ISystemOfPlanes system, Func<double, double, double> intensity, double azimuthstep = 15, double polarstep = 5)
        {
            CircularAngleList azimuth = new CircularAngleList(system.AzimuthAngleMinimum, system.AzimuthAngleMaximum - 2 * azimuthstep, azimuthstep);
            return Make(system, azimuth, new AngleList(system.PolarAngleMinimum, system.PolarAngleMaximum, polarstep), intensity);
        }

        public static double Lambert(double gamma, double scale = 318.31)
        {
            // Cosine of the angle below 90° and zero from there on: with the default scale, 60°
            // gives 159.155 and 90° gives 0.
            return gamma < 90 ? scale * Math.Cos(gamma * Math.PI / 180.0) : 0.0;
        }
    }
}
