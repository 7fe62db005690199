/*
 * Wraps raw intensity and angle arrays into an IntensityDistribution and converts it to another
 * system of planes. Convert resamples to the target system at the given azimuth and polar steps,
 * with optional luminous flux correction, and returns only the intensity array. RawConvert and
 * RawConvertIntensityDistribution call RawConvertTo instead, only when the source system reports
 * CanDoRawConvert for the target, and otherwise return null.
 */
using Photometry.Distribution.Systems;
using System;

namespace Photometry.Distribution.Operators
{
    public class ConversionOperators
    {        
        public static double[,] Convert(double[,] intensities,            // Source intensity
                                                                            // Source system
            ISystemOfPlanes sourcesystem,
            double[] sourcepolarangles,
            double[] sourceazimuthangles,
            ISystemOfPlanes targetsystem,                       // Destination system
            double targetpolarangle_delta,
            double targetazimuthangle_delta, 
            bool luminousfluxcorrection = true)
        {            
            // The source azimuth angles go into the circular list and the polar angles into the
            // plain list before both reach the distribution constructor.
            CircularAngleList sourceazimuthlist = new CircularAngleList(sourceazimuthangles, true);
            AngleList sourcepolarlist = new AngleList(sourcepolarangles);
            IntensityDistribution sourcedistribution = new IntensityDistribution(sourcesystem, sourceazimuthlist, sourcepolarlist, intensities);
            // ConvertTo takes the azimuth step before the polar step, the reverse of this method's
            // parameter order.
            IntensityDistribution result = sourcedistribution.ConvertTo(targetsystem, targetazimuthangle_delta, targetpolarangle_delta, luminousfluxcorrection);            
            // The converted angle lists are not returned, so the caller learns the target grid
            // only from the steps it passed.
            return result.DIntensities;
        }       

        /// <summary>
        /// Returns null when the two systems have no raw conversion or when the conversion yields
        /// no distribution.
        /// </summary>
        public static double[,] RawConvert(double[,] intensities,            // Source intensity
                                             ISystemOfPlanes sourcesystem,                        // Source system
                                             double[] sourcepolarangles,
                                             double[] sourceazimuthangles,
                                             ISystemOfPlanes targetsystem)                       // Destination system
        {
            double[,] convertedIntensities = null;
            if (sourcesystem.CanDoRawConvert(targetsystem))
            {
                // The called method checks CanDoRawConvert again, so it can also be used on its
                // own.
                IntensityDistribution id = RawConvertIntensityDistribution(intensities, sourcesystem, sourcepolarangles, sourceazimuthangles, targetsystem);
                if (id != null)
                    convertedIntensities = id.DIntensities;
            }
            return convertedIntensities;
        }

        /// <summary>
        /// Like RawConvert, but returns the whole converted distribution, including its angle
        /// lists, and null when CanDoRawConvert is false.
        /// </summary>
        public static IntensityDistribution RawConvertIntensityDistribution(double[,] intensities,            // Source intensity
                                     ISystemOfPlanes sourcesystem,                        // Source system
                                     double[] sourcepolarangles,
                                     double[] sourceazimuthangles,
                                     ISystemOfPlanes targetsystem)
        {            
            IntensityDistribution id = null; 
            if (sourcesystem.CanDoRawConvert(targetsystem))
            {
                CircularAngleList sourceazimuthlist = new CircularAngleList(sourceazimuthangles, true);
                AngleList sourcepolarlist = new AngleList(sourcepolarangles);
                IntensityDistribution sourcedistribution = new IntensityDistribution(sourcesystem, sourceazimuthlist, sourcepolarlist, intensities);
                id = sourcedistribution.RawConvertTo(targetsystem);                
            }
            return id;
        }
    }
}
