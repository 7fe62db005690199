using System;
using System.Collections.Generic;
using System.Linq;

using Photometry.Utilities;
using Photometry.Distribution;
using Photometry.Raytracing;

namespace Photometry.Glare
{
    public class UGRComputation
    {
        private List<Scene> _computationScenes;
        private Luminaire _luminaire;
        private UGRResults _ugrResults;

        private const double tolerance = 0.001;

        public IntensityDistribution IntensityDistribution
        {
            get
            {
                return Luminaire.Distribution;
            }
            set
            {
                Luminaire.Distribution = value;
            }
        }

        /// <summary>
        /// The UGR table of the last Compute, per 1000 lm and corrected for the luminaire's lamp
        /// flux.
        /// </summary>
        public UGRResults UGRResults
        {
            get
            {
                return _ugrResults;
            }
            set
            {
                _ugrResults = value;
            }
        }

        public List<Scene> ComputationScenes
        {
            get
            {
                return _computationScenes;
            }
            set
            {
                _computationScenes = value;
            }
        }

        public Luminaire Luminaire
        {
            get
            {
                return _luminaire;
            }
            set
            {
                _luminaire = value;
            }
        }

        public UGRComputation(Luminaire luminaire)
        {
            Luminaire = luminaire;
        }

        public bool Compute()
        {
            return Compute_CIE190();
        }

        public bool Compute_CIE117()
        {
            bool success = false;
            try
            {
                var computationdist = ReferenceDistributions.CIE117_parabolic;
                
                double[] newreflections = new double[3];
                newreflections[0] = 0.7;
                newreflections[1] = 0.5;
                newreflections[2] = 0.2;

                double[,] partialfluxes = new double[DINEN13032_2.Ks.Count, DINEN13032_2.SHRs.Count];
                double[,] shrs = new double[DINEN13032_2.Ks.Count, DINEN13032_2.SHRs.Count];

                //partialfluxes result; each room index's scene keeps its UF_F and DF_F in ComputationScenes
                ComputationScenes = new List<Scene>();
                for (int i = 0; i < DINEN13032_2.Ks.Count; i++)
                {
                    double k = DINEN13032_2.Ks[i];

                    double width = RoomIndex.CalculateWidth(k, 1.6);
                    double length = RoomIndex.CalculateLength(k, 1.6);
                    double height = 3.0; //currently set to 3m

                    RectangularRoom room = new RectangularRoom(width * height, length * height, height);
                    room.Reflectances = newreflections;

                    var lums = LuminairePositioning.LiTGArrangement(room, computationdist, 3, 3, 0, 0);

                    Scene scene = new Scene(room, lums,
                        newreflections[0], newreflections[2], newreflections[1]);
                    scene.RasterParameters = new object[] { 16 };
                    scene.DivideLuminaires = false;

                    var ufresult = scene.UF_F;
                    ComputationScenes.Add(scene);

                    DINEN13032_2.CalcUF(IntensityDistribution, k, 1.0, false);

                    var dfresult = scene.DF_F;

                    var dfs = DINEN13032_2.CalcDFL(IntensityDistribution, k, 1.0) / 1000.0;
                }

                success = true;
            }
            catch (Exception e)
            {
                var m = e.Message;
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Computes every cell of the CIE 190 table: rows are the DefaultReflections of UGRResults,
        /// crosswise first and endwise after, columns its DefaultDimensions (X, Y in units of H).
        /// The table is handed on through UGRResults.
        /// </summary>
        public bool Compute_CIE190()
        {
            //Check if Intensity Distribution exists
            if (IntensityDistribution == null)
            {
                return false;
            }
            int reflectioncount = UGRResults.DefaultReflections.Length;
            double[,] table = new double[2 * reflectioncount, UGRResults.DefaultDimensions.Length];
            for (int row = 0; row < table.GetLength(0); row++)
            {
                double[] reflections = UGRResults.DefaultReflections[row % reflectioncount];
                ViewingDirection vd = row < reflectioncount ? ViewingDirection.Crosswise : ViewingDirection.Endwise;
                for (int column = 0; column < table.GetLength(1); column++)
                {
                    int[] dimensions = UGRResults.DefaultDimensions[column];
                    table[row, column] = Compute_CIE190(dimensions[0], dimensions[1], reflections[0], reflections[1], reflections[2], vd);
                }
            }
            UGRResults = new UGRResults(IntensityDistribution.LampFlux, table, false);
            return table.Cast<double>().All(ugr => !double.IsNaN(ugr));
        }

        /// <summary>
        /// UGR = 8·(log10 Σ − log10 E_ind) of one room X·H × Y·H with the luminaires on a 1H grid at
        /// H = 2 m above the eye, per 1000 lm of lamp flux; NaN when it cannot be computed.
        /// </summary>
        private double Compute_CIE190(int xd, int yd, double RC, double Rw, double Rf, ViewingDirection vd)
        {
            double ugr = double.NaN;

            try
            {
                //Computing UGR

                //Width and length of cells in standard room
                double cellWidth = 2.0;
                double cellLength = 1.0;

                //Lumens for computation - standard value 1000lm!!!
                double lumens = 1000;
                
                // Everything is scaled to 1000 lm of lamp flux; UGRResults adds the correction
                // 8·log10(Φ/1000) for the luminaire's lamp flux.
                double correctionf = lumens / IntensityDistribution.LampFlux;

                // Flux expressed in units of 1000 lm of lamp flux.
                double lf = IntensityDistribution.TotalFlux / 1000.0 * correctionf;

                double downflux = lf * IntensityDistribution.DownwardFluxFraction;

                double upflux = lf - downflux;

                double f40 = IntensityDistribution.InterpolatePartialFlux(40);
                double f50 = IntensityDistribution.InterpolatePartialFlux(50);
                // fp50 is the flux in the 40 to 50 degree zone only, found as the difference of
                // two cumulative partial fluxes; fp80 below is formed the same way for 70 to 80
                // degrees.
                double fp50 = f50 - f40;

                double f60 = IntensityDistribution.InterpolatePartialFlux(60);

                double f70 = IntensityDistribution.InterpolatePartialFlux(70);
                double f80 = IntensityDistribution.InterpolatePartialFlux(80);
                double fp80 = f80 - f70;

                double f90 = IntensityDistribution.InterpolatePartialFlux(90);


                // Luminaire flux split into four zones; the 0.13 and 0.547 weights take part of
                // the next zone's flux, and each result is paired with the matching Fgl geometric
                // factor.
                double Flum1 = f40 + 0.13 * fp50;
                double Flum2 = f60;
                double Flum3 = f70 + 0.547 * fp80;
                double Flum4 = f90;

                // First() throws when no row matches the room, and the catch below then turns that
                // into NaN.
                var gfs = from gfd in CIE190.GeometricFactorsData.Cast<GeometricFactorsData>() where ((gfd.XDimension == xd) && (gfd.YDimension == yd)) select gfd;

                double Fgl1 = gfs.First().Fgl1;
                double Fgl2 = gfs.First().Fgl2;
                double Fgl3 = gfs.First().Fgl3;
                double Fgl4 = gfs.First().Fgl4;

                double A = Flum1 * Fgl1 + Flum2 * Fgl2 + Flum3 * Fgl3 + Flum4 * Fgl4;
                
                var pfs = IntensityDistribution.PartialFluxes;

                var zfs = IntensityDistribution.ZonalFluxes;

                // Neighbouring zonal fluxes are summed in pairs, e.g. 36 zones become 18; with an
                // odd count the last zone is dropped.
                double[] zps = new double[zfs.Length / 2];

                for (int i = 0; i < zps.Length; i++)
                {
                    zps[i] = zfs[i * 2] + zfs[i * 2 + 1];
                }

                double UpwardF = A * correctionf / lumens;

                double DownwardF = downflux - UpwardF;

                double SidewardF = upflux;

                // The lookup compares doubles with ==, so RC, Rw and Rf must be exactly the stored
                // table values or First() throws.
                var tfs = from tfv in CIE190.TransferFactorValues.Cast<TransferFactorValue>() where ((tfv.XDimension == xd) && (tfv.YDimension == yd) && (tfv.RC == RC) && (tfv.RW == Rw) && (tfv.RR == Rf)) select tfv;

                double F_TFW = tfs.First().F_TFW;
                double F_TWW = tfs.First().F_TWW;
                double F_TCW = tfs.First().F_TCW;

                double Ftot = UpwardF * F_TFW + DownwardF * F_TWW + SidewardF * F_TCW;

                var bs = from iid in CIE190.IlluminanceCalculationData.Cast<IndirectIlluminanceData>() where ((iid.XDimension == xd) && (iid.YDimension == yd)) select iid;

                double B = bs.First().B;

                double Eindir = Ftot * B;
                
                double XMirrorArea = Luminaire.Width * Luminaire.Length;
                double YMirrorArea = Luminaire.Length * Luminaire.Height;
                double ZMirrorArea = Luminaire.Width * Luminaire.Height;

                // With 1 H of 2.0 m this is H = 2 m, the vertical distance in the dl and delta
                // formulas.
                double offset = cellLength * cellWidth;

                // X luminaires across, halved because only one half across the room is sampled,
                // and Y along the viewing direction.
                int cellsX = (int)(xd / cellLength);
                cellsX = cellsX / 2;
                int cellsY = (int)(yd / cellLength);
                
                double[,] cellvalue = new double[cellsX, cellsY];

                for (int dx = 0; dx < cellsX; dx++)
                {
                    for (int dy = 0; dy < cellsY; dy++)
                    {
                        double dxp = (0.5 + dx) * cellLength;
                        double dyp = (0.5 + dy) * cellLength;

                        double dx2 = dxp * cellWidth;
                        double dy2 = dyp * cellWidth;

                        double dl = Math.Sqrt(offset * offset + dx2 * dx2 + dy2 * dy2);

                        // cd is the azimuth from the x axis and ed its complement; the viewing
                        // direction decides which one becomes gamma.
                        double cd = Trigonometry.Degree(Math.Atan2(dy2, dx2));
                        double ed = 90.0 - Trigonometry.Degree(Math.Atan2(dy2, dx2));

                        double gamma = ed;
                        switch (vd)
                        {
                            case ViewingDirection.Endwise:
                                gamma = ed;
                                break;
                            case ViewingDirection.Crosswise:
                                gamma = cd;
                                break;
                        }

                        // delta is the angle from the vertical, e.g. a horizontal distance of 0.5
                        // at offset 0.5 gives 45 degrees.
                        double delta = Trigonometry.Degree(Math.Atan2(Math.Sqrt(dx2 * dx2 + dy2 * dy2), offset));

                        double cosA = offset / dl;
                        double cosB = dx2 / dl;
                        double cosC = dy2 / dl;

                        // Projected luminous area as seen from the direction cosines: crosswise
                        // the Length (C0) lies sideways, so the Length × Height face is seen along
                        // the line of sight (cosC) and the end face sideways (cosB); XC2 swaps
                        // the side faces for the endwise view.
                        double XC1 = XMirrorArea * cosA + YMirrorArea * cosC + ZMirrorArea * cosB;
                        double XC2 = XMirrorArea * cosA + YMirrorArea * cosB + ZMirrorArea * cosC;
                        
                        double XC = XC1;
                        switch (vd)
                        {
                            case ViewingDirection.Endwise:
                                XC = XC2;
                                break;
                            case ViewingDirection.Crosswise:
                                XC = XC1;
                                break;
                        }
                        // dy2 is never 0, because dy starts at 0.5 cells, so these ratios stay
                        // finite.
                        double xd1 = cellWidth / dy2;
                        double xb1 = dx2 / dy2;
                        double PI1 = PositionIndex.GetPositionIndex(xd1, xb1);

                        // A NaN position index makes E1 NaN, and the branch below leaves such a
                        // cell at 0 so the cell adds nothing.
                        double E1 = Math.PI / ((4 * PI1 * PI1) * (dl * dl));

                        if ((double.IsNaN(PI1)) || (double.IsNaN(E1)))
                        {

                        }
                        else
                        {                            
                            // This sets bilinear interpolation on the shared distribution, and it
                            // stays set after this method returns.
                            IntensityDistribution.InterpolationFunction = SpatialInterpolation.Bilinear;
                            double Icell = IntensityDistribution.Interpolate(gamma, delta) * correctionf;

                            double Econd = E1 * Icell * Icell / XC;

                            cellvalue[dx, dy] = Econd;
                        }                        
                    }
                }

                double smallestE = 0;
                for (int i = 0; i < cellsX; i++)
                {
                    for (int j = 0; j < cellsY; j++)
                    {
                        // The factor 2 restores the mirrored half of the room that the halved
                        // cellsX left out.
                        smallestE += 2 * cellvalue[i, j];
                    }
                }

                // Log10 of 0 gives negative infinity, which happens when every cell was skipped.
                double tempugr = Math.Log10(smallestE);
                double tempugrb = Math.Log10(Eindir);

                ugr = 8.0 * (tempugr - tempugrb);
            }
            catch(Exception e)
            {
                var mess = e.Message;
                ugr = double.NaN;
            }
            return ugr;
        }
    }
}
