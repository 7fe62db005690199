using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Photometry;
using Photometry.Utilities;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Raytracing Elementklasse
    /// -------- Mögliche Strain --------
    /// GM (GeometricMultiplicator)
    /// IV (Interreflection Value)
    /// LiTG (Lichttransmissionsgrade)
    /// RI (Raumindex)
    /// -------- Gebäudetypen
    /// ALL (Allgemein)
    /// RH (RH: Rechteckiger Raum - horizontal - alle Reflexionen horizontal aus dem Raum)
    /// RW (RW: Rechteckiger Raum - der Längere Raum - bei nur zwei einander gegenüberliegenden Wänden)
    /// RU (RU: Rechteckiger Raum - der Längere Raum - bei einer Fensterfront entlang des unteren Raumendes - ohne Dachflächen)
    /// DD (DD: Dachfenster-Raum)
    /// SF (SF: Shed-Dachfenster-Raum)
    /// RF (RF: Raum mit einer Fensterfront, horizontaler Blickrichtung und zwei Fensterflächen im Raum.)
    /// --------- Targets
    /// CAN (Canvass)
    /// WPL (Working Plane)
    /// CEI (Ceiling)
    /// FLO (Floor)
    /// WAL (Wall)
    /// </summary>
    public struct GeometricMultiplicator
    {
        public double k {get;set;}
        public double SHR { get; set; }
        public double GML1 { get; set; }
        public double GML2 { get; set; }
        public double GML3 { get; set; }
        public double GML4 { get; set; }
    }

    public struct GeometricMultiplicatorSuspended
    {
        public double k {get;set;}
        public double SHR { get; set; }
        public double GMU1 { get; set; }
        public double GMU2 { get; set; }
        public double GMU3 { get; set; }
        public double GMU4 { get; set; }
    }

    public struct InterreflexionValue
    {
        public double k { get; set; }
        public double RC { get; set; }
        public double RW { get; set; }
        public double RF { get; set; }
        public double TF_CF { get; set; }
        public double TF_WF { get; set; }
        public double TF_FF { get; set; }

    }

    public struct InterreflexionValueSuspended
    {
        public double k { get; set; }
        public double RC { get; set; }
        public double RW { get; set; }
        public double RF { get; set; }
        public double TF_CF { get; set; }
        public double TF_SF { get; set; }
        public double TF_WF { get; set; }
        public double TF_FF { get; set; }
    }

    /// <summary>
    /// LiTG Arrangement-Daten, abhängig vom Raumindex k
    /// b: Normreflektionsgrad der rechten, linken, vorderen, hinteren, unteren oder oberen Wand
    /// x1: Sekundärreflektionsgrad der Decke
    /// m: der beidseitig des Raumkoordinatenmittelpunkts (der Mitte der Wandendfläche auf dem Boden) nächstgelegenen parallel zum Boden liegenden Zeilen im Raumkoordinatennetz
    /// a: Teilreflektionsgrad der Rückwand
    /// y1: der Sekundärreflektionsgrad des Bodens
    /// n: der beidseitig des Raumkoordinatenmittelpunktes bzw. der Stirnwand-Symetrieebene nächstgelegenen parallel zum Fußboden liegenden Reihen des Raumkoordinatenmittelpunktes.
    /// </summary>
    public struct LiTGArrangementData
    {
        public double k;
        public double b_h;
        public double x1_h;
        public int m;
        public double a_h;
        public double y1_h;
        public int n;

        /// <summary>
        /// Picks the table row whose k is nearest to the requested room index, so values are never
        /// interpolated. For example, k = 1.1 is 0.1 from 1.0 and 0.15 from 1.25, so the 1.0 row is
        /// returned; any k above 5.0 gets the 5.0 row.
        /// </summary>
        public static LiTGArrangementData GetData(double k)
        {
            // Start from the first row so a value is still returned when the branch below does not
            // replace it.
            LiTGArrangementData result = LiTGArrangementData.kvalues.First();

            List<double> k_diff = new List<double>();

            for (int i = 0; i < LiTGArrangementData.kvalues.Length;i++)
            {
                // Distances are taken in table order, so a position in k_diff is also a position
                // in kvalues.
                k_diff.Add( Math.Abs((LiTGArrangementData.kvalues[i].k - k)) );
                
            }

            double min_kdiff = k_diff.Min();
            int index = 0;
            index = k_diff.GetIndex(min_kdiff);

            if (min_kdiff >= 0 && index < LiTGArrangementData.kvalues.Length)
            { 
                result = LiTGArrangementData.kvalues[index];
            }
            else
            {
                Debugger.Break();
            }

            return result;
        }

        /// <summary>
        /// Rows are ordered by ascending k. GetData searches every row, so the lookup does not
        /// depend on this order, but the nearest-row reading assumes distinct k values.
        /// </summary>
        public static LiTGArrangementData[] kvalues = new LiTGArrangementData[]
        {
            new LiTGArrangementData() { k = 0.6, b_h= 0.975, x1_h=0.488, m=  1, a_h= 1.560, y1_h=0.330, n= 2 } ,
            new LiTGArrangementData() { k = 0.8, b_h= 1.300, x1_h=0.300, m=  2, a_h= 2.080, y1_h=0.525, n= 2 } ,
            new LiTGArrangementData() { k = 1.0, b_h= 1.625, x1_h=0.400, m=  2, a_h= 2.600, y1_h=0.400, n= 3 } ,
            new LiTGArrangementData() { k = 1.25, b_h= 2.031, x1_h=0.500, m=  2, a_h= 3.250, y1_h=0.425, n= 4 } ,
            new LiTGArrangementData() { k = 1.5, b_h= 2.438, x1_h=0.419, m=  3, a_h= 3.900, y1_h=0.525, n= 4 } ,
            new LiTGArrangementData() { k= 2.0, b_h= 3.250, x1_h=0.525, m=  3, a_h= 5.200, y1_h=0.500, n= 5 } ,
            new LiTGArrangementData() { k= 2.5, b_h= 4.063, x1_h=0.531, m=  4, a_h= 6.500, y1_h=0.475, n= 7 } ,
            new LiTGArrangementData() { k= 3.0, b_h= 4.875, x1_h=0.538, m=  5, a_h= 7.800, y1_h=0.575, n= 8 } ,
            new LiTGArrangementData() { k = 4.0, b_h= 6.500, x1_h=0.475, m=  7, a_h= 10.400, y1_h=0.565, n= 10 } ,
            new LiTGArrangementData() { k= 5.0, b_h= 8.125, x1_h=0.563, m=  8, a_h= 13.000, y1_h=0.500, n= 13 }
        };
    }

    public class RasterCalculation
    {
        /// <summary>
        /// Berechnung des Rasters nach DIN EN 12464-1
        /// </summary>
        /// <param name="face">Fläche</param>
        /// <param name="parameters">keine Parameter</param>
        /// <returns>Raster</returns>
        public static Point[,] Calc12464Raster(Surface face, object[] parameters)
        {
            if (face.Points.Count == 0)
                Debugger.Break();

            Vector s = new Vector((Point)face.MinVector, (Point)face.MaxVector);

            //Anzahl Punkte Raster berechnen
            double a = 0;
            int index = 0;

            //Erste Länge ungleich 0
            for (int i = 0; i < s.Dimensions; i++)
                if (s[i] != 0)
                {
                    a = s[i];
                    index = i;
                    break;
                }

            //Zweite Länge ungleich 0
            double b = 0;
            for (int i = index + 1; i < s.Dimensions; i++)
                if (s[i] != 0)
                {
                    b = s[i];
                    break;
                }

            //Dimension mit Länge 0 ermitteln
            int ignoreindex = ThreeDtoTwoD(s, out a, out b);
            if (ignoreindex < 0)
                Debugger.Break();

            //Längere Seite
            double X = Math.Max(a, b);

            //Kürzere Seite
            double Y = Math.Min(a, b);
            
            double x=1;
            double y=1;
            double na = 1;
            double nb = 1;

            if (a > b)
            { X = a; Y = b; }
            else
            { X = b; Y = a; }

            //Aufteilung der longer side
            if (X / Y < 2)
                x = X;
            else
                x = Y;

            //Anzahl zu logarithmieren
            na = 0.2 * Math.Pow(5, Math.Log10(x));

            //Anzahl besitzt eine Nachkommastelle - Anzahl muss ganze Zahl sein für BSP!
            // The count runs along the whole longer side X, also when the spacing comes from Y.
            na = Math.Round(X / na, 0);

            //Aufteilung der shorter side
            y = Y;

            // The same rule as for the longer side. For example, y = 4 gives log10(4) ≈ 0.602 and
            // 5^0.602 ≈ 2.63. That yields a spacing of ≈ 0.526 and round(4 / 0.526) = 8 points.
            nb = 0.2 * Math.Pow(5, Math.Log10(y));

            //Anzahl besitzt eine Nachkommastelle - Anzahl muss ganze Zahl sein für BSP!
            nb = Math.Round(y / nb, 0);

            // The first index runs along the longer side X and the second along the shorter side
            // Y.
            Point[,] result = new Point[(int)na, (int)nb];

            for (int i = 0; i < na; i++)
                for (int j = 0; j < nb; j++)
                {
                    // Each point sits in the centre of its cell, half a spacing in from the edge.
                    // For example, X = 4 with na = 8 gives points at 0.25, 0.75, ..., 3.75.
                    double jx = X / na / 2;
                    double jy = Y / nb / 2;

                    jx += i * (X / na);
                    jy += j * (Y / nb);

                    
                    // Coordinates are measured from the surface's minimum corner; the longer side
                    // stays on the axis it lies on.
                    Point onface = a >= b ? TwoDtoThreeD(jx, jy, ignoreindex) : TwoDtoThreeD(jy, jx, ignoreindex);
                    result[i, j] = onface + face.MinVector;
                }
         
            return result;
        }

        /// <summary>
        /// Returns the index of the single zero component of the extent vector and the other two
        /// components as x and y. Two or more zero components give -1 with x = y = 0. If no
        /// component is zero, index stays 0 and Y, Z are returned.
        /// </summary>
        private static int ThreeDtoTwoD(Vector vector, out double x, out double y)
        {
            int index = 0;

            bool found1 = false;
            bool found2 = false;

            for (int i = 0; i < vector.Dimensions; i++)
            {
                if (vector[i] == 0)
                    if (found1)
                        found2 = true;
                    else
                    {
                        index = i;
                        found1 = true;
                    }
            }

            if (found2)
            {
                x = 0;
                y = 0;
                return -1;
            }

            switch (index)
            {
                case 0: x = vector.Y; y = vector.Z; break;
                case 1: x = vector.X; y = vector.Z; break;
                case 2: x = vector.X; y = vector.Y; break;
                default: Debugger.Break(); x = 0; y = 0; break;
            }

            return index;
        }
        /// <summary>
        /// Inverse of ThreeDtoTwoD: puts x and y back on the two kept axes. For any index other
        /// than 0 to 2, the default Point is returned.
        /// </summary>
        private static Point TwoDtoThreeD(double x, double y, int ignoreindex)
        {
            Point result = new Point();

            switch (ignoreindex)
            {
                case 0: result = new Point(0, x, y); break;
                case 1: result = new Point(x, 0, y); break;
                case 2: result = new Point(x, y, 0); break;
            }

            return result;
        }
        /// <summary>
        /// Berechnung des Raster für das Lichttransmissionsgradverfahren
        /// </summary>
        /// <param name="face">Fläche</param>
        /// <param name="parameters">Optional Parameter: int number rows/zeilen</param>
        /// <returns>Raster</returns>
        public static Point[,] CalcLiTGRaster(Surface face, object[] parameters)
        {
            // Default of 20 rows along v, used when no parameter is passed. A single int parameter
            // overrides it.
            int number_rows = 20;

            if (parameters != null)
            {
                //Wenn ein Parameter gesetzt ist
                if (parameters.Length == 1)
                {
                    //Wenn das erste optionale Parameter eine Integer zahl ist
                    if (parameters[0] is int)
                        number_rows = (int)parameters[0];
                    else
                        Debugger.Break(); // Dann gibt es einen Fehler
                }
                else
                {
                    Debugger.Break(); // Wenn es einen Optionalen Parameter ist, aber die anzahl der Optionalen Parameter ungleich 1 ist, dann auch ein Fehler
                }
            }

            Vector BY;
            Vector AX = face.v;
            Vector BX = face.u;
            Vector AY;

            AY = AX / number_rows;
            BY = AY / 2;

            // The column count along u is chosen so the column spacing is close to the row
            // spacing, which keeps cells roughly square. For example, |v| = 3 with 20 rows gives
            // 0.15; |u| = 6 then gives 40 columns.
            int i = (int)Math.Round(BX.Length / AY.Length);

            Vector AloX = BX / i;
            Vector BloX = AloX / 2;

            Point[,] result = new Point[i, number_rows];


            for (int h = 0; h < result.GetLength(0); h++)
                for (int j = 0; j < result.GetLength(1); j++)
                {
                    // Points are centred in their cells and offset from the surface origin along u
                    // and v, so they lie on the surface itself.
                    result[h, j] = (Point)(face.Origin + BloX + BY + h * AloX + j * AY);
                }

            return result;
        }

        /// <summary>
        /// Berechnung des Norm-Raster
        /// </summary>
        /// <param name="face">Fläche</param>
        /// <param name="parameters">int Anzahl Zeilen, int Anzahl Spalten</param>
        /// <returns>Raster</returns>
        public static Point[,] CalcRaster(Surface face, object[] parameters)
        {
            // Both parameters are required and must be boxed ints. A null array, a short array or
            // another type makes these casts throw.
            int number_rows = (int)parameters[0];
            int number_columns = (int)parameters[1];

            Vector AX;
            Vector BX = face.u / number_columns;
            Vector BY = BX / 2;
            Vector AY;
            
            // Rows follow v and columns follow u, the reverse index order of CalcLiTGRaster, whose
            // first index runs along u.
            Point[,] result = new Point[number_rows, number_columns];
            AY =   face.v / number_rows;

            AX = AY / 2;

            for (int i = 0; i < result.GetLength(0); i++)
                for (int j = 0; j < result.GetLength(1); j++)
                {
                    // Half-cell offsets in both directions place each point at its cell centre,
                    // measured from the surface origin.
                    result[i, j] = (Point)(face.Origin + AX + BY + i * AY + j * BX);
                }
            return result;
        }

        public RasterCalculation()
        {
        }
    }

    /// <summary>
    /// Raumindexklasse
    /// </summary>
    public class RoomIndex
    {
        /// <summary>
        /// Berechnung des Raumindex
        /// </summary>
        /// <param name="length">Länge des Raumes</param>
        /// <param name="width">Breite des Raumes</param>
        /// <param name="height">Höhe des Raumes</param>
        /// <returns>Raumindex</returns>
        public static double CalculateRoomIndex(double length, double width, double height)
        {
            // k = L·W / (H·(L + W)). For example, 8 × 5 with height 2.5 gives 40 / 32.5 ≈ 1.23.
            // Zero height or L + W = 0 divides by zero and yields infinity or NaN.
            return (length * width) / (height * (length + width));
        }

        /// <summary>
        /// Berechnung des Raumindex eines quadratischen Raumes
        /// </summary>
        /// <param name="width">Breite des Raumes</param>
        /// <param name="height">Höhe des Raumes</param>
        /// <returns>Raumindex</returns>
        public static double CalculateSquareRoomIndex(double width, double height)
        {
            // This is the general formula with L = W, which reduces to W / (2H). For example, W =
            // 6 and H = 2.5 give 1.2.
            return width / (2 * height);
        }

        /// <summary>
        /// Berechnung der Breite eines quadratischen Raumes
        /// </summary>
        /// <param name="roomindex">Raumindex des Raumes</param>
        /// <param name="height">Höhe des Raumes</param>
        /// <returns>Länge des quadratischen Raumes</returns>
        public static double CalculateSquareWidth(double roomindex, double height)
        {
            // Inverse of CalculateSquareRoomIndex for the same height.
            return roomindex * 2 * height;
        }

        /// <summary>
        /// Berechnung der Raumlänge
        /// </summary>
        /// <param name="roomindex_times_height">Raumindex mal der Höhe aus der Raumindextabelle</param>
        /// <param name="length_to_width">Verhältnis Länge zu Breite</param>
        /// <returns>Länge des Gebäudes</returns>
        public static double CalculateLength(double roomindex_times_height, double length_to_width = 1.6)
        {
            // With W = L / r, k·H = L·W / (L + W) reduces to L / (1 + r), so L = k·H·(1 + r). For
            // example, k·H = 2.6 and r = 1.6 give L = 6.76.
            return roomindex_times_height * (1 + length_to_width);
        }

        /// <summary>
        /// Berechnung der Gebäudebreite
        /// </summary>
        /// <param name="roomindex_times_height">Raumindex mal der Höhe aus der Raumindextabelle</param>
        /// <param name="length_to_width">Verhältnis Länge zu Breite</param>
        /// <returns>Breite des Gebäudes</returns>
        public static double CalculateWidth(double roomindex_times_height, double length_to_width = 1.6)
        {
            // This equals CalculateLength / r. The same example gives W = 4.225, and 6.76 · 4.225
            // / 10.985 = 2.6 recovers k·H. A ratio of 0 divides by zero.
            return roomindex_times_height * (1 + length_to_width)/length_to_width;
        }

    }
}
