/*
 * Holds a UGR table whose rows are the DefaultReflections seen crosswise and then endwise, and
 * whose columns are the DefaultDimensions: 10 rows by 19 columns in the default layout. A table
 * comes in either as plain doubles or as UGRValue cells, and each constructor fills in the other
 * form. Unless the input is flagged as already corrected, 8·log10(lamp flux/1000) is added to
 * every value. RawUGRValues always holds the corrected numbers. Cells built from raw input carry
 * those numbers too, while UGRValue cells passed in keep their own UGR.
 */
using System;

namespace Photometry.Glare
{
    public class UGRResults
    {
        public const string ugrjson = "ugr.json";

        /// <summary>
        /// Created on the first read of DefaultReflections or DefaultDimensions and then shared, so
        /// every caller gets the same array instances and changing an entry changes the layout for
        /// all tables.
        /// </summary>
        private static double[][] _defaultReflections;
        private static int[][] _defaultDimensions;

        private UGRValue[,] _ugrValues;
        private double[,] _rawUGRValues;
        /// <summary>
        /// 1000 lm is the reference flux, so a table made with the parameterless constructor has a
        /// CorrectionFactor of 0.
        /// </summary>
        private double _lampFlux = 1000.0;

        public static double[][] DefaultReflections
        {
            get
            {
                // Each triple is read by index 0, 1 and 2 as Rc, Rw and Rf.
                if(_defaultReflections == null)
                {
                    _defaultReflections = new double[5][];
                    _defaultReflections[0] = new double[] { 0.7, 0.5, 0.2 };
                    _defaultReflections[1] = new double[] { 0.7, 0.3, 0.2 };
                    _defaultReflections[2] = new double[] { 0.5, 0.5, 0.2 };
                    _defaultReflections[3] = new double[] { 0.5, 0.3, 0.2 };
                    _defaultReflections[4] = new double[] { 0.3, 0.3, 0.2 };
                }
                return _defaultReflections;
            }
        }

        public static int[][] DefaultDimensions
        {
            get
            {
                if(_defaultDimensions == null)
                {
                    // Each pair's first entry becomes UGRValue.Length and its second becomes
                    // Width; the 19 pairs give the column count that RawUGRValues checks for.
                    _defaultDimensions = new int[19][];
                    _defaultDimensions[0] = new int[] { 2, 2 };
                    _defaultDimensions[1] = new int[] { 2, 3 };
                    _defaultDimensions[2] = new int[] { 2, 4 };
                    _defaultDimensions[3] = new int[] { 2, 6 };
                    _defaultDimensions[4] = new int[] { 2, 8 };
                    _defaultDimensions[5] = new int[] { 2, 12 };
                    _defaultDimensions[6] = new int[] { 4, 2 };
                    _defaultDimensions[7] = new int[] { 4, 3 };
                    _defaultDimensions[8] = new int[] { 4, 4 };
                    _defaultDimensions[9] = new int[] { 4, 6 };
                    _defaultDimensions[10] = new int[] { 4, 8 };
                    _defaultDimensions[11] = new int[] { 4, 12 };
                    _defaultDimensions[12] = new int[] { 8, 4 };
                    _defaultDimensions[13] = new int[] { 8, 6 };
                    _defaultDimensions[14] = new int[] { 8, 8 };
                    _defaultDimensions[15] = new int[] { 8, 12 };
                    _defaultDimensions[16] = new int[] { 12, 4 };
                    _defaultDimensions[17] = new int[] { 12, 6 };
                    _defaultDimensions[18] = new int[] { 12, 8 };
                }
                return _defaultDimensions;
            }
        }

        public static UGRResults InitDefaultUGR()
        {
            // With the fixed seed 0, every call yields the same values in [100, 108); a lamp flux
            // of 1000 makes the correction 0, so RawUGRValues equals these UGRs.
            Random rnd = new Random(0);

            int lasize = 2*DefaultReflections.Length;
            int lbsize = DefaultDimensions.Length;

            var defaultugr = new UGRValue[lasize, lbsize];

            for (int i = 0; i < lasize; i++)
            {
                ViewingDirection vd = ViewingDirection.Crosswise;

                double[] reflections;
                // Rows 0–4 are the crosswise view of the five triples, and rows 5–9 are the
                // endwise view of the same triples in the same order.
                if (i < DefaultReflections.Length)
                {
                    vd = ViewingDirection.Crosswise;
                    reflections = DefaultReflections[i];
                }
                else
                {
                    vd = ViewingDirection.Endwise;
                    reflections = DefaultReflections[i - DefaultReflections.Length];
                }

                for (int j = 0; j < lbsize; j++)
                {
                    double ug = 100.0 + 8.0 * rnd.NextDouble();
                    
                    defaultugr[i, j] = new UGRValue();
                    defaultugr[i, j].Rc = reflections[0];
                    defaultugr[i, j].Rw = reflections[1];
                    defaultugr[i, j].Rf = reflections[2];
                    defaultugr[i, j].Length = DefaultDimensions[j][0];
                    defaultugr[i, j].Width = DefaultDimensions[j][1];
                    defaultugr[i, j].ViewingDirection = vd;
                    defaultugr[i, j].UGR = ug;
                }
            }

            return new UGRResults(1000.0, defaultugr, false);
        }

        public double LampFlux
        {
            get
            {
                return _lampFlux;
            }
            set
            {
                _lampFlux = value;
            }
        }

        public double CorrectionFactor
        {
            get
            {
                // For example, 2000 lm adds 8·log10(2) ≈ 2.41 to every cell and 1000 lm adds 0; a
                // flux of zero gives negative infinity and a negative flux gives NaN.
                return 8.0 * Math.Log10(LampFlux / 1000.0);
            }
        }

        public UGRValue[,] UGRValues
        {
            get
            {
                return _ugrValues;
            }
            set
            {
                _ugrValues = value;
            }
        }

        public double[,] RawUGRValues
        {
            get
            {
                return _rawUGRValues;
            }
            set
            {
                _rawUGRValues = value;
                // UGR cells are derived only for the 10×19 shape and only while none exist, so a
                // raw table assigned later leaves existing UGRValues unchanged.
                if((_rawUGRValues != null) && (_rawUGRValues.GetLength(0) == 10) && (_rawUGRValues.GetLength(1) == 19) && (UGRValues == null))
                {
                    UGRValues = ConvertValues(_rawUGRValues);
                }
            }
        }

        private static UGRValue[,] ConvertValues(double[,] rawValues)
        {
            // Each cell gets the reflectances, room size and viewing direction of its row and
            // column, in the order InitDefaultUGR lays out.
            UGRValue[,] ugrvalues = new UGRValue[rawValues.GetLength(0), rawValues.GetLength(1)];
            int n = DefaultReflections.Length;

            for (int i = 0; i < rawValues.GetLength(0); i++)
            {
                for (int j = 0; j < rawValues.GetLength(1); j++)
                {
                    ugrvalues[i, j] = new UGRValue();
                    ugrvalues[i, j].UGR = rawValues[i, j];
                    ugrvalues[i, j].Rc = DefaultReflections[i % n][0];
                    ugrvalues[i, j].Rw = DefaultReflections[i % n][1];
                    ugrvalues[i, j].Rf = DefaultReflections[i % n][2];
                    ugrvalues[i, j].Length = DefaultDimensions[j][0];
                    ugrvalues[i, j].Width = DefaultDimensions[j][1];
                    // For example, row 7 gives 7 % 5 = 2, the triple {0.5, 0.5, 0.2}, and since 7
                    // ≥ 5 it is endwise.
                    ugrvalues[i, j].ViewingDirection = i < n ? ViewingDirection.Crosswise : ViewingDirection.Endwise;
                }
            }

            return ugrvalues;
        }

        /// <summary>
        /// Returns a new array; the UGRValue cells keep their own UGR, and only this copy is
        /// shifted by correctionfactor.
        /// </summary>
        private static double[,] ConvertValues(UGRValue[,] ugrValues, double correctionfactor = 0.0)
        {
            double[,] rawvalues = new double[ugrValues.GetLength(0), ugrValues.GetLength(1)];

            for (int i = 0; i < ugrValues.GetLength(0); i++)
            {
                for (int j = 0; j < ugrValues.GetLength(1); j++)
                {
                    rawvalues[i, j] = ugrValues[i, j].UGR + correctionfactor;
                }
            }

            return rawvalues;
        }

        /// <summary>
        /// Leaves both tables null and LampFlux at 1000.
        /// </summary>
        public UGRResults()
        {

        }

        public UGRResults(double lampflux, double[,] ugrvalues, bool corrected = false)
        {
            LampFlux = lampflux;
                       
            // LampFlux is set first because CorrectionFactor reads it; for example, 3000 lm adds
            // 8·log10(3) ≈ 3.82 to each cell. Because UGRValues is still null, the RawUGRValues
            // setter builds a 10×19 table's cells from these corrected numbers.
            if(!corrected)
            {
                double[,] correctedvalues = new double[ugrvalues.GetLength(0), ugrvalues.GetLength(1)];

                for (int i = 0; i < ugrvalues.GetLength(0); i++)
                {
                    for (int j = 0; j < ugrvalues.GetLength(1); j++)
                    {
                        correctedvalues[i, j] = ugrvalues[i, j] + CorrectionFactor;
                    }
                }

                RawUGRValues = correctedvalues;
            }
            else
            {
                RawUGRValues = ugrvalues;
            }
        }

        public UGRResults(double lampflux, UGRValue[,] ugrvalues, bool corrected = false)
        {
            LampFlux = lampflux;

            // Assigned before RawUGRValues so the setter finds cells already present and keeps
            // them instead of rebuilding them from the raw numbers.
            UGRValues = ugrvalues;

            if (!corrected)
            {
                RawUGRValues = ConvertValues(ugrvalues, CorrectionFactor);
            }
            else
            {
                // When corrected is true, the UGR values are copied unchanged.
                RawUGRValues = ConvertValues(ugrvalues, 0.0);
            }
        }
    }
}
