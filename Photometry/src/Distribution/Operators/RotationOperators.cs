/*
 * Rotates a distribution by resampling it on its own angle grid. Each output sample at azimuth C
 * and polar angle gamma is the source interpolated at C minus the azimuth correction and gamma
 * minus the polar correction. The fixed rotation types shift azimuth only, while the custom type
 * takes both manual deltas. The shifted pair goes through the system's EnsureRange, which may
 * rewrite both angles, before Interpolate reads the source. The result keeps the system, the full
 * azimuth angles and the polar angles, and any exception gives null.
 */
using System;
using System.Linq;
using Photometry.Raytracing;
using Photometry.Utilities;

namespace Photometry.Distribution.Operators
{
    public class RotationOperators
    {
        public static IntensityDistribution Rotate(IntensityDistribution unsymmetricdistribution, Rotations rotationtype, double manualazimuthdelta = 0, double manualpolardelta = 0)
        {
            IntensityDistribution result = null;
            try
            {
                double azimuthcorrection = 0, polarcorrection = 0;
                // A rotation type not listed here leaves both corrections at 0.
                switch (rotationtype)
                {
                    case Rotations.Rotate180:
                        azimuthcorrection = 180;
                        break;
                    case Rotations.Rotate90:
                        azimuthcorrection = 90;
                        break;
                    case Rotations.RotateMinus90:
                        azimuthcorrection = -90.0;
                        break;
                    case Rotations.RotateCustom:
                        azimuthcorrection = manualazimuthdelta;
                        polarcorrection = manualpolardelta;
                        break;
                }

                Quaternion o = Quaternion.LookRotation(new Vector(0, 0, 1), new Vector(0, 1, 0));
                Quaternion d = Quaternion.LookRotation(new Vector(1, 0, 0), new Vector(0, 1, 0));
                d = Quaternion.LookRotation(new Vector(-0.5, 0.0, 0.5).Normalized, new Vector(0, 1, 0));

                Quaternion qFrom = Quaternion.RotateTowards(o, d, double.MaxValue);

                qFrom = Quaternion.FromVectors(new Vector(1.0, 0.0, 0.0), new Vector(0, 1, 0));

                Quaternion[,] intensities = unsymmetricdistribution.QIntensities;
                
                double[,][] anglesnewIntensities = new double[intensities.GetLength(0), intensities.GetLength(1)][];
                double[,] newIntensities = new double[intensities.GetLength(0), intensities.GetLength(1)];                
                // i runs over the first dimension of QIntensities and also indexes FullAngles, so
                // that dimension must not exceed the full azimuth count.
                for (int i = 0; i < intensities.GetLength(0); i++)
                {
                    for (int j = 0; j < intensities.GetLength(1); j++)
                    {
                        double az = unsymmetricdistribution.AzimuthAngles.FullAngles[i];
                        double pol = unsymmetricdistribution.PolarAngles[j];
                        var q = unsymmetricdistribution.System.GetQuaternion(az, pol, 0);

                        // Example: with Rotate90 the output at C = 30 reads the source at 30 - 90
                        // = -60, and with RotateMinus90 at 120, before EnsureRange adjusts them.
                        var newaz = az - azimuthcorrection;
                        var newpol = pol - polarcorrection;
                        unsymmetricdistribution.System.EnsureRange(ref newaz, ref newpol);
                        anglesnewIntensities[i, j] = new double[] { newaz, newpol };

                        Quaternion newquat = q.RotateQuaternion(qFrom);
                        unsymmetricdistribution.InterpolateQuaternion(newquat, az, pol);                        
                        newIntensities[i, j] = unsymmetricdistribution.Interpolate(newaz, newpol);
                    }
                }
                // A new circular list is built from FullAngles, so the result carries every full
                // plane angle.
                result = new IntensityDistribution(unsymmetricdistribution.System, new CircularAngleList(unsymmetricdistribution.AzimuthAngles.FullAngles.ToArray(), true), unsymmetricdistribution.PolarAngles, newIntensities);
            }
            catch (Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }
    }
}
