/*
 * Flips a distribution across an axis by moving each plane or polar row to the index of its
 * mirrored angle. LeftRight maps an azimuth C to 360 - C and C90_C270 maps it to 180 - C, both
 * wrapped into [0, 360); UpDown maps a polar angle gamma to 180 - gamma. The angle lists are
 * flipped first by their own Flip method, and each mirrored value is looked up in that new list to
 * find where the source slice goes. Any other flip type returns null. The result is built with the
 * source system but without passing lamp flux or light output ratio.
 */
using System;
using System.Linq;
using Photometry.Utilities;

namespace Photometry.Distribution.Operators
{
    public class FlipOperators
    {        
        public static IntensityDistribution Flip(IntensityDistribution unsymmetricdistribution, FlipTypes flipaxis)
        {
            IntensityDistribution result = null;
            // Both azimuth flips share this branch; only the formula for the mirrored angle
            // differs.
            if (flipaxis == FlipTypes.LeftRight || flipaxis == FlipTypes.C90_C270)
            {
                int[] mapping = new int[unsymmetricdistribution.AzimuthAngles.Count];
                CircularAngleList azimuthangles = unsymmetricdistribution.AzimuthAngles.Flip(flipaxis, true);
                double[,] newDIntensities = new double[unsymmetricdistribution.AzimuthAngles.Count, unsymmetricdistribution.PolarAngles.Count];
                for (int i = 0; i < unsymmetricdistribution.AzimuthAngles.Count; i++)
                {
                    double unsymmetriazimuthangle = unsymmetricdistribution.AzimuthAngles.Angles[i];
                    if (flipaxis == FlipTypes.LeftRight)
                        unsymmetriazimuthangle = 360 - unsymmetricdistribution.AzimuthAngles.Angles[i];
                    if (flipaxis == FlipTypes.C90_C270)
                        unsymmetriazimuthangle = 180 - unsymmetricdistribution.AzimuthAngles.Angles[i];
                    while (unsymmetriazimuthangle >= 360)
                        unsymmetriazimuthangle -= 360;
                    while (unsymmetriazimuthangle < 0)
                        unsymmetriazimuthangle += 360;                  
                    int unsymmetricindex = i;
                    // The mirrored angle is matched by value in the flipped list, so it must
                    // appear there exactly, with no rounding step.
                    int symmetricindex = azimuthangles.Angles.IndexOf(unsymmetriazimuthangle);
                    mapping[i] = symmetricindex;
                    // The source slice at index i is copied whole into the new array at the
                    // mirrored index. Slots that no source index maps to stay 0.
                    double[] intensitiesI = Arrays.GetColumn(unsymmetricdistribution.DIntensities, unsymmetricindex);
                    Arrays.SetColumn(ref newDIntensities, intensitiesI, symmetricindex);
                }
                result = new IntensityDistribution(unsymmetricdistribution.System, azimuthangles, unsymmetricdistribution.PolarAngles, newDIntensities);
            }
            else if (flipaxis == FlipTypes.UpDown)
            {
                int[] mapping = new int[unsymmetricdistribution.PolarAngles.Count];
                AngleList polarangles = unsymmetricdistribution.PolarAngles.Flip(flipaxis, true);
                double[,] newDIntensities = new double[unsymmetricdistribution.AzimuthAngles.Count, unsymmetricdistribution.PolarAngles.Count];
                for (int i = 0; i < unsymmetricdistribution.PolarAngles.Count; i++)
                {
                    double unsymmetripolarangle = unsymmetricdistribution.PolarAngles.Angles[i];
                    // The polar flip is gamma to 180-gamma, wrapped into [0,180], so the two
                    // poles swap.
                    if (flipaxis == FlipTypes.UpDown)
                        unsymmetripolarangle = 180 - unsymmetricdistribution.PolarAngles.Angles[i];
                    // 180 - gamma of a gamma in [0, 180] already lies in range, so these loops act
                    // only on angles outside it. 180 itself is kept because the test is strictly
                    // greater; for example, gamma 0 becomes 180 and 30 becomes 150.
                    while (unsymmetripolarangle > 180)
                        unsymmetripolarangle -= 180;
                    while (unsymmetripolarangle < 0)
                        unsymmetripolarangle += 180;                    
                    int unsymmetricindex = i;
                    int symmetricindex = polarangles.Angles.IndexOf(unsymmetripolarangle);
                    mapping[i] = symmetricindex;
                    double[] intensitiesI = Arrays.GetRow(unsymmetricdistribution.DIntensities, unsymmetricindex);
                    Arrays.SetRow(ref newDIntensities, intensitiesI, symmetricindex);
                }
                // Only the polar list changes in this branch; the azimuth list is passed on as it
                // is.
                result = new IntensityDistribution(unsymmetricdistribution.System, unsymmetricdistribution.AzimuthAngles, polarangles, newDIntensities);
            }
            return result;
        }
    }       
}
