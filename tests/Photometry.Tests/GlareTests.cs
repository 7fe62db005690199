/*
 * Tests the glare computations. These cover UGR tables for cosine and narrow distributions, their
 * shift with flux, the CIE 117 path and its scenes, the position index lookup, and correction and
 * labelling of raw UGR values. A final test checks the CIE 190 transfer factor table against a
 * three-surface flux transfer model, solved with Math.NET.
 */
using System;
using System.Linq;
using Photometry.Distribution;
using Photometry.Distribution.Systems;
using Photometry.Glare;
using Photometry.Raytracing;
using Xunit;

namespace Photometry.Tests
{
    public class GlareTests
    {
        /// <summary>
        /// Builds a computation for a luminaire of the given size with a uniform placeholder
        /// distribution. It swaps in the distribution under test before Compute and returns the raw
        /// table.
        /// </summary>
        private static double[,] Table(IntensityDistribution distribution, double width, double length, double height = 0)
        {
            UGRComputation computation = new UGRComputation(new Luminaire(new Point(), width, length, height, Distributions.Make(new CGammaSystem(), (a, p) => 1)));
            computation.IntensityDistribution = distribution;
            Assert.True(computation.Compute());
            return computation.UGRResults.RawUGRValues;
        }

        [Fact]
        public void LambertianUgrTable()
        {
            double[,] table = Table(Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p)), 0.6, 0.6);
            // Ten rows (five crosswise, then five endwise, see the labels below) by nineteen room
            // sizes.
            Assert.Equal(10, table.GetLength(0));
            Assert.Equal(19, table.GetLength(1));
            // A square luminaire with the same intensity in every plane looks the same crosswise
            // and endwise.
            for (int row = 0; row < 5; row++)
                for (int column = 0; column < 19; column++)
                    Assert.Equal(table[row, column], table[row + 5, column], 9);
            // 4H × 8H, 0.7/0.5/0.2 crosswise, from UGR = 8·log10(0.25/Lb·Σ L²ω/p²) by hand
            Assert.Equal(17.08, table[0, 10], 0.05);
            Assert.All(table.Cast<double>(), ugr => Assert.InRange(ugr, 11.5, 20));
            // Across the first six columns UGR rises with each room size.
            for (int column = 1; column < 6; column++)
                Assert.True(table[0, column] > table[0, column - 1]);
            // Row 1 is above row 0 at the same room size.
            Assert.True(table[0, 10] < table[1, 10]);
            // 0.2 × 1.2 × 0.1 m: crosswise sees the long side face, endwise the end face.
            double[,] tall = Table(Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p)), 0.2, 1.2, 0.1);
            // Crosswise and endwise values differ once the luminaire is long and has a side face.
            double[] expected = { 15.26, 16.73, 13.93, 15.30 }, actual = { tall[0, 10], tall[5, 10], tall[2, 2], tall[7, 2] };
            for (int i = 0; i < 4; i++)
                Assert.Equal(expected[i], actual[i], 0.05);
        }

        [Fact]
        public void UgrTableIsPerThousandLumens()
        {
            double[,] single = Table(Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p)), 0.6, 0.6);
            IntensityDistribution twice = Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p, 2 * 318.31));
            // Both intensities and lamp flux are doubled.
            twice.LampFlux = 2 * Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p)).LampFlux;
            double[,] doubled = Table(twice, 0.6, 0.6);
            // Doubling both raises UGR by 8·log10(2) = 2.408.
            Assert.Equal(8 * Math.Log10(2), doubled[0, 10] - single[0, 10], 3);
            // A cos⁵ beam of 1000·6/(2π) cd at nadir on a small luminaire stays at or below 12.5
            // everywhere.
            double[,] downlight = Table(Distributions.Make(new CGammaSystem(), (a, p) => p < 90 ? 1000 * 6 / (2 * Math.PI) * Math.Pow(Math.Cos(p * Math.PI / 180), 5) : 0), 0.2, 0.2);
            Assert.All(downlight.Cast<double>(), ugr => Assert.True(ugr <= 12.5));
        }

        [Fact]
        public void Cie117ComputesWithTheReferenceDownlight()
        {
            // The luminaire has no size given, and CIE 117 uses its own scenes.
            UGRComputation computation = new UGRComputation(new Luminaire(new Point(), Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p))));
            Assert.True(computation.Compute_CIE117());
            // Each room index hands on its scene; the utilization factor grows with the room.
            Assert.Equal(DINEN13032_2.Ks, computation.ComputationScenes.Select(s => Math.Round(s.Room.k, 2)));
            double[] ufs = computation.ComputationScenes.Select(s => s.UF_F).ToArray();
            // The ratio must come out ascending, matching its sorted copy.
            Assert.Equal(ufs.OrderBy(u => u), ufs);
        }

        [Fact]
        public void PositionIndexLookup()
        {
            Assert.Equal(1.38, PositionIndex.GetPositionIndex(0.1, 0.3), 9);
            Assert.Equal(1.445, PositionIndex.GetPositionIndex(0.15, 0.25), 9);
        }

        [Fact]
        public void UgrResultsCorrectAndLabelRawValues()
        {
            double[,] table = new double[10, 19];
            for (int i = 0; i < 10; i++)
                for (int j = 0; j < 19; j++)
                    table[i, j] = 20.0;
            UGRResults results = new UGRResults(2000, table);
            // A table given for 2000 lm is shifted by 8·log10(2000/1000): 20 + 2.408 = 22.408.
            Assert.Equal(22.408, results.RawUGRValues[0, 0], 3);
            UGRValue cell = results.UGRValues[7, 12];
            // Cell [7, 12] is labelled as reflectances 0.5/0.5/0.2, an 8H × 4H room and endwise
            // viewing.
            Assert.Equal(new object[] { 0.5, 0.5, 0.2, 8, 4, ViewingDirection.Endwise }, new object[] { cell.Rc, cell.Rw, cell.Rf, cell.Length, cell.Width, cell.ViewingDirection });
        }

        /// <summary>
        /// Three-surface flux transfer of a room X·H × Y·H × H: F_TXW is the flux reaching the
        /// walls per unit of flux first on X, less that first flux for X = walls.
        /// </summary>
        private static double[] TransferModel(double x, double y, double rc, double rw, double rf)
        {
            double sx = Math.Sqrt(1 + x * x), sy = Math.Sqrt(1 + y * y);
            // Form factor between two parallel X × Y rectangles one unit apart, i.e. floor to
            // ceiling in units of H.
            double f = 2 / (Math.PI * x * y) * (Math.Log(sx * sy / Math.Sqrt(1 + x * x + y * y)) + x * sy * Math.Atan(x / sy) + y * sx * Math.Atan(y / sx) - x * Math.Atan(x) - y * Math.Atan(y));
            // By reciprocity the wall area 2(X+Y) receives xy(1−f) from the ceiling, which gives
            // the wall-to-ceiling factor; what is left of the wall factor goes to the walls.
            double fw = x * y * (1 - f) / (2 * (x + y));
            // Rows and columns are ordered ceiling, floor, walls.
            double[,] form = { { 0, f, 1 - f }, { f, 0, 1 - f }, { fw, fw, 1 - 2 * fw } };
            double[] rho = { rc, rf, rw };
            // Flux balance A = I − ρ·Fᵀ. Solving A·x = e for a unit flux first on one surface
            // gives the total flux reaching each surface.
            var a = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.Dense(3, 3, (s, t) => (s == t ? 1 : 0) - rho[t] * form[t, s]);
            // Order 1, 2, 0 (floor, walls, ceiling) matches F_TFW, F_TWW and F_TCW. The starting
            // unit is removed when the flux starts on the walls.
            return new[] { 1, 2, 0 }.Select(first => a.Solve(MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(3, i => i == first ? 1 : 0))[2] - (first == 2 ? 1 : 0)).ToArray();
        }

        [Fact]
        public void TransferFactorTableFollowsTheFluxTransferModel()
        {
            foreach (double[] r in UGRResults.DefaultReflections)
            {
                // The table's RR is used as the floor reflectance in the model.
                TransferFactorValue[] group = CIE190.TransferFactorValues.Where(t => t.RC == r[0] && t.RW == r[1] && t.RR == r[2]).ToArray();
                // Each reflectance set must hold exactly one entry per default room size, compared
                // by the key X·100 + Y.
                Assert.Equal(UGRResults.DefaultDimensions.Select(d => d[0] * 100 + d[1]).OrderBy(k => k), group.Select(t => t.XDimension * 100 + t.YDimension).OrderBy(k => k));
                foreach (TransferFactorValue t in group)
                {
                    double[] model = TransferModel(t.XDimension, t.YDimension, t.RC, t.RW, t.RR);
                    Assert.Equal(model[0], t.F_TFW, 0.0015);
                    Assert.Equal(model[1], t.F_TWW, 0.0015);
                    Assert.Equal(model[2], t.F_TCW, 0.0015);
                }
            }
        }
    }
}
