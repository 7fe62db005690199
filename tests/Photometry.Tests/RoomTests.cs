/*
 * Tests the raytracing room model. Scenes pair a room with luminaires using the shared cosine
 * distribution. Tests check direct illuminance per face, reflectance setters and utilization
 * factors against the transfer tables, and luminaire placement and measurement rasters.
 * Sub-luminaires, interpolation passed to luminaires, ray and surface geometry, vector rules and
 * classification codes are also covered. The raster calculator and its parameters are set on a
 * scene before illuminances are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Photometry.Distribution;
using Photometry.Distribution.Systems;
using Photometry.Raytracing;
using Xunit;

namespace Photometry.Tests
{
    public class RoomTests
    {
        /// <summary>
        /// 318.31 cd at nadir falling as cos γ gives π·318.31 ≈ 1000 lm. The instance is shared by
        /// all tests.
        /// </summary>
        private static readonly IntensityDistribution Lambert = Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p));

        private static Scene OnePointScene(Room room, double height)
        {
            Scene scene = new Scene(room, new Luminaire(new Point(2, 2, height), Lambert));
            // A one-point raster per face makes each face's mean illuminance the value at a single
            // point.
            scene.RasterCalculator = RasterCalculation.CalcRaster;
            scene.RasterParameters = new object[] { 1, 1 };
            return scene;
        }

        #region Direct illuminance

        [Fact]
        public void DirectIlluminanceReachesFloorAndWalls()
        {
            // A 4 × 4 × 3 room with the luminaire centred 2.5 m up.
            double[] e = OnePointScene(new RectangularRoom(4, 4, 3), 2.5).MeanIlluminances;
            // The point under the luminaire: E = 318.31 / 2.5² = 50.93 lx.
            Assert.Equal(50.93, e[(int)FaceDirections.Bottom], 0.05);
            // The wall point at mid-height lies 1 m below and 2 m across: d² = 5, cos γ = 1/√5 and
            // incidence cosine 2/√5. This gives 318.31·0.4 / 5 = 25.46 lx.
            Assert.Equal(25.46, e[(int)FaceDirections.Front], 0.05);
            Assert.Equal(25.46, e[(int)FaceDirections.Left], 0.05);
            // Nothing shines at or above 90°, so the ceiling gets no direct light.
            Assert.Equal(0.0, e[(int)FaceDirections.Top]);
            Scene fine = new Scene(new RectangularRoom(4, 4, 3), new Luminaire(new Point(2, 2, 2.5), Lambert));
            // Without a set raster, the direct flux into the room is still about the whole 1000
            // lm.
            Assert.Equal(1000, fine.TotalDirectRoomFlux, 1000 * 0.01);
            // A new raster or new luminaires give new results.
            Assert.Equal(1000, fine.TotalFlux, 1);
            fine.RasterCalculator = RasterCalculation.CalcRaster;
            fine.RasterParameters = new object[] { 1, 1 };
            // With the same one-point raster the results equal those of the scene above.
            Assert.Equal(e, fine.MeanIlluminances);
            fine.Luminaires = new List<Luminaire> { new Luminaire(new Point(2, 2, 2.5), Lambert), new Luminaire(new Point(2, 2, 2.5), Lambert) };
            Assert.Equal(2000, fine.TotalFlux, 1);
            // Two coincident luminaires double the floor value.
            Assert.Equal(2 * e[(int)FaceDirections.Bottom], fine.MeanIlluminances[(int)FaceDirections.Bottom], 9);
        }

        [Fact]
        public void FriezeRoomComputesAllTenFaces()
        {
            // Ten faces: four walls, floor, ceiling, then the frieze faces.
            double[] e = OnePointScene(new RectangularRoomWithFrieze(4, 4, 3, 0.5), 2.0).MeanIlluminances;
            Assert.Equal(10, e.Length);
            Assert.True(e.Take(4).All(wall => wall > 20));
            Scene above = OnePointScene(new RectangularRoomWithFrieze(4, 4, 3, 0.5), 2.0);
            // The luminaire is moved after construction, to 2.9 m, so that the faces from index 6
            // on receive light.
            above.Luminaires[0].Position = new Point(2, 2, 2.9);
            Assert.True(above.MeanIlluminances.Skip(6).All(frieze => frieze > 0));
        }

        #endregion

        #region Utilization factors

        [Fact]
        public void SceneReadsBackItsReflectancesAndUtilizationFactors()
        {
            // Reflectances are passed as ceiling, floor, wall.
            Scene scene = new Scene(new RectangularRoom(4, 4, 3), new List<Luminaire> { new Luminaire(new Point(2, 2, 2.5), Lambert) }, 0.8, 0.2, 0.6);
            Assert.Equal(new[] { 0.8, 0.2, 0.6 }, new[] { scene.RC, scene.RF, scene.RW });
            Assert.Equal(0.648, scene.UF_F, 0.002);
            // Changing one reflectance must give the same UF as a scene built with it.
            scene.RW = 0.3;
            Assert.Equal(new[] { 0.8, 0.2, 0.3 }, new[] { scene.RC, scene.RF, scene.RW });
            Assert.Equal(new Scene(new RectangularRoom(4, 4, 3), new List<Luminaire> { new Luminaire(new Point(2, 2, 2.5), Lambert) }, 0.8, 0.2, 0.3).UF_F, scene.UF_F, 9);
            Assert.True(scene.UF_F > scene.DF_F);
            // Floor illuminance is lamp flux × UF over the 16 m² floor.
            Assert.Equal(scene.TotalLampFlux * scene.UF_F / 16, scene.EF, 9);
        }

        [Fact]
        public void UtilizationFactorsReproduceTheTransferTables()
        {
            foreach (InterreflexionValue iv in DINEN13032_2.InterreflexionValues)
            {
                // The second to fourth arguments are the shares of first flux on ceiling, floor
                // and walls, and index 1 of the result is the floor. A unit share on one surface
                // reproduces that table column.
                Assert.Equal(iv.TF_FF, UtilizationFactor.CalcUtilizationFactors(iv.k, 0, 1, 0, iv.RC, iv.RF, iv.RW)[1], 0.002);
                Assert.Equal(iv.TF_WF, UtilizationFactor.CalcUtilizationFactors(iv.k, 0, 0, 1, iv.RC, iv.RF, iv.RW)[1], 0.002);
                Assert.Equal(iv.TF_CF, UtilizationFactor.CalcUtilizationFactors(iv.k, 1, 0, 0, iv.RC, iv.RF, iv.RW)[1], 0.002);
            }
            double[] uf = UtilizationFactor.CalcUtilizationFactors(1, 0, .5, .3, .7, .2, .5);
            // Mixed shares 0 / 0.5 / 0.3 at k = 1 with reflectances 0.7 / 0.2 / 0.5.
            Assert.Equal(new[] { 0.130, 0.616, 0.536 }, uf.Select(x => Math.Round(x, 3)));
        }

        [Fact]
        public void DinEn13032UtilizationFactorUsesTheTransferFactors()
        {
            // Downward flux fraction at room index 1, as a share of 1000 lm.
            double fdLf = DINEN13032_2.CalcDFL(Lambert, 1) / 1000;
            Assert.True(fdLf > 0);
            // UF is the direct fraction times 1.067 plus the rest times 0.274.
            Assert.Equal(fdLf * 1.067 + (1 - fdLf) * 0.274, DINEN13032_2.CalcUF(Lambert, 1), 3);
            // A fraction of the lamp flux: the same at 2000 lm, 0.8 times as much with LOR 0.8.
            Assert.Equal(0.6207, DINEN13032_2.CalcUF(Distributions.Make(new CGammaSystem(), (a, p) => Distributions.Lambert(p, 2 * 318.31)), 1), 0.001);
            // The same intensities with lamp flux 1250 and LOR 0.8.
            IntensityDistribution lor = new IntensityDistribution(Lambert.System, Lambert.AzimuthAngles, Lambert.PolarAngles, Lambert.DIntensities, 1250, 0.8);
            Assert.Equal(0.8 * 0.6207, DINEN13032_2.CalcUF(lor, 1), 0.001);
        }

        #endregion

        #region Placing luminaires and rasters

        [Fact]
        public void LiTGArrangementPlacesTheTableLayout()
        {
            RectangularRoom room = new RectangularRoom(4, 4, 2);
            // A 4 × 4 m room at 2 m height gets six luminaires.
            List<Luminaire> luminaires = LuminairePositioning.LiTGArrangement(room, Lambert);
            Assert.Equal(6, luminaires.Count);
            // The outermost luminaires sit 0.4 × height from the walls: 0.8 m and 3.2 m.
            Assert.Equal(0.4 * 2, luminaires.Min(l => l.Position.X), 9);
            Assert.Equal(4 - 0.4 * 2, luminaires.Max(l => l.Position.Y), 9);
            List<Luminaire> single = LuminairePositioning.LiTGArrangement(new RectangularRoom(2.4, 2.4, 2), Lambert);
            Assert.Equal(2, single.Count);
            // Even a small room gets finite positions.
            Assert.All(single, l => Assert.False(double.IsNaN(l.Position.X)));
        }

        [Fact]
        public void Calc12464RasterLiesOnItsFace()
        {
            RectangularRoom room = new RectangularRoom(4, 6, 3);
            Point[,] floor = RasterCalculation.Calc12464Raster(room.Faces[(int)FaceDirections.Bottom], null);
            // Nine points along the first grid axis; the points stay inside the 4 m side and reach
            // past 4 m along the 6 m side.
            Assert.Equal(9, floor.GetLength(0));
            Assert.True(floor.Cast<Point>().Max(p => p.X) < 4);
            Assert.True(floor.Cast<Point>().Max(p => p.Y) > 4);
            Point[,] ceiling = RasterCalculation.Calc12464Raster(room.Faces[(int)FaceDirections.Top], null);
            // Ceiling points lie in its plane at z = 3.
            Assert.All(ceiling.Cast<Point>(), p => Assert.Equal(3, p.Z));
            // Long/short ≥ 2: p = 0.2·5^log10(3) = 0.431 m from the shorter side, the count along 8 m.
            Point[,] longfloor = RasterCalculation.Calc12464Raster(new RectangularRoom(3, 8, 3).Faces[(int)FaceDirections.Bottom], null);
            // 19 points along the 8 m side and 7 along 3 m.
            Assert.Equal(new[] { 19, 7 }, new[] { longfloor.GetLength(0), longfloor.GetLength(1) });
        }

        [Fact]
        public void SubLuminairesLieAlongTheLengthCentred()
        {
            Luminaire luminaire = new Luminaire(new Point(2, 2, 2.5), 0.2, 2, 0.1, Lambert);
            List<Luminaire> parts = luminaire.BuildSubLuminaires(4);
            // Four parts of a 2 m length are spaced 0.5 m apart and centred on the luminaire:
            // ±0.25 and ±0.75 along Y.
            Assert.Equal(new[] { -0.75, -0.25, 0.25, 0.75 }, parts.Select(p => Math.Round(p.Position.Y - 2, 9)));
            Assert.All(parts, p => Assert.Equal(2, p.Position.X, 9));
        }

        [Fact]
        public void SceneHandsItsInterpolationToTheLuminaires()
        {
            Scene scene = new Scene(new RectangularRoom(4, 4, 3), new Luminaire(new Point(2, 2, 2.5), Distributions.Make(new CGammaSystem(), (a, p) => 100)));
            scene.Interpolation = InterpolationTypes.Lagrange;
            // Setting the scene's interpolation updates the luminaire's distribution.
            Assert.Equal(InterpolationTypes.Lagrange, scene.Luminaires[0].Distribution.Interpolation);
        }

        #endregion

        #region Geometry and classification

        [Fact]
        public void RoomAndRayGeometry()
        {
            RectangularRoom room = new RectangularRoom(5, 4, 3);
            Assert.False(room.ContainsPoint(new Point(6, -5, 0)));
            Assert.True(room.ContainsPoint(new Point(1, 1, 1)));
            // A ray straight up from z = 1 meets the ceiling at z = 3; the returned ray spans that
            // distance of 2.
            Ray hit = new Ray(new Point(1, 1, 1), new Vector(0, 0, 1)).IntersectionRay(room, out Point point, out Surface surface);
            Assert.Equal(2, hit.Direction.Z, 9);
            Ray miss = new Ray(new Point(10, 10, 10), new Vector(1, 0, 0)).IntersectionRay(room);
            // A ray that meets no face returns a zero-length direction.
            Assert.Equal(0, miss.Direction.Length);
            // A face holds the points of its plane only, on neither side of it.
            Surface floor = room.Faces[(int)FaceDirections.Bottom];
            Assert.Equal(new[] { true, false, false }, new[] { 0.0, -5, 5 }.Select(z => floor.Contains(new Point(1, 1, z))));
            // Surface parameters of a face spanned by u = (1,1,0) and v = (0,0,1): 2u + 3v, one normal away.
            Surface slanted = new Surface(new Vector(0, 0, 0), new Vector(1, 1, 0), new Vector(0, 0, 1));
            Vector st = slanted.GetPointToFace(new Point(2, 2, 3) + slanted.Normal);
            Assert.Equal(new[] { 2.0, 3.0 }, new[] { Math.Round(st.X, 9), Math.Round(st.Y, 9) });
        }

        [Fact]
        public void VectorAndPointRules()
        {
            Assert.False(Vector.LinearlyDependent(new Vector(1, 2, 3), new Vector(1, 2, 5)));
            Assert.True(Vector.LinearlyDependent(new Vector(1, 0, 0), new Vector(-2, 0, 0)));
            // Equal vectors hash and compare equal, so the set keeps one.
            Assert.Single(new HashSet<Vector> { new Vector(1, 2, 3), new Vector(1, 2, 3) });
            Vector a = new Vector(0.1, 0.3, 0.3);
            // Parallel vectors meet at 0 and opposite ones at π.
            Assert.Equal(new[] { 0.0, Math.PI }, new[] { Vector.IntersectionAngleRad(a, 3 * a), Vector.IntersectionAngleRad(a, -3 * a) });
            // Returns the index of {0, 1, 2} that is neither argument, in either order.
            Assert.Equal(new[] { 2, 2, 1, 0 }, new[] { Vector.GetFreeIndex(0, 1), Vector.GetFreeIndex(1, 0), Vector.GetFreeIndex(2, 0), Vector.GetFreeIndex(2, 1) });
            Point x = new Point(1, 0, 0), y = new Point(0, 1, 0);
            // Swapping the operands flips the sign of the comparison.
            Assert.Equal(new[] { 1, -1 }, new[] { x.CompareTo(y), y.CompareTo(x) });
        }

        [Fact]
        public void LuminaireClassificationCodes()
        {
            Assert.StartsWith("CEN 44 75 94 100 100", LuminaireClassification.CENCode(Lambert));
            string din = LuminaireClassification.DIN5040Classification(Lambert);
            Assert.StartsWith("A", din);
            // The DIN 5040 class starts with A and its second character is not '0'.
            Assert.NotEqual('0', din[1]);
        }

        #endregion
    }
}
