/*
 * Builds an intensity table in which each entry is scale times the clamped cosine of the polar
 * angle, raised to cosinepower and then rounded through MathHelper. The list overload converts
 * both lists to arrays and calls the array overload. The array overload fills an azimuth-by-polar
 * grid by calling GenerateIntensity once for each cell.
 */
using Photometry.Utilities;
using System;
using System.Linq;

namespace Photometry.Distribution.Generators
{
    public class CosineGenerator : GeneratorBase
    {
        public static double[,] GenerateIntensities(CircularAngleList azimuthangles, AngleList polarangles, double scale = 1, double cosinepower = 1)
        {
            return GenerateIntensities(azimuthangles.ToArray(), polarangles.ToArray(), scale, cosinepower);
        }

        public static double[,] GenerateIntensities(double[] azimuthangles, double[] polarangles, double scale = 1, double cosinepower = 1)
        {
            // The row index is the azimuth and the column index is the polar angle; the azimuth
            // value itself is never read, so every row holds the same values.
            double[,] returnvalue = new double[azimuthangles.Length, polarangles.Length];
            for (int iazimuth = 0; iazimuth < azimuthangles.Length; iazimuth++)
            {
                for (int ipolar = 0; ipolar < polarangles.Length; ipolar++)
                {
                    returnvalue[iazimuth, ipolar] = GenerateIntensity(polarangles[ipolar], scale, cosinepower);
                }
            }
            return returnvalue;
        }

        public static double GenerateIntensity(double polarangle, double scale = 1, double cosinepower = 1)
        {
            double dnormalradian = Trigonometry.Radian(polarangle);
            // Beyond 90 degrees the cosine is negative; it is limited to zero, so no power gives
            // NaN or a negative value.
            double cosine = Math.Max(Math.Cos(dnormalradian), 0);
            // Example: polar 60, scale 100 and power 2 give a cosine of 0.5, 0.5^2 = 0.25 and an
            // intensity of 25. With power 0 and a clamped cosine of 0, Math.Pow returns 1, so the
            // intensity equals scale.
            double intensity = scale * Math.Pow(cosine, cosinepower);
            MathHelper.RoundToDoublePrecision(ref intensity);
            return intensity;
        }
    }
}
