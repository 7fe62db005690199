/*
 * Holds floating-point precision constants, a floating-point greatest common divisor, and rounding
 * of doubles to 13 decimal places.
 */
using System;

namespace Photometry.Utilities
{
    public class MathHelper
    {
        public static readonly int DoubleDecimalPlaces = 15;

        const int DoubleWidth = 53;

        const int SingleWidth = 24;

        /// <summary>
        /// 2^-53 is about 1.11e-16, half the spacing of doubles near 1 for a 53-bit significand.
        /// </summary>
        public static readonly Double DoublePrecision = Math.Pow(2, -DoubleWidth);

        public static readonly Double PositiveDoublePrecision = 2 * DoublePrecision;

        /// <summary>
        /// 2^-24 is about 5.96e-8, the matching value for a 24-bit float significand.
        /// </summary>
        public static readonly Double SinglePrecision = Math.Pow(2, -SingleWidth);

        public static readonly Double PositiveSinglePrecision = 2 * SinglePrecision;

        public static readonly Double MinusOne = -1;

        /// <summary>
        /// This is Euclid's algorithm with the floating-point remainder. GCD(12, 18) recurses to
        /// GCD(18, 12), then GCD(12, 6), then GCD(6, 0), which gives 6. A negative input can give a
        /// negative result, because % keeps the sign of the dividend.
        /// </summary>
        public static Double GCD(Double a, Double b)
        {
            if (b != 0)
                return GCD(b, a % b);
            return a;
        }

        /// <summary>
        /// The array is changed in place, element by element. The ref on the array itself is not
        /// needed for that.
        /// </summary>
        public static void RoundToDoublePrecision(ref Double[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                RoundToDoublePrecision(ref values[i]);
            }
        }

        /// <summary>
        /// Rounds to DoubleDecimalPlaces − 2 = 13 decimals. Math.Round uses its default midpoint
        /// rule, which rounds a tie to the even digit.
        /// </summary>
        public static void RoundToDoublePrecision(ref Double value)
        {
            int decpl = DoubleDecimalPlaces - 2;
            double round = Math.Round(value, decpl);
            value = round;
        }
    }
}
