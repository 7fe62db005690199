/*
 * Builds a coarser copy of a distribution by keeping a subset of its azimuth and polar angles and
 * the intensities at those grid points, with no averaging or interpolation. One overload keeps
 * every n-th index; the other generates angles at a fixed angular step and looks each one up in
 * the source. Both create a new system object of the source system's runtime type through
 * Activator.CreateInstance, which needs a public parameterless constructor. Both build the result
 * without lamp flux or light output ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Photometry.Distribution.Systems;

namespace Photometry.Distribution.Operators
{
    public class ResolutionOperators
    {
        public static IntensityDistribution ReduceResolution(IntensityDistribution source, int azimuthsteps, int polarsteps, bool correctflux = false)
        {
            // A step of zero throws DivideByZeroException here, before any angle is taken.
            var tempremainder = source.AzimuthAngles.Count % azimuthsteps;
            List<double> newazimuthangles = new List<double>();
            // Azimuth angles come from the full list by index. With 24 full angles 15 degrees
            // apart and azimuthsteps 2, indices 0, 2, ..., 22 give 0, 30, ..., 330.
            for (int i = 0; i < source.AzimuthAngles.FullCount; i += azimuthsteps)
                newazimuthangles.Add(source.AzimuthAngles.FullAngles[i]);
            CircularAngleList newazimuthanglelist = new CircularAngleList(newazimuthangles.ToArray(), true);
            List<double> newpolarangles = new List<double>();
            // Polar angles are taken the same way, so the last one is kept only when the step
            // divides Count - 1. With 19 angles from 0 to 180, polarsteps 2 keeps 180, but
            // polarsteps 4 stops at 160.
            for (int i = 0; i < source.PolarAngles.Count; i += polarsteps)
                newpolarangles.Add(source.PolarAngles[i]);
            AngleList newpolaranglelist = new AngleList(newpolarangles.ToArray());
            double[,] newintensity = new double[newazimuthanglelist.Count, newpolaranglelist.Count];
            for (int j = 0; j < newazimuthanglelist.Count; j++)
            {
                var newazimuthindex = j * azimuthsteps;
                // The modulo wraps the index when the stored array has fewer planes than the full
                // list; with 13 stored rows, index 14 reads row 1.
                newazimuthindex = newazimuthindex % source.DIntensities.GetLength(0);
                for (int k = 0; k < newpolaranglelist.Count; k++)
                {
                    var newpolarindex = k * polarsteps;
                    newpolarindex = newpolarindex % source.DIntensities.GetLength(1);
                    newintensity[j, k] = source.DIntensities[newazimuthindex, newpolarindex];
                }
            }
            Systems.ISystemOfPlanes selectedsystem = (Systems.ISystemOfPlanes)Activator.CreateInstance(source.System.GetType());
            IntensityDistribution result = new IntensityDistribution(selectedsystem, newazimuthanglelist, newpolaranglelist, newintensity);

            return result;
        }

        /// <summary>
        /// Generates angles from Min upward in the given resolution, rounding to 2 decimals so that
        /// repeated addition does not drift. The azimuth range stops before the system maximum and
        /// the polar range stops at the polar maximum. Each new angle must exist in the source,
        /// because GetIndex is used with no interpolation.
        /// </summary>
        public static IntensityDistribution ReduceResolution(IntensityDistribution source, double azimuthresolution, double polarresolution, bool correctflux = false)
        {
            // This new system supplies the maximum angles used as cut-offs below.
            Systems.ISystemOfPlanes selectedsystem = (Systems.ISystemOfPlanes)Activator.CreateInstance(source.System.GetType());
            List<double> newazimuthangles = new List<double>();
            // Each step is rounded to 2 decimals, so 0.1 + 0.2, which gives 0.30000000000000004,
            // is stored as 0.3. The resolution must be positive, because a step of zero leaves i
            // unchanged and the loop does not end.
            for (double i = source.AzimuthAngles.Min; i <= source.AzimuthAngles.Max; i = Math.Round(i + azimuthresolution, 2))
            {
                // Example: azimuth 0 to 345 at 15 degrees with a maximum of 360 keeps 0, 15, ...,
                // 345. An angle equal to the maximum is excluded.
                if (i >= selectedsystem.AzimuthAngleMaximum)
                    break;
                newazimuthangles.Add(i);
            }
            List<double> newpolarangles = new List<double>();
            for (double i = source.PolarAngles.Min; i <= source.PolarAngles.Max; i = Math.Round(i + polarresolution, 2))
            {
                // The polar test is strictly greater, so an angle equal to the maximum, such as
                // 180, is kept.
                if (i > selectedsystem.PolarAngleMaximum)
                    break;
                newpolarangles.Add(i);
            }
            CircularAngleList newazimuthanglelist = new CircularAngleList(newazimuthangles.ToArray(), true);
            AngleList newpolaranglelist = new AngleList(newpolarangles.ToArray());
            double[,] newintensity = new double[newazimuthangles.Count, newpolarangles.Count];
            for (int j = 0; j < newazimuthangles.Count; j++)
            {
                var temp2 = source.AzimuthAngles.GetIndex(newazimuthangles[j]);
                for (int k = 0; k < newpolaranglelist.Count; k++)
                {
                    var temp3 = source.PolarAngles.GetIndex(newpolarangles[k]);
                    // temp2 and temp3 index DIntensities directly, so each value is the source
                    // sample at that exact angle pair.
                    newintensity[j, k] = source.DIntensities[temp2, temp3];
                }
            }
            IntensityDistribution result = new IntensityDistribution(selectedsystem, newazimuthanglelist, newpolaranglelist, newintensity);

            return result;
        }        
    }
}
