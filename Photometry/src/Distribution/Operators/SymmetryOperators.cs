/*
 * Averages or expands azimuth planes according to a symmetry type. The distribution overload first
 * rebuilds a symmetric input as no symmetry, then calls the array overload with the target
 * symmetry. That overload lists, for each output plane, the source planes the symmetry makes
 * equal, and merges them per polar angle by mean, maximum or minimum. ManageSymmetry goes the
 * other way: when there are fewer stored planes than the full azimuth count, FillFullDataArray
 * copies each stored plane to every full position it stands for.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Photometry.Distribution.Operators
{
    public class SymmetryOperators
    {
        /// <summary>
        /// A symmetric input is first expanded to no symmetry, so the new symmetry is averaged from
        /// full plane data. The lamp flux and the light output ratio are carried over. Returns null on any
        /// exception.
        /// </summary>
        public static IntensityDistribution Symmetrize(IntensityDistribution unsymmetricdistribution, Symmetries symmetry)
        {
            IntensityDistribution result = null;
            try
            {
                if (unsymmetricdistribution.Symmetry != Symmetries.NoSymmetry)
                {
                    // Built from all full angles with NoSymmetry, so the array overload's identity
                    // mapping copies row i of DIntensities to plane i.
                    CircularAngleList uanl = new CircularAngleList(unsymmetricdistribution.AzimuthAngles.FullAngles.ToArray(), Symmetries.NoSymmetry, true);
                    AngleList pl = new AngleList(unsymmetricdistribution.PolarAngles.ToArray());                    
                    double[,] uintensities = Symmetrize(unsymmetricdistribution.DIntensities, uanl, Symmetries.NoSymmetry, CPlaneCorrection.Mean);
                    unsymmetricdistribution = new IntensityDistribution(unsymmetricdistribution.System, uanl, pl, uintensities, unsymmetricdistribution.LampFlux, unsymmetricdistribution.LightOutputRatio, Symmetries.NoSymmetry);
                }
                
                // The target list is built from the full angles with the target symmetry, and its
                // Count sets how many output planes are merged.
                CircularAngleList anl = new CircularAngleList(unsymmetricdistribution.AzimuthAngles.FullAngles.ToArray(), symmetry, true);
                AngleList pll = new AngleList(unsymmetricdistribution.PolarAngles.ToArray());
                // Mean is passed explicitly, since this overload takes no merge method.
                double[,] intensities = Symmetrize(unsymmetricdistribution.DIntensities, anl, symmetry, CPlaneCorrection.Mean);
                result = new IntensityDistribution(unsymmetricdistribution.System, anl, pll, intensities, unsymmetricdistribution.LampFlux, unsymmetricdistribution.LightOutputRatio, symmetry);    
            }
            catch(Exception e)
            {
                string mess = e.Message;
            }
            return result;
        }

        public static double[,] Symmetrize(double[,] intensities, CircularAngleList azimuthangles, Symmetries symmetry, CPlaneCorrection mergealgorithm = CPlaneCorrection.Mean)
        {
            // Sized by the symmetric list's Count, while mapped indices run up to FullCount, so
            // intensities must hold every full plane.
            double[,] result = new double[azimuthangles.Count, intensities.GetLength(1)];
            try
            {
                List<int>[] mapping = new List<int>[azimuthangles.Count];
                int fullcount = azimuthangles.FullCount;
                // These index sums treat the full planes as evenly spaced, so index halffullcount
                // is C180 and quarterfullcount is C90; for example, 24 planes give 12 and 6.
                int halffullcount = azimuthangles.FullCount / 2;
                int quarterfullcount = azimuthangles.FullCount / 4;
                for (int i = 0; i < mapping.GetLength(0); i++)
                {
                    mapping[i] = new List<int>();
                    switch (symmetry)
                    {
                        case Symmetries.NoSymmetry:
                            mapping[i].Add(i);
                            break;
                        // Every output plane merges all full planes, so each polar angle gets one
                        // value across the whole distribution.
                        case Symmetries.Rotational:                    
                            for (int j = 0; j < fullcount; j++)
                            {
                                mapping[i].Add(j);
                            } 
                            break;
                        // Plane i pairs with fullcount - i, its mirror across C0-C180. With 24
                        // planes at 15 degrees, i = 2 (30) pairs with 22 (330), while C0 and C180
                        // stand alone.
                        case Symmetries.C0_C180:                    
                            mapping[i].Add(i);
                            if ((azimuthangles[i] != 0.0) && (azimuthangles[i] != 180.0))
                                mapping[i].Add(fullcount - i);
                            break;
                        // Output i reads the plane at i + quarterfullcount and its mirror across
                        // C90-C270. With 24 planes, i = 1 gives 7 and (24 - 1 + 6) % 24 = 5, that
                        // is 105 and 75 degrees. Only the first is taken when angle i is 90 or
                        // 270.
                        case Symmetries.C90_C270:                    
                            mapping[i].Add(i + quarterfullcount);
                            if ((azimuthangles.Angles[i] != 90.0) && (azimuthangles.Angles[i] != 270.0))
                            {
                                var newindex = fullcount - i + quarterfullcount;
                                newindex = newindex % fullcount;
                                mapping[i].Add(newindex);
                            }
                            break;
                        // Four quadrants merge here. With 24 planes, i = 2 gives 2, 10, 14 and 22
                        // (30, 150, 210 and 330 degrees); angle 0 gives i and 12, and angle 90
                        // gives i and 18.
                        case Symmetries.C0_C180_AND_C90_C270:                    
                            mapping[i].Add(i);
                            if (azimuthangles[i] == 0.0)
                                mapping[i].Add(halffullcount);
                            else if (azimuthangles[i] == 90.0)
                                mapping[i].Add(halffullcount + quarterfullcount);
                            else
                            {
                                mapping[i].Add(halffullcount - i);
                                mapping[i].Add(halffullcount + i);
                                mapping[i].Add(fullcount - i);
                            }
                            break;
                    }
                }
                for (int i = 0; i < result.GetLength(0); i++)
                {
                    var tempmapping = mapping[i];
                    for (int j = 0; j < result.GetLength(1); j++)
                    {                        
                        List<double> newmapping = new List<double>();
                        // Gathers the values of all mapped planes at polar index j.
                        for (int k = 0; k < tempmapping.Count; k++)
                        {
                            var mappedindex = tempmapping[k];
                            newmapping.Add(intensities[mappedindex, j]);
                        }
                        double mergedvalue = 0.0;
                        // For the values 100, 110, 90 and 100, Mean gives 100, Maximum gives 110
                        // and Minimum gives 90. Any other CPlaneCorrection value leaves 0.0.
                        switch (mergealgorithm)
                        {
                            case CPlaneCorrection.Mean:
                                mergedvalue = newmapping.Sum() / newmapping.Count;
                                break;
                            case CPlaneCorrection.Maximum:
                                mergedvalue = newmapping.Max();
                                break;
                            case CPlaneCorrection.Minimum:
                                mergedvalue = newmapping.Min();
                                break;
                        }
                        result[i, j] = mergedvalue;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception, such as a mapped index past the array, ends the loops and returns
                // the array with the remaining entries still 0.
                string mess = e.Message;
            }            
            return result;
        }

        public static double[,] ManageSymmetry(CircularAngleList azimuthangles, double[,] intensities)
        {
            // Equal counts mean the array already holds every full plane, and the same array
            // object is returned.
            if (azimuthangles.FullCount != intensities.GetLength(0))
                return FillFullDataArray(azimuthangles, intensities);
            return intensities;
        }

        private static double[,] FillFullDataArray(CircularAngleList azimuthangles, double[,] intensities)
        {
            // Same test as ManageSymmetry, so an array that already holds every full plane is
            // returned as it is.
            if (azimuthangles.FullCount != intensities.GetLength(0))
            {
                Symmetries symmetry = azimuthangles.Symmetry;
                double[,] result = new double[azimuthangles.FullCount, intensities.GetLength(1)];
                try
                {
                    // mapping[k] names the stored row that full plane k copies. Entries no case
                    // sets stay 0 and copy row 0.
                    int[] mapping = new int[azimuthangles.FullCount];
                    int fullcount = azimuthangles.FullCount;
                    int halffullcount = fullcount / 2;
                    // C90 stands at its own index, which on an uneven grid is not a quarter of the planes.
                    int quarterfullcount = azimuthangles.FullAngles.IndexOf(90);
                    int anglestepamount = (intensities.GetLength(0) - 1) / 2;
                    switch (symmetry)
                    {
                        // Every full plane copies stored row 0.
                        case Symmetries.Rotational:
                            for (int i = 0; i < mapping.Length; i++)
                            {
                                mapping[i] = 0;
                            }
                            break;
                        // Row i fills plane i and, for i > 0, plane fullcount - i. With 24 full
                        // planes and 13 stored rows, row 1 fills 1 and 23, and row 12 fills 12
                        // twice.
                        case Symmetries.C0_C180:
                            for (int i = 0; i < intensities.GetLength(0); i++)
                            {
                                mapping[i] = i;
                                if (i > 0)
                                    mapping[fullcount - i] = i;
                            }
                            break;
                        // Row i fills the planes i steps either side of C90, wrapping below zero.
                        // With 24 planes and C90 at 6, row 3 fills 9 and 3, and row 12 fills 18
                        // and -6 + 24 = 18.
                        case Symmetries.C90_C270:
                            for (int i = 0; i < intensities.GetLength(0); i++)
                            {
                                var index1 = quarterfullcount + i;
                                var index2 = quarterfullcount - i;
                                mapping[index1] = i;
                                if (index2 < 0)
                                    index2 += fullcount;
                                mapping[index2] = i;
                            }
                            break;
                        // Row i fills i, halffullcount - i, halffullcount + i and, for i > 0,
                        // fullcount - i. With 24 planes, row 2 fills 2, 10, 14 and 22, and row 6
                        // fills 6 and 18.
                        case Symmetries.C0_C180_AND_C90_C270:
                            for (int i = 0; i < intensities.GetLength(0); i++)
                            {
                                mapping[i] = i;
                                mapping[halffullcount - i] = i;
                                mapping[halffullcount + i] = i;
                                if ((fullcount - i) < fullcount)
                                    mapping[fullcount - i] = i;
                            }
                            break;
                        case Symmetries.NoSymmetry:
                            break;
                    }
                    double[] newaa = new double[azimuthangles.Count];
                    for (int i = 0; i < azimuthangles.Count; i++)
                    {
                        newaa[i] = azimuthangles.Angles[mapping[i]];
                    }
                    // Each full plane copies every polar value of its mapped stored row.
                    for (int i = 0; i < azimuthangles.FullCount ; i++)
                    {
                        for (int j = 0; j < intensities.GetLength(1); j++)
                        {
                            result[i, j] = intensities[mapping[i], j];
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception returns the partly filled array, with uncopied planes still at
                    // 0.
                    string mess = e.Message;
                }
                return result;
            }
            return intensities;
        }
    }
}
