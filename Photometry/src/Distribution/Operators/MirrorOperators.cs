/*
 * Mirror returns null for every distribution and axis, so callers must handle a null result.
 */
using Photometry.Raytracing;
using Photometry.Utilities;

namespace Photometry.Distribution.Operators
{
    public class MirrorOperators
    {
        public static IntensityDistribution Mirror(IntensityDistribution unsymmetricdistribution, Symmetries mirroraxis)
        {
            return null;
        }
    }
}
