/*
 * Smooth returns null for any distribution and kernel width, so callers must expect null.
 */
namespace Photometry.Distribution.Operators
{
    public class SmoothOperators
    {
        public static IntensityDistribution Smooth(IntensityDistribution unsymmetricdistribution, int kernelwidth = 3)
        {            
            return null;
        }
    }
}
