/*
 * Checks that an Eulumdat file loads from text and from a stream with about 1000 lm of flux. Also
 * checks that an uneven circular angle list finds angles through halfway ranges, including the
 * wrap at 360°. Finally checks that each of the four plane systems round-trips angles through an
 * intensity quaternion. Test data is looked up by file name through the TestData helper.
 */
using System;
using System.IO;
using Photometry.Distribution;
using Photometry.Distribution.IO;
using Photometry.Distribution.Systems;
using Photometry.Raytracing;
using Photometry.Utilities;
using Xunit;

namespace Photometry.Tests
{
    public class BuildTests
    {
        [Fact]
        public void EulumdatFromStringGivesTotalFlux()
        {
            // The file is parsed from text, and its total flux must be 1000 lm within 1 %.
            IIntensityFile file = IIntensityFileHelper.FromString("lambert.ldt", TestData.Text("lambert.ldt"));
            Assert.NotNull(file);
            Assert.Equal(1000.0, file.IntensityDistribution.TotalFlux, 1000.0 * 0.01);
        }

        [Fact]
        public void EulumdatFromFileReadsStreamInItsEncoding()
        {
            using (FileStream stream = File.OpenRead(TestData.Path("lambert.ldt")))
            {
                // Read from a stream, the lamp flux must equal 1000 to six places and the total
                // flux must lie within 1 % of it.
                IIntensityFile file = IIntensityFileHelper.FromFile("lambert.ldt", stream);
                Assert.NotNull(file);
                Assert.Equal(1000.0, file.IntensityDistribution.LampFlux, 6);
                Assert.Equal(1000.0, file.IntensityDistribution.TotalFlux, 1000.0 * 0.01);
            }
        }

        [Fact]
        public void UnevenCircularListFindsAnglesThroughItsRanges()
        {
            // Each angle owns a range reaching halfway to its neighbours, and the range of 0
            // reaches back across the wrap towards 270.
            CircularAngleList list = new CircularAngleList(new double[] { 0, 30, 60, 90, 180, 270 }, false);
            // 350 counts as −10 inside 0's range −45…15, 200 lies in 180's range 135…225, and 120
            // lies in 90's range 75…135.
            Assert.Equal(0, list.GetIndex(350));
            Assert.Equal(4, list.GetIndex(200));
            Assert.Equal(3, list.GetIndex(120));
        }

        public static TheoryData<ISystemOfPlanes> Systems()
        {
            return new TheoryData<ISystemOfPlanes> { new CGammaSystem(), new AAlphaSystem(), new BBetaSystem(), new LVSystem() };
        }

        [Theory]
        [MemberData(nameof(Systems))]
        public void QuaternionRoundTripsAnglesOfEachSystem(ISystemOfPlanes system)
        {
            // Each pair gives fractions of the azimuth and polar span, so every point lies inside
            // the system's own limits.
            foreach (double[] ap in new[] { new[] { 30.0, 40.0 }, new[] { 100.0, 70.0 }, new[] { 200.0, 120.0 }, new[] { 300.0, 150.0 } })
            {
                double a = system.AzimuthAngleMinimum + (system.AzimuthAngleMaximum - system.AzimuthAngleMinimum) * ap[0] / 360.0;
                double p = system.PolarAngleMinimum + (system.PolarAngleMaximum - system.PolarAngleMinimum) * ap[1] / 180.0;
                // The real part must carry the intensity 7.5 and the imaginary part must equal the
                // direction from GetVector. GetAngles must give back the input angles.
                Quaternion q = system.GetQuaternion(a, p, 7.5);
                double[] angles = system.GetAngles(q);
                Vector v = system.GetVector(a, p);
                Assert.Equal(7.5, q.Real, 9);
                Assert.Equal(a, angles[0], 6);
                Assert.Equal(p, angles[1], 6);
                Assert.Equal(v.X, q.ImagX, 9);
                Assert.Equal(v.Y, q.ImagY, 9);
                Assert.Equal(v.Z, q.ImagZ, 9);
            }
        }
    }
}
