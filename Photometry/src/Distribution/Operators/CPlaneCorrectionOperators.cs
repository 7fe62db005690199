/*
 * Checks whether the intensities at the two pole angles of a distribution agree with their mean,
 * and scales or overwrites planes when they do not. The public overloads look up the indices of
 * the system's minimum and maximum polar angle and skip any negative index. They combine the
 * per-pole results: the checks with AND, the corrections with OR. A pole check fails only when its
 * largest relative deviation from the mean lies strictly inside the band set by the two static
 * tolerances, so larger spreads pass. The double correction scales planes only after that check
 * fails, while the quaternion correction replaces real parts whenever any differs from the mean.
 */
using System;
using System.Linq;
using Photometry.Distribution.Systems;
using Photometry.Raytracing;
using Photometry.Utilities;

namespace Photometry.Distribution.Operators
{
    public class CPlaneCorrectionOperators
    {
        /// <summary>
        /// These two fields are the bounds of the deviation band shared by both check overloads. A
        /// pole fails only when its largest |mean / value - 1| is below 0.05 and above 0.001.
        /// </summary>
        private static double uppertolerance = 0.05;
        private static double lowertolerance = 0.001;

        /// <summary>
        /// Returns a copy marked as having no symmetry, with lamp flux and light output ratio
        /// carried over, whose pole rows the constructor corrected when the mean check fails;
        /// null when any exception occurs.
        /// </summary>
        public static IntensityDistribution CorrectCPlanes(IntensityDistribution distribution, CPlaneCorrection correctionmethod = CPlaneCorrection.Mean)
        {                            
            // Stays null when reading the source or building the copy throws, since the catch
            // below keeps only the message.
            IntensityDistribution result = null;
            try
            {
                double[,] newintensities = distribution.DIntensities;
                // NoSymmetry is passed whatever the source's symmetry was, while both angle lists
                // are passed on unchanged.
                result = new IntensityDistribution(distribution.System, distribution.AzimuthAngles, distribution.PolarAngles, newintensities, distribution.LampFlux, distribution.LightOutputRatio, Symmetries.NoSymmetry);                
            }
            catch (Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }        

        public static bool CheckMeanValue(double[,] intensities, CircularAngleList azimuthangles, AngleList polarangles, ISystemOfPlanes system)
        {
            // Starts true, so a pole angle not found in the list (negative index) counts as
            // passing. An exception caught below returns the value accumulated before it.
            bool result = true;
            try
            {
                int minpolarindex = polarangles.GetIndex(system.PolarAngleMinimum);
                int maxpolarindex = polarangles.GetIndex(system.PolarAngleMaximum);
                // Both poles use the same rule, and with &= the result is true only if every pole
                // that was found passes.
                if (minpolarindex >= 0)
                    result &= CheckMeanValue(intensities, minpolarindex, system);
                
                if (maxpolarindex >= 0)
                    result &= CheckMeanValue(intensities, maxpolarindex, system);
            }
            catch (Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Returns true only if a called correction reports a change.
        /// </summary>
        public static bool CheckMeanValueCorrect(ref double[,] intensities, CircularAngleList azimuthangles, AngleList polarangles, ISystemOfPlanes system)
        {
            // Starts false, and a pole angle not found leaves it unchanged. An exception caught
            // below returns what was set before it, and any scaling the first pole already did
            // stays in the array.
            bool result = false;
            try
            {
                int minpolarindex = polarangles.GetIndex(system.PolarAngleMinimum);
                int maxpolarindex = polarangles.GetIndex(system.PolarAngleMaximum);
                // |= keeps true once any pole was corrected. Both poles are still processed,
                // because the right operand of a compound |= is always evaluated.
                if (minpolarindex >= 0)
                    result |= CheckMeanValueCorrect(ref intensities, minpolarindex, system);

                if (maxpolarindex >= 0)
                    result |= CheckMeanValueCorrect(ref intensities, maxpolarindex, system);
            }
            catch (Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }

        private static bool CheckMeanValue(double[,] intensities, int index, ISystemOfPlanes system)
        {
            // true means the row needs no correction.
            bool result = true;
            try
            {
                double[] row = intensities.GetRow(index);
                double[] factors = new double[row.Length];
                double[] deltas = new double[row.Length];
                // An empty row gives 0/0 = NaN here. deltas.Max() on the empty array then throws
                // InvalidOperationException, which is wrapped below.
                double mean = row.Sum() / row.Length;
                for (int j = 0; j < row.Length; j++)
                {
                    // A zero mean or a zero entry gets factor 1 and delta 0, so it cannot push the
                    // row into the band.
                    if (mean == 0)
                    {
                        factors[j] = 1.0;
                        deltas[j] = 0.0;
                    }
                    else if (row[j] == 0)
                    {
                        factors[j] = 1.0;
                        deltas[j] = 0.0;
                    }
                    else
                    {
                        // Rounded to 13 decimals. Example: the row 100, 102, 98, 100 has mean 100
                        // and factors 1, 0.9803921568627, 1.0204081632653 and 1.
                        factors[j] = Math.Round(mean / row[j], 13);
                        deltas[j] = Math.Abs(factors[j] - 1.0);
                    }
                }
                var max = deltas.Max();
                // In that example the largest delta is about 0.0204, inside (0.001, 0.05), so the
                // row fails. The row 100, 200 has mean 150 and deltas 0.5 and 0.25; it passes
                // because 0.5 is not below 0.05. A delta exactly at either bound also passes.
                if (max < uppertolerance && max > lowertolerance)
                    result = false;
            }
            catch (Exception e)
            {
                // Every overload wraps with this same message, and the public pole overloads catch
                // it and keep their running result.
                throw new Exception("Exception in CheckMeanValue", e);
            }                
            return result;
        }

        /// <summary>
        /// As in the check, a zero intensity gives factor 1. factors[f] is indexed by the first
        /// dimension, so the row length must be at least that count.
        /// </summary>
        public static bool CheckMeanValueCorrect(ref double[,] intensities, int index, ISystemOfPlanes system)
        {
            bool result = false;
            try
            {
                // Scaling happens only when the band check fails. A zero mean never gets here,
                // because the check then sees every factor as 1 and passes.
                if (!CheckMeanValue(intensities, index, system))
                {                    
                    result = true;
                    double[] row = intensities.GetRow(index);
                    double[] factors = new double[row.Length];
                    double[] deltas = new double[row.Length];
                    double mean = row.Sum() / row.Length;
                    for (int j = 0; j < row.Length; j++)
                    {
                        // Same factor rule as the check, except that a zero mean is not
                        // special-cased; that case is ruled out above.
                        factors[j] = row[j] == 0 ? 1.0 : Math.Round(mean / row[j], 13);
                        deltas[j] = Math.Abs(factors[j] - 1.0);
                    }
                    // Each plane f along the first dimension is multiplied across its whole length
                    // by factors[f]. With the example row 100, 102, 98, 100, plane 1 is scaled by
                    // 0.9803921568627 and plane 2 by 1.0204081632653. The array is changed in
                    // place, so the caller's array sees the scaling.
                    for (int f = 0; f < intensities.GetLength(0); f++)
                    {
                        double factor = factors[f];
                        for (int i = 0; i < intensities.GetLength(1); i++)
                        {
                            double newintensity = intensities[f, i] * factor;
                            intensities[f, i] = newintensity;
                        }
                    }
                }           
            }
            catch (Exception e)
            {
                throw new Exception("Exception in CheckMeanValue", e);
            }            
            return result;
        }

        public static bool CheckMeanValue(Quaternion[,] intensities, CircularAngleList azimuthangles, AngleList polarangles, ISystemOfPlanes system)
        {
            // Same AND combination as the double overload, and system is used here only for the
            // two pole angles.
            bool result = true;
            try
            {
                int minpolarindex = polarangles.GetIndex(system.PolarAngleMinimum);
                int maxpolarindex = polarangles.GetIndex(system.PolarAngleMaximum);
                if (minpolarindex >= 0)
                    result &= CheckMeanValue(intensities, minpolarindex);

                if (maxpolarindex >= 0)
                    result &= CheckMeanValue(intensities, maxpolarindex);
            }
            catch (Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }

        public static bool CheckMeanValueCorrect(ref Quaternion[,] intensities, CircularAngleList azimuthangles, AngleList polarangles, ISystemOfPlanes system)
        {
            // Same OR combination and exception handling as the double overload.
            bool result = false;
            try
            {
                int minpolarindex = polarangles.GetIndex(system.PolarAngleMinimum);
                int maxpolarindex = polarangles.GetIndex(system.PolarAngleMaximum);
                if (minpolarindex >= 0)
                    result |= CheckMeanValueCorrect(ref intensities, minpolarindex, system);

                if (maxpolarindex >= 0)
                    result |= CheckMeanValueCorrect(ref intensities, maxpolarindex, system);
            }
            catch (Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }      

        /// <summary>
        /// As the double overload, this returns false when the spread lies inside the tolerance
        /// band; it only checks and leaves the array as it is.
        /// </summary>
        public static bool CheckMeanValue(Quaternion[,] intensities, int index)
        {
            bool result = true;
            try
            {
                Quaternion[] row = intensities.GetRow(index);
                double[] factors = new double[row.Length];
                double[] deltas = new double[row.Length];
                // Only Real parts enter the mean and the factors; the imaginary parts are not
                // read.
                double mean = row.Sum(q => q.Real) / row.Length;
                bool unequal = false;
                for (int j = 0; j < row.Length; j++)
                {
                    // There is no zero guard here. A zero Real with a nonzero mean gives an
                    // infinite factor, so max is not below 0.05 and the row passes.
                    factors[j] = Math.Round(mean / row[j].Real, 13);
                    deltas[j] = Math.Abs(factors[j] - 1.0);
                }
                var max = deltas.Max();
                // Same open band (0.001, 0.05) as the double check.
                if (max < uppertolerance && max > lowertolerance)
                    unequal = true;

                if (unequal)
                {
                    result = false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in CheckMeanValue", e);
            }                
            return result;
        }

        public static bool CheckMeanValueCorrect(ref Quaternion[,] intensities, int index, ISystemOfPlanes system)
        {
            bool result = false;
            try
            {
                Quaternion[] row = Arrays.GetRow(intensities, index);
                double mean = row.Sum(q => q.Real) / row.Length;
                bool unequal = false;
                for (int j = 0; j < row.Length; j++)
                {
                    // Exact comparison with no tolerance band, so reals 2 and 4 give mean 3 and
                    // count as unequal.
                    if (row[j].Real != mean)
                    {
                        unequal = true;
                        break;
                    }
                }
                if (unequal)
                {
                    result = true;
                    // Writes the mean into the Real part and keeps ImagX, ImagY and ImagZ, so
                    // reals 2 and 4 both become 3. The double version scales by a factor instead.
                    for (int f = 0; f < row.Length; f++)
                    {
                        Quaternion q = intensities[f, index];
                        intensities[f, index] = new Quaternion(mean, q.ImagX, q.ImagY, q.ImagZ);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in CheckMeanValue", e);
            }            
            return result;
        }
    }
}
