/*
 * Converts between degrees and radians for double and decimal values, and wraps angles into a
 * range by steps of 360. It also computes the solid angle of a patch bounded by two polar and two
 * azimuthal angles given in degrees.
 */
using System;

namespace Photometry.Utilities
{
    #region Trigonometry
    public static class Trigonometry
    {
        #region Constants
        public const double fullcircle = 360.0;

        public const double halfcircle = 180.0;

        public const double quartercircle = 90.0;
        #endregion

        public static double Radian(this double degree)
        {
            return degree / halfcircle * Math.PI;
        }

        public static double Degree(this double radian)
        {
            return radian / Math.PI * halfcircle;
        }

        /// <summary>
        /// The first pair is treated as polar limits and the second pair as an azimuth span, all in
        /// degrees. A patch starting at 0 is a spherical cap, 2π(1 − cos θend), scaled by the
        /// azimuth share of a full turn. So 0 to 90 over 0 to 360 gives 2π. A patch ending at 180
        /// uses 1 − cos(θstart − θend), so 90 to 180 over a full turn also gives 2π. Any other
        /// patch uses the small-patch product sin(θstart)·Δθ·Δφ.
        /// </summary>
        public static double GetSolidAngle(double columnstart, double columnend, double rowstart, double rowend)
        {
            double result = 0;

            double[] rows = {Rad(columnstart), Rad(columnend) };
            double[] columns = { Rad(rowstart), Rad(rowend) };

            if (columnstart == 0)
            {
                double rowdelta = (Math.Abs(columns[1] - columns[0])) / (2d * Math.PI);

                result = 2 * Math.PI * (1 - Math.Cos(rows[1])) * rowdelta;
            }
            else if (columnend == 180)
            {
                double rowdelta = (Math.Abs(columns[1] - columns[0])) / (2d * Math.PI);

                result = 2 * Math.PI * (1 - Math.Cos(rows[0] - rows[1])) * rowdelta;
            }
            else
            {
                double thetavalue1 = Math.Sin(rows[0]);

                double columndelta = rows[1] - rows[0];

                double rowdelta = columns[1] - columns[0];

                result = thetavalue1 * columndelta * rowdelta;
            }

            return result;
        }


        /// <summary>
        /// Math.PI is converted to decimal, so the result carries only the precision of the double
        /// π.
        /// </summary>
        public static decimal Rad(decimal degree)
        {
            return degree / 180 * Convert.ToDecimal(Math.PI);
        }

        public static double RadToDouble(decimal degree)
        {
            return Convert.ToDouble(degree / 180 * Convert.ToDecimal(Math.PI));
        }

        public static double Rad(double degree)
        {
            return degree / halfcircle * Math.PI;
        }

        /// <summary>
        /// Adds or subtracts 360 until the angle lies in [minimum, maximum). With the bounds −180
        /// and 180, 190 becomes −170. The result is only sure to fall inside the range when the two
        /// bounds are 360 apart.
        /// </summary>
        public static decimal LimitAngle(decimal angle, decimal minimum, decimal maximum)
        {
            decimal limitedangle = angle;
            while (limitedangle >= maximum)
            {
                limitedangle -= 360;
            }
            while (limitedangle < minimum)
            {
                limitedangle += 360;
            }
            return limitedangle;
        }

        public static double LimitAngle(double angle, double minimum, double maximum)
        {
            double limitedangle = angle;
            while (limitedangle >= maximum)
            {
                limitedangle -= fullcircle;
            }
            while (limitedangle < minimum)
            {
                limitedangle += fullcircle;
            }
            return limitedangle;
        }
    }
    #endregion
}
