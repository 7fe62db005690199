// Generated stand-in, not CIE tabulated data: the reference luminaire is built with the
// project's own CosineGenerator because no CIE 117 reference data is in the project.
using Photometry.Distribution.Generators;
using Photometry.Distribution.Systems;
using System;

namespace Photometry.Distribution
{
    /// <summary>
    /// Reference intensity distributions for glare computations (generated stand-ins).
    /// </summary>
    public static class ReferenceDistributions
    {
        private static IntensityDistribution _cie117_parabolic;
        /// <summary>
        /// Rotationally symmetric narrow downlight of a parabolic reflector: cos¹⁰ γ below the
        /// horizontal, 0 above, 1000 lm lamp flux, C 0–345° by 15°, γ 0–180° by 5°.
        /// </summary>
        public static IntensityDistribution CIE117_parabolic
        {
            get
            {
                if (_cie117_parabolic == null)
                {
                    double power = 10;
                    CircularAngleList azimuthangles = new CircularAngleList(0, 345, 15);
                    AngleList polarangles = new AngleList(0, 180, 5);
                    double[,] intensities = CosineGenerator.GenerateIntensities(azimuthangles, polarangles, 1000 * (power + 1) / (2 * Math.PI), power);
                    for (int a = 0; a < azimuthangles.Count; a++)
                        for (int p = 0; p < polarangles.Count; p++)
                            intensities[a, p] = polarangles[p] < 90 ? intensities[a, p] : 0;
                    _cie117_parabolic = new IntensityDistribution(new CGammaSystem(), azimuthangles, polarangles, intensities);
                    _cie117_parabolic.LampFlux = 1000;
                }
                return _cie117_parabolic;
            }
        }
    }
}
