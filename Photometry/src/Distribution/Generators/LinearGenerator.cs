namespace Photometry.Distribution.Generators
{
    /// <summary>
    /// Provides a mean to generate distributions with C1 polar symmetry with a linear transition of intensities.
    /// </summary>
    public class LinearGenerator : GeneratorBase
    {
        /// <summary>
        /// Generates the linear distribution.
        /// </summary>
        /// <param name="azimuthangles">The azimuth angles.</param>
        /// <param name="polarangles">The polar angles.</param>
        /// <param name="fromvalue">The starting value.</param>
        /// <param name="tovalue">The value to.</param>
        /// <param name="frompolar">The polar start angle.</param>
        /// <param name="topolar">The polar to angle.</param>
        /// <returns>A new distribution of intensities.</returns>
        public static double[,] GenerateIntensities(double[] azimuthangles, double[] polarangles, double fromvalue = 1, double tovalue = 0, double frompolar = 0, double topolar = 90)
        {
            // Every azimuth row is identical because only the polar angle is used, so the
            // intensity does not vary with azimuth.
            double[,] retarr = new double[azimuthangles.Length, polarangles.Length];
            for (var i = 0; i < azimuthangles.Length; i++)
            {
                for (var v = 0; v < polarangles.Length; v++)
                {
                    retarr[i, v] = GenerateIntensity(polarangles[v], frompolar, topolar, fromvalue, tovalue);
                }
            }

            return retarr;
        }

        private static double GenerateIntensity(double angle, double fromangle, double toangle, double fromvalue, double tovalue)
        {
            double retvalue = 0;
            // Position of the angle within the ramp as a fraction: angle 45 between 0 and 90 gives
            // 0.5. If fromangle equals toangle, the divisor is zero.
            double relation = (angle - fromangle) / (toangle - fromangle);
            // Angles before the ramp start take fromvalue unchanged.
            if (relation < 0)
            {
                relation = 0;
            }

            // Angles past the ramp end take tovalue unchanged.
            if (relation > 1)
            {
                relation = 1;
            }

            // Linear blend: with the defaults, 1 to 0 over 0..90 degrees, angle 45 gives 0.5.
            retvalue = fromvalue + ((tovalue - fromvalue) * relation);
            return retvalue;
        }
    }
}
