/*
 * Provides small helpers over rectangular arrays: scaling, extrema, gathering cells by index
 * pairs, and reading the elements that share one second index. Each helper returns a new array or
 * value and leaves its input unchanged.
 */
using System;
using System.Linq;
namespace Photometry.Utilities
{
    public static class ArrayExtensions
    {
        public static double[,] ScaleArray(this double[,] source, double factor)
        {
            var FUNCRESULT = new double[source.GetLength(0), source.GetLength(1)];
            for (int z = 0; z < source.GetLength(0); z++)
            {
                for (int i = 0; i < source.GetLength(1); i++)
                {
                    FUNCRESULT[z, i] = source[z, i] * factor;
                }
            }
            return FUNCRESULT;
        }
        /// <summary>
        /// Flattens every element into one sequence. An empty array makes LINQ's Max throw
        /// InvalidOperationException.
        /// </summary>
        public static double Max2D(this double[,] array)
        {
            return array.Cast<double>().Max();
        }
        public static double Min2D(this double[,] array)
        {
            return array.Cast<double>().Min();
        }
        /// <summary>
        /// Each cell of indizes holds a pair {first, second} into source, and a pair with a
        /// negative component yields default(T). An index past the bounds of source ends the loop
        /// in the outer catch, so the partly filled result is returned with the remaining cells
        /// left at default.
        /// </summary>
        public static T[,] GetSubArray<T>(this T[,] source, int[,][] indizes)
        {
            var result = new T[indizes.GetLength(0), indizes.GetLength(1)];
            try
            {
                for (int row = 0; row < indizes.GetLength(0); row++)
                {
                    for (int col = 0; col < indizes.GetLength(1); col++)
                    {
                        try
                        {
                            if (indizes[row, col][0] < 0 || indizes[row, col][1] < 0)
                            {
                                result[row, col] = default(T);
                            }
                            else
                                result[row, col] = source[indizes[row, col][0], indizes[row, col][1]];
                        }
                        catch (Exception ex)
                        {
                            string message = ex.Message;
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        /// <summary>
        /// Collects values[i, rowindex] for every first index i. The result therefore has length
        /// GetLength(0), and rowindex selects along the second dimension.
        /// </summary>
        public static T[] GetRow<T>(T[,] values, int rowindex)
        {
            T[] FUNCRESULT = new T[values.GetLength(0)];
            for (int i = 0; i < values.GetLength(0); i++)
            {
                FUNCRESULT[i] = values[i, rowindex];
            }
            return FUNCRESULT;
        }
    }
}
