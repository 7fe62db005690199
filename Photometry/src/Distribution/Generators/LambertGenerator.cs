namespace Photometry.Distribution.Generators
{
    using System;
    using System.Collections.Generic;
    using Photometry.Utilities;

    /// <summary>
    /// Provides a mean to generate distributions that follow a Lambert distribution.
    /// </summary>
    public class LambertGenerator : GeneratorBase
    {
        /// <summary>
        /// Generates an intensity for a given angle with a given exponent.
        /// </summary>
        /// <param name="degrees">The degrees (0 = perpendicular).</param>
        /// <param name="exponent">The exponent.</param>
        /// <param name="limittozero">True to limit the value to zero.</param>
        /// <returns>The intensity.</returns>
        public static double GenerateIntensity(double degrees, double exponent = 1, bool limittozero = true)
        {
            // Cosine of the angle from the perpendicular: 1 at 0 degrees, 0 at 90, -1 at 180.
            double value = System.Math.Cos(Trigonometry.Rad(degrees));
            if (limittozero)
            {
                // Clamping before Pow keeps back-facing angles at zero intensity and avoids NaN
                // when a negative base meets a non-integer exponent.
                value = System.Math.Max(value, 0);
            }

            // Raising to the exponent narrows the beam: at 60 degrees, exponent 1 gives 0.5 and
            // exponent 2 gives 0.25.
            value = System.Math.Pow(value, exponent);
            return value;
        }

        private static double[] GenerateIntensities(double from, double to, double delta, double exponent, bool limittozero)
        {
            var intensities = new List<double>();
            // Rounding the loop variable to 5 decimals keeps repeated additions of deltas such as
            // 0.1 from drifting, so the 180 end point is still reached.
            for (var i = from; i <= to; i += delta, i = System.Math.Round(i, 5))
            {
                intensities.Add(GenerateIntensity(i, exponent, limittozero));
            }

            return intensities.ToArray();
        }

        /// <summary>
        /// Gets the distribution.
        /// </summary>
        /// <param name="deltaC">The C angle delta.</param>
        /// <param name="deltaG">The polar angle delta.</param>
        /// <param name="luminousflux">The luminous flux. This will control the amplitude of the radiation.</param>
        /// <param name="exponent">The exponent. In Lambert's case, 1 is the standard.</param>
        /// <param name="limittozero">True to limit the intensity to zeros.</param>
        /// <returns>The intensity distribution.</returns>
        public static IntensityDistribution GetDistribution(double deltaC = 5, double deltaG = 1, double luminousflux = 1000, double exponent = 1, bool limittozero = true)
        {
            // The intensity list and the gamma angle list further down use the same 0..180 loop
            // with 5-decimal rounding, so they have the same length.
            var intensities = GenerateIntensities(0, 180, deltaG, exponent, limittozero);
            // If deltaC does not divide 360, the plane count is rounded up, for example 360 / 7
            // gives 52, as many as the C-angle list below has entries.
            var cc = Math.Ceiling(Math.Round(360 / deltaC, 5));
            // Peak intensity is flux / pi. With the defaults, 1000 / pi is about 318.3 at 0
            // degrees.
            var factor = luminousflux / Math.PI;
            var cangles = (int)cc;
            var array = new double[cangles, intensities.Length];
            for (var i = 0; i < cangles; i++)
            {
                for (var v = 0; v < intensities.Length; v++)
                {
                    array[i, v] = intensities[v] * factor;
                }
            }

            var carr = new List<double>();
            // C angles stop below 360 because the circular list wraps 360 back onto 0.
            for (var i = 0.0; i < 360; i = Math.Round(i + deltaC, 5))
            {
                carr.Add(i);
            }

            var garr = new List<double>();
            for (var i = 0.0; i <= 180; i = Math.Round(i + deltaG, 5))
            {
                garr.Add(i);
            }

            var ret = new IntensityDistribution(new Systems.CGammaSystem(), new CircularAngleList(carr, true), new AngleList(garr), array, luminousflux, 1, Symmetries.Rotational);
            return ret;
        }
    }
}
