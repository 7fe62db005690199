/*
 * Computes regular grids of luminaire positions in a room and places luminaires on them. The LiTG
 * overloads all reach one private grid builder, which returns points at height lph; a base
 * luminaire is then cloned for each point and moved there. The overload without m and n takes the
 * grid size and the wall distances from LiTGArrangementData for the room index. CIE190Arrangement
 * builds its grid directly. Positions are measured from the coordinate origin, not from
 * room.Position.
 */
using System;
using System.Collections.Generic;
using Photometry.Distribution;

namespace Photometry.Raytracing
{
    public static class LuminairePositioning
    {
        public static List<Luminaire> LiTGArrangement(Room room, double lph, Luminaire baseluminaire, int m, int n, double x0 = 0, double y0 = 0)
        {
            
            List<Point> positions = LiTGArrangement(room,  lph, m, n, x0,  y0);
            List<Luminaire> retrofitarray = new List<Luminaire>();
            foreach (var point in positions)
            {
                // Clone copies Width, Length, Height and Distribution. Setting Position then
                // rebuilds the clone's surface at the point and keeps its axes.
                Luminaire fitting = baseluminaire.Clone();
                fitting.Position = point;
                retrofitarray.Add(fitting);
            }
            return retrofitarray;
        }
        private static List<Point> LiTGArrangement(Room room, double lph, int m, int n, double x0 = 0, double y0 = 0)
        {
            List<Point> positions = new List<Point>();
            try
            {
                // By default each side is split into equal cells with one luminaire at the centre
                // of each: Width 10 with m 4 gives x at 1.25, 3.75, 6.25 and 8.75.
                double deltax = room.Width / m;
                double deltay = room.Length / n;
                double u = deltax / 2;
                double v = deltay / 2;
                // With offsets, x0 and y0 become the wall distances and the remaining span is
                // shared over m-1 gaps; a single row or column keeps no gap.
                if (x0 != 0 || y0 != 0)
                {
                    // Once either offset is non-zero, both are used as wall distances. So x0 = 1
                    // with y0 = 0 puts the end rows on the y walls. Width 10, x0 1 and m 3 give a
                    // spacing of 4 and x at 1, 5 and 9.
                    u = x0;
                    v = y0;
                    deltax = m > 1 ? (room.Width - 2 * u) / (m - 1) : 0;
                    deltay = n > 1 ? (room.Length - 2 * v) / (n - 1) : 0;
                }
                // Points are added column by column: i runs over x and, for each i, j runs over y.
                for (int i = 0; i < m; i++)
                {
                    for (int j = 0; j < n; j++)
                    {
                        double x = u + i * deltax;
                        double y = v + j * deltay;
                        Point u0 = new Point(x, y, lph);
                        positions.Add(u0);
                    }
                }
            }
            catch (Exception ex)
            {
                string en = ex.Message;
            }
            return positions;
        }


        public static List<Luminaire> LiTGArrangement(Room room, IntensityDistribution distribution, int m, int n, double x0 = 0, double y0 = 0)
        {
            List<Luminaire> luminaires = null;
            try
            {
                // The height comes from room.Lph; if anything throws, null is returned instead of
                // a list.
                double lph = room.Lph;
                 luminaires = LiTGArrangement(room, lph, distribution, m, n, x0, y0);

            }
            catch (Exception ex)
            {
                string en = ex.Message;
            }
            return luminaires;


        }
        public static List<Luminaire> LiTGArrangement(Room room, double lph, IntensityDistribution distribution, int m, int n, double x0 = 0, double y0 = 0)
        {
            List<Luminaire> luminaires = new List<Luminaire>();
            try
            {
                // The base luminaire has no set dimensions, so Clone reads Width and Length lazily
                // from its unit surface axes.
                Luminaire fitting = new Luminaire(new Point(), distribution);
                luminaires = LiTGArrangement(room, lph, fitting, m, n, x0, y0);
                
            }
            catch (Exception ex)
            {
                string en = ex.Message;
            }
            return luminaires;
        }


        /// <summary>
        /// Places the m × n luminaires of the LiTG row nearest to the room index, with the wall
        /// distances x1_h·h and y1_h·h.
        /// </summary>
        public static List<Luminaire> LiTGArrangement(Room room, IntensityDistribution distribution)
        {
            // x1_h and y1_h are scaled by room.h, which returns room.Lph.
            LiTGArrangementData data = LiTGArrangementData.GetData(room.k);
            return LiTGArrangement(room, distribution, data.m, data.n, data.x1_h * room.h, data.y1_h * room.h);
        }
        public static List<Luminaire> CIE190Arrangement(int x_h, int y_h, IntensityDistribution distribution, double RSH = 1, double H = 2)
        {
            List<Luminaire> luminaires = new List<Luminaire>();
            // The counts truncate: x_h 4 with RSH 1.5 gives 2 columns. Each position is (i + 0.5)
            // * RSH scaled by H, so x_h 4, RSH 1 and H 2 give x at 1, 3, 5 and 7, at height H.
            int xcount = (int)(x_h / RSH);
            int ycount = (int)(y_h / RSH);
            try
            {
                for (int i = 0; i < xcount; i++)
                {
                    for (int j = 0; j < ycount; j++)
                    {
                        double x = (i + 0.5d) * RSH;
                        double y = (j + 0.5d) * RSH;
                        double xL = x * H;
                        double yL = y * H;
                        Luminaire luminaire = new Luminaire(new Point(xL, yL, H), distribution);
                        luminaires.Add(luminaire);
                    }
                }
            }
            catch (Exception ex)
            {
                string en = ex.Message;
            }
            return luminaires;
        }



    }
}
