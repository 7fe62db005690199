/*
 * Tests intensity distributions built by Distributions.Make in each plane system. It covers total
 * and partial flux, symmetric and uneven plane lists, and Excel string round trips. It also covers
 * interpolation, conversion between systems, and the symmetry, flip, resolution and C-plane
 * correction operators. Most cases use a constant 100, so the expected flux is the isotropic
 * 4π·100 ≈ 1256.64; others use cosine shapes whose expected values follow in closed form. One
 * theory changes FluxComputation on the system instance it receives.
 */
using System;
using System.Linq;
using Photometry.Distribution;
using Photometry.Distribution.Operators;
using Photometry.Distribution.Systems;
using Photometry.Raytracing;
using Xunit;

namespace Photometry.Tests
{
    public class DistributionTests
    {
        /// <summary>
        /// Flux of a constant 100 over the whole sphere, 4π·100 ≈ 1256.64.
        /// </summary>
        private const double Isotropic = 4 * Math.PI * 100;

        public static TheoryData<ISystemOfPlanes> Systems()
        {
            return new TheoryData<ISystemOfPlanes> { new CGammaSystem(), new AAlphaSystem(), new BBetaSystem(), new LVSystem() };
        }

        #region Flux

        [Theory]
        [MemberData(nameof(Systems))]
        public void IsotropicFluxIsFourPiIntensity(ISystemOfPlanes system)
        {
            Assert.Equal(Isotropic, Distributions.Make(system, (a, p) => 100).TotalFlux, 6);
            // Under the DIN EN 13032 method the same constant distribution must also give 4π·100,
            // and the last entry of PartialFluxes must equal the total.
            system.FluxComputation = LuminousFluxComputations.DINEN13032;
            IntensityDistribution en = Distributions.Make(system, (a, p) => 100);
            Assert.Equal(Isotropic, en.TotalFlux, 6);
            Assert.Equal(Isotropic, en.PartialFluxes.Last(), 6);
        }

        [Fact]
        public void LastPlaneAtTheListEndStartsNoCell()
        {
            // L 15…345: the planes span 330°, and the last plane closes the list.
            CircularAngleList planes = new CircularAngleList(Enumerable.Range(0, 12).Select(i => 15.0 + 30 * i).ToArray(), true);
            // Only the 11 gaps between the 12 planes carry flux, so the expected value is 11/12 of
            // 4π·100 ≈ 1151.92.
            Assert.Equal(Isotropic * 11 / 12, Distributions.Make(new LVSystem(), planes, new AngleList(0, 180, 5), (a, p) => 100).TotalFlux, 6);
        }

        [Fact]
        public void EnsureRangeMirrorsAtThePole()
        {
            // In C-gamma and L-V a polar angle past a pole is mirrored and the plane is turned by
            // 180°: (30, −10) becomes (210, 10), and (300, 190) becomes (120, 170).
            foreach (double[] c in new[] { new double[] { 30, -10, 210, 10 }, new double[] { 300, 190, 120, 170 } })
            {
                foreach (ISystemOfPlanes system in new ISystemOfPlanes[] { new CGammaSystem(), new LVSystem() })
                {
                    double azimuth = c[0], polar = c[1];
                    system.EnsureRange(ref azimuth, ref polar);
                    Assert.Equal(new[] { c[2], c[3] }, new[] { azimuth, polar });
                }
            }
            // In A-alpha and B-beta the polar angle folds back at ±90 and the azimuth turns by
            // 180°: (30, 100) becomes (−150, 80), and (−90, −95) becomes (90, −85).
            foreach (double[] c in new[] { new double[] { 30, 100, -150, 80 }, new double[] { -90, -95, 90, -85 } })
            {
                foreach (ISystemOfPlanes system in new ISystemOfPlanes[] { new AAlphaSystem(), new BBetaSystem() })
                {
                    double azimuth = c[0], polar = c[1];
                    system.EnsureRange(ref azimuth, ref polar);
                    Assert.Equal(new[] { c[2], c[3] }, new[] { azimuth, polar });
                }
            }
        }

        [Fact]
        public void CosineGeneratorGivesNoLightAboveTheHorizontal()
        {
            // The expected 2, 1, 0, 0 match 2·cos γ at 0° and 60°, and zero from 90° on.
            Assert.Equal(new[] { 2.0, 1, 0, 0 }, new[] { 0.0, 60, 90, 120 }.Select(g => Math.Round(Photometry.Distribution.Generators.CosineGenerator.GenerateIntensity(g, 2, 1), 9)));
            // A polar angle above 90° must give exactly 0 with these arguments as well.
            Assert.Equal(0, Photometry.Distribution.Generators.CosineGenerator.GenerateIntensity(150, 1, 0.5));
        }

        [Fact]
        public void PartialFluxesReachUpToTheirAngle()
        {
            // A constant intensity sends half of its flux below the horizontal under both flux
            // methods.
            Assert.Equal(0.5, Distributions.Make(new CGammaSystem(), (a, p) => 100).DownwardFluxFraction, 9);
            Assert.Equal(0.5, Distributions.Make(new CGammaSystem { FluxComputation = LuminousFluxComputations.DINEN13032 }, (a, p) => 100).DownwardFluxFraction, 9);
            IntensityDistribution cosine = Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p, 100));
            Assert.Equal(0.0, cosine.PartialFluxes[0]);
            // For a cosine distribution with peak 100 the flux within γ is π·100·sin²γ. At 41.4°,
            // 60°, 75.5° and 90° this gives 137.5, 235.6, 294.4 and 314.2, the expected FCL1 to
            // FCL4.
            Assert.Equal(137.5, cosine.FCL1, 0.2);
            Assert.Equal(235.6, cosine.FCL2, 0.2);
            Assert.Equal(294.4, cosine.FCL3, 0.2);
            Assert.Equal(314.2, cosine.FCL4, 0.2);
        }

        [Fact]
        public void SymmetricDataUsesFullCircleAngles()
        {
            CGammaSystem system = new CGammaSystem { FluxComputation = LuminousFluxComputations.DINEN13032 };
            // Thirteen planes 90…270 by 15° store one half of a C90–C270 symmetric distribution;
            // the other half comes from mirroring.
            CircularAngleList half = new CircularAngleList(Enumerable.Range(0, 13).Select(i => 90.0 + 15 * i).ToArray(), Symmetries.C90_C270);
            IntensityDistribution d = Distributions.Make(system, half, new AngleList(0, 180, 5), (a, p) => 100);
            // The stored half alone must still yield the full-sphere flux, and so must the partial
            // azimuth fluxes summed over all planes.
            Assert.Equal(Isotropic, d.TotalFlux, 6);
            double[] azimuthfluxes = system.ComputePartialAzimuthFluxes(LuminousFluxComputations.DINEN13032, d.AzimuthAngles, d.PolarAngles, d.DIntensities);
            Assert.Equal(Isotropic, azimuthfluxes.Sum(), 6);
            // A round trip through the Excel angle string keeps the full plane count and the flux
            // to three decimals.
            IntensityDistribution back = IntensityDistribution.FromExcelAnglesString(d.GetExcelAnglesString());
            Assert.Equal(d.AzimuthAngles.FullCount, back.AzimuthAngles.FullCount);
            Assert.Equal(Isotropic, back.TotalFlux, 3);
            // An index from GetIndex is a full-circle index.
            Assert.Equal(90, half[half.GetIndex(90)]);
            // A full list that is not equidistant keeps its own angles.
            Assert.Equal(new double[] { 0, 10, 30, 60, 90, 180 }, CircularAngleList.FromFullAngleList(new double[] { 0, 10, 30, 60, 90, 180, 270, 300 }, Symmetries.C0_C180).Angles);
            // Its full circle mirrors the stored planes as the symmetry does.
            double[] uneven = { 0, 20, 45, 90, 135, 160, 180, 200, 225, 270, 315, 340 };
            // With C0–C180 symmetry only the planes 0, 20, 45, 90, 135, 160 and 180 are stored.
            IntensityDistribution c0c180 = Distributions.Make(new CGammaSystem(), CircularAngleList.FromFullAngleList(uneven, Symmetries.C0_C180), new AngleList(0, 180, 5), (a, p) => 100 + 50 * Math.Cos(a * Math.PI / 180));
            Assert.Equal(uneven, c0c180.AzimuthAngles.FullAngles);
            // Plane 200 mirrors onto stored plane 160, giving 100 + 50·cos 160° ≈ 53.02; plane 270
            // mirrors onto 90, giving 100.
            Assert.Equal(53.0, c0c180.Interpolate(200, 45), 1);
            Assert.Equal(100.0, c0c180.Interpolate(270, 45), 6);
            Assert.Equal(Isotropic, c0c180.TotalFlux, 1);
            Assert.Equal(uneven, CircularAngleList.FromFullAngleList(uneven, Symmetries.C90_C270).FullAngles);
            Assert.Equal(uneven, CircularAngleList.FromFullAngleList(uneven, Symmetries.C0_C180_AND_C90_C270).FullAngles);
            // On planes 0, 80, 90, 100, 180, 270 the stored C90 is not a quarter of the planes.
            IntensityDistribution c90c270 = Distributions.Make(new CGammaSystem(), new CircularAngleList(new double[] { 90, 100, 180, 270 }, Symmetries.C90_C270), new AngleList(0, 180, 5), (a, p) => 100 + a);
            // The mirror of plane c about the C90–C270 axis is 180 − c. So 0 reads plane 180
            // (280), 80 reads plane 100 (200), and 90 reads itself (190).
            Assert.Equal(new[] { 280.0, 200.0, 190.0 }, new[] { 0.0, 80.0, 90.0 }.Select(c => c90c270.Interpolate(c, 45)));
        }

        [Fact]
        public void ExcelImportKeepsThePlaneSystem()
        {
            // A C-gamma distribution converted to A-alpha on a 15° by 5° grid joins the
            // distributions made directly in the other systems.
            IntensityDistribution converted = Distributions.Make(new CGammaSystem(), (a, p) => 100).ConvertTo(new AAlphaSystem(), 15, 5);
            foreach (IntensityDistribution d in new[] { Distributions.Make(new LVSystem(), (a, p) => 100), Distributions.Make(new AAlphaSystem(), (a, p) => 100), Distributions.Make(new BBetaSystem(), (a, p) => 100), converted })
            {
                IntensityDistribution back = IntensityDistribution.FromExcelAnglesString(d.GetExcelAnglesString());
                // The plane system type and the full azimuth angles must survive the Excel string.
                Assert.IsType(d.System.GetType(), back.System);
                Assert.Equal(d.AzimuthAngles.FullAngles, back.AzimuthAngles.FullAngles);
                Assert.Equal(Isotropic, back.TotalFlux, 3);
            }
        }

        #endregion

        #region Interpolation

        [Fact]
        public void InterpolateHitsTheLastPolarAngle()
        {
            // At polar 180, the last grid angle, 100 + p must come back exactly as 280.
            Assert.Equal(280, Distributions.Make(new CGammaSystem(), (a, p) => 100 + p).Interpolate(30, 180));
        }

        [Theory]
        [InlineData(InterpolationTypes.Lagrange)]
        [InlineData(InterpolationTypes.CubicSpline)]
        public void HigherOrderInterpolationStaysOnTheGrid(InterpolationTypes type)
        {
            // The test function is linear in the polar angle and a cosine in the azimuth, so both
            // higher-order methods must reproduce it to one decimal.
            Func<double, double, double> f = (a, p) => 100 + 2 * p + 50 * Math.Cos(a * Math.PI / 180);
            IntensityDistribution d = Distributions.Make(new CGammaSystem(), f);
            d.Interpolation = type;
            // The points cover an off-grid cell, the wrap near 360°, and the cells next to both
            // poles.
            foreach (double[] ap in new[] { new[] { 37.5, 25.0 }, new[] { 359.0, 20.0 }, new[] { 20.0, 2.0 }, new[] { 20.0, 178.0 } })
            {
                Assert.Equal(f(ap[0], ap[1]), d.Interpolate(ap[0], ap[1]), 1);
            }
        }

        [Fact]
        public void SpatialInterpolationReadsTheGridAsAzimuthPolar()
        {
            double[] az3 = { 0, 15, 30 }, pol3 = { 0, 5, 10 }, az4 = { 0, 10, 20, 30 }, pol4 = { 0, 5, 10, 15 };
            // 100 + a − 2p at (10, 7) is 96; the grid is indexed [azimuth, polar] as Grid builds
            // it.
            Assert.Equal(96, SpatialInterpolation.BicubicLagrange(az3, pol3, Grid(az3, pol3, (a, p) => 100 + a - 2 * p), 10, 7), 9);
            // a²p + p³ at (14, 6) is 196·6 + 216 = 1392.
            Assert.Equal(1176 + 216, SpatialInterpolation.BicubicSpline(az4, pol4, Grid(az4, pol4, (a, p) => a * a * p + p * p * p), 14, 6), 9);
            // Between 100 at 0 and 200 at 10, position 2 gives 120.
            Assert.Equal(120, SpatialInterpolation.LinearInterpolation(new double[] { 0, 10 }, new double[] { 100, 200 }, 2), 9);
            // A single sample on one axis: that axis contributes nothing.
            double[] one = { 0 };
            // With one azimuth sample the result depends on the polar angle only: 110 − 2·7 = 96.
            Assert.Equal(96, SpatialInterpolation.BicubicLagrange(one, pol3, Grid(new double[] { 0, 0, 0 }, pol3, (a, p) => 110 - 2 * p), 10, 7), 9);
            // With one polar sample only the azimuth is interpolated: 100 + 5 = 105.
            Assert.Equal(105, SpatialInterpolation.Bilinear(new double[] { 0, 10 }, new double[] { 5 }, Grid(new double[] { 0, 10 }, new double[] { 5, 10 }, (a, p) => 100 + a), 5, 5), 9);
        }

        /// <summary>
        /// Fills grid[i, j] with f at azimuth az[i] and polar pol[j], the layout the interpolation
        /// methods take.
        /// </summary>
        private static double[,] Grid(double[] az, double[] pol, Func<double, double, double> f)
        {
            double[,] grid = new double[az.Length, pol.Length];
            for (int i = 0; i < az.Length; i++)
                for (int j = 0; j < pol.Length; j++)
                    grid[i, j] = f(az[i], pol[j]);
            return grid;
        }

        #endregion

        #region Conversion

        [Fact]
        public void ConvertToKeepsTheFlux()
        {
            // cos⁴ γ below the horizontal and zero above; converting it to L-V on 15° by 5° must
            // keep its flux to six decimals.
            IntensityDistribution source = Distributions.Make(new CGammaSystem(), (a, p) => p < 90 ? 100 * Math.Pow(Math.Cos(p * Math.PI / 180), 4) : 0);
            Assert.Equal(source.TotalFlux, source.ConvertTo(new LVSystem(), 15, 5).TotalFlux, 6);
            // The direction of an intensity quaternion is its azimuth and polar angle.
            double[] angles = source.System.GetAngles(source.QIntensities[3, 10]);
            // Index 3 of the 15° planes and index 10 of the 5° polar steps give 45° and 50°.
            Assert.Equal(new[] { 45.0, 50.0 }, angles.Select(x => Math.Round(x, 9)));
            IntensityDistribution aalpha = source.ConvertTo(new AAlphaSystem(), 15, 5, false);
            // A round trip through A-alpha and back, with the last argument false, must stay
            // within 3 % of the source flux.
            Assert.Equal(source.TotalFlux, aalpha.ConvertTo(new CGammaSystem(), 15, 5, false).TotalFlux, source.TotalFlux * 0.03);
            foreach (ISystemOfPlanes system in new ISystemOfPlanes[] { new AAlphaSystem(), new BBetaSystem() })
            {
                // Planes −180…165: plane 180 is plane −180.
                IntensityDistribution cgamma = Distributions.Make(system, (a, p) => 100).ConvertTo(new CGammaSystem(), 15, 5);
                // A constant 100 converted to C-gamma must keep the isotropic flux and 100 in
                // every cell.
                Assert.Equal(Isotropic, cgamma.TotalFlux, 6);
                Assert.All(cgamma.DIntensities.Cast<double>(), i => Assert.Equal(100, i, 6));
            }
            // Onto a C90–C270 grid the stored planes keep their own angles.
            IntensityDistribution cosine = Distributions.Make(new CGammaSystem(), (a, p) => 100 + 50 * Math.Cos(a * Math.PI / 180));
            // Target planes run 90…270 by 15°, and polar angles run 0…180 by 5°.
            IntensityDistribution half = cosine.ConvertTo(new CGammaSystem(), Enumerable.Range(0, 13).Select(i => 90.0 + 15 * i).ToArray(), Enumerable.Range(0, 37).Select(i => 5.0 * i).ToArray(), false);
            // 100 + 50·cos c gives 100 at 90° and 270°, and 50 at 180°.
            Assert.Equal(new[] { 100.0, 50.0, 100.0 }, new[] { 90.0, 180.0, 270.0 }.Select(c => Math.Round(half.Interpolate(c, 45), 6)));
        }

        [Fact]
        public void ConversionOperatorsFollowTheirParameterNames()
        {
            IntensityDistribution source = Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p));
            double[] azimuth = source.AzimuthAngles.AngleArray(), polar = source.PolarAngles.AngleArray();
            // Convert takes the polar angles before the azimuth angles, and the polar step 5
            // before the azimuth step 15, yet its result must equal ConvertTo with 15 and 5.
            double[,] converted = ConversionOperators.Convert(source.DIntensities, new CGammaSystem(), polar, azimuth, new LVSystem(), 5, 15);
            Assert.Equal(source.ConvertTo(new LVSystem(), 15, 5).DIntensities, converted);
            Assert.True(converted.Cast<double>().Max() > 300);
            // From C-gamma the test expects RawConvert to return a result for L-V and null for
            // A-alpha.
            Assert.NotNull(ConversionOperators.RawConvert(source.DIntensities, new CGammaSystem(), polar, azimuth, new LVSystem()));
            Assert.Null(ConversionOperators.RawConvert(source.DIntensities, new CGammaSystem(), polar, azimuth, new AAlphaSystem()));
        }

        #endregion

        #region Operators

        [Fact]
        public void SymmetrizeKeepsLampFlux()
        {
            IntensityDistribution source = Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p));
            // The lamp flux passed is twice the total flux, which matches the ratio 0.5 passed
            // with it; Symmetrize must keep both.
            IntensityDistribution half = new IntensityDistribution(source.System, source.AzimuthAngles, source.PolarAngles, source.DIntensities, 2 * source.TotalFlux, 0.5);
            IntensityDistribution symmetric = SymmetryOperators.Symmetrize(half, Symmetries.C0_C180);
            Assert.Equal(2 * source.TotalFlux, symmetric.LampFlux, 6);
            Assert.Equal(0.5, symmetric.LightOutputRatio, 2);
        }

        [Fact]
        public void FlipUpDownSwapsThePoles()
        {
            IntensityDistribution flipped = FlipOperators.Flip(Distributions.Make(new CGammaSystem(), (a, p) => 100 + p), FlipTypes.UpDown);
            // Flipping swaps γ with 180 − γ. [0,0] holds the value at 180 (280), [0,36] the value
            // at 0 (100), and [3,10] at 50° the value at 130° (230).
            Assert.Equal(280, flipped.DIntensities[0, 0]);
            Assert.Equal(100, flipped.DIntensities[0, 36]);
            Assert.Equal(230, flipped.DIntensities[3, 10]);
        }

        [Fact]
        public void ReduceResolutionKeepsTheLastPolarAngle()
        {
            // Reducing to 30° and 20° must keep 180 as the last polar angle and keep the flux of
            // the constant distribution.
            IntensityDistribution reduced = ResolutionOperators.ReduceResolution(Distributions.Make(new CGammaSystem(), (a, p) => 100), 30.0, 20.0);
            Assert.Equal(180, reduced.PolarAngles.Max);
            Assert.Equal(Isotropic, reduced.TotalFlux, 6);
            CircularAngleList half = new CircularAngleList(Enumerable.Range(0, 13).Select(i => 90.0 + 15 * i).ToArray(), Symmetries.C90_C270);
            // Only plane 90 carries 200. After ReduceResolution with 2 and 2, the full circle must
            // begin at 0 and plane 90 must still read 200 at 40°.
            IntensityDistribution symmetric = Distributions.Make(new CGammaSystem(), half, new AngleList(0, 180, 5), (a, p) => a == 90 ? 200 : 100);
            IntensityDistribution stepped = ResolutionOperators.ReduceResolution(symmetric, 2, 2);
            Assert.Equal(0, stepped.AzimuthAngles.FullAngles[0]);
            Assert.Equal(200, stepped.Interpolate(90, 40));
        }

        [Fact]
        public void CorrectCPlanesSetsThePoleRowToItsMean()
        {
            IntensityDistribution source = Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p, 100));
            double[,] values = (double[,])source.DIntensities.Clone();
            for (int a = 0; a < values.GetLength(0); a++)
                values[a, 0] = 98.8 + 2.4 * a / (values.GetLength(0) - 1) ;
            IntensityDistribution uneven = new IntensityDistribution(source.System, source.AzimuthAngles, source.PolarAngles, values);
            // Unequal values at γ 0 must make the constructor set MeanDataModified.
            Assert.True(uneven.MeanDataModified);
            IntensityDistribution corrected = CPlaneCorrectionOperators.CorrectCPlanes(uneven);
            Assert.NotNull(corrected);
            // After correction every plane must hold the mean 100 at the pole.
            for (int a = 0; a < values.GetLength(0); a++)
                Assert.Equal(100, corrected.DIntensities[a, 0], 9);
            // A zero in the pole row leaves its plane as it is.
            values[5, 0] = 0;
            // The value is read before construction, so the assertion shows whether plane 5 was
            // left as it was.
            double kept = values[5, 10];
            IntensityDistribution withzero = new IntensityDistribution(source.System, source.AzimuthAngles, source.PolarAngles, values);
            Assert.True(withzero.MeanDataModified);
            Assert.Equal(kept, withzero.DIntensities[5, 10], 9);
            // The quaternion check only checks.
            Quaternion[,] q = new Quaternion[3, 2];
            for (int a = 0; a < 3; a++)
                q[a, 0] = q[a, 1] = new Quaternion(99 + a, 0, 0, 1);
            // Pole reals 99, 100 and 101 differ, so the check must return false; equal reals of
            // 100 must give true.
            Assert.False(CPlaneCorrectionOperators.CheckMeanValue(q, 0));
            Assert.Equal(99, q[0, 1].Real);
            Assert.True(CPlaneCorrectionOperators.CheckMeanValue(new Quaternion[,] { { new Quaternion(100, 0, 0, 1) }, { new Quaternion(100, 0, 0, 1) } }, 0));
        }

        [Fact]
        public void BeamAngleIsTheFullWidthAtHalfMaximum()
        {
            IntensityDistribution spot = Distributions.Make(new CGammaSystem(), (a, p) => p < 90 ? 1000 * Math.Pow(Math.Cos(p * Math.PI / 180), 10) : 0);
            // cos¹⁰ γ falls to half at γ = arccos(0.5^0.1) ≈ 21.1°, so the full width is about
            // 42.2°.
            Assert.Equal(42.2, spot.BeamAngle, 0);
        }

        #endregion
    }
}
