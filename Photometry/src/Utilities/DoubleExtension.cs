/*
 * Holds floating-point tolerance constants and an approximate-equality test for doubles.
 */
using System;

namespace Photometry.Utilities
{
    public static class DoubleExtension
    {
        private const int DoubleWidth = 53;
        private const int SingleWidth = 24;
        /// <summary>
        /// 2^-53 and 2^-24 are the unit roundoff of the double and float formats, which is half the
        /// spacing of representable values just above 1.
        /// </summary>
        public static readonly double DoublePrecision = Math.Pow(2, -DoubleWidth);
        public static readonly double PositiveDoublePrecision = 2 * DoublePrecision;
        public static readonly double SinglePrecision = Math.Pow(2, -SingleWidth);
        public static readonly double PositiveSinglePrecision = 2 * SinglePrecision;
        private static readonly float DefaultSingleAccuracy = (float)(SinglePrecision*10.0);
        private static readonly double DefaultDoubleAccuracy = DoublePrecision * 100.0;
        private static readonly double DoubleAccuracy = DefaultSingleAccuracy;

        public static readonly double MinusOne = -1.0;

        /// <summary>
        /// Uses a fixed absolute tolerance of 1000 · 2^-53, about 1.1e-13. When both values are 512
        /// or more in magnitude, only identical values pass, and any NaN input returns false.
        /// </summary>
        public static bool AlmostEqual(this double number1, double number2)
        {
            bool FUNCRESULT = false;
            double accuracy = DoublePrecision * 1000;
            if (Math.Abs(number1 - number2) < accuracy)
            {
                FUNCRESULT = true;
            }
            return FUNCRESULT;
        }
    }
}
