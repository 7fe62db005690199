/*
 * Holds pairs of spherical angle positions, a source angle and the target angle it maps to, with
 * readable text forms for inspection.
 */
using Photometry.Spatial;
using System.Runtime.CompilerServices;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Pairs one source direction with its matching target direction; its text form wraps each
    /// side's own ToString.
    /// </summary>
    public struct AngleCorrespondence
    {
        public AnglePosition SourceAngle;
        public AnglePosition TargetAngle;
        public override string ToString()
        {
            return "source(" + SourceAngle.ToString() + ") | target(" + TargetAngle.ToString() + ")";
        }
    }
    public struct AnglePosition
    {
        public double AzimuthAngle;
        public double PolarAngle;
        public override string ToString()
        {
            // Polar comes first and both use two decimals, so polar 1.5708 and azimuth 0 print as
            // "p=1.57|a=0.00".
            return "p=" + PolarAngle.ToString("f2") + "|a=" + AzimuthAngle.ToString("f2");
        }
        /// <summary>
        /// Reads index 0 as azimuth and index 1 as polar; extra elements are ignored and a shorter
        /// array throws IndexOutOfRangeException.
        /// </summary>
        public static AnglePosition FromAngles(double[] angles)
        {
            return new AnglePosition() { AzimuthAngle = angles[0], PolarAngle = angles[1] };


        }
        public static AnglePosition FromAngles(double azimuthangle, double polarangle)
        {
            return new AnglePosition() { AzimuthAngle = azimuthangle, PolarAngle = polarangle };
        }
    }
}
