/*
 * Tabulates a grid of position index values over h/r from 0.0 to 1.9 and t/r from 0.0 to 3.0, both
 * in steps of 0.1, and looks up a value for any point inside that grid. The grid is stored twice:
 * as a flat list of entries that carry their own coordinates, and as a 31 by 20 matrix indexed
 * [t_r row, h_r column]. Each form is built lazily on first access of its static property.
 * GetPositionIndex mirrors negative inputs to positive and returns NaN outside the grid. It reads
 * the matrix directly when both coordinates hit grid points exactly; otherwise it interpolates
 * bilinearly between the four surrounding cells, using LeftSegmentIndex to find the lower
 * neighbour on each axis. All state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Photometry.Glare
{
    /// <summary>
    /// Contains the position indizes for the glare evaluation, tabulated over the relative positions h/r and t/r.
    /// </summary>
    public class PositionIndex
    {
        #region Private Fields

        /// <summary>
        /// Flat table of 620 entries, each carrying its own H_R and T_R next to the index value. It
        /// stays null until the PositionIndizes getter is first read, which fills it once.
        /// </summary>
        static List<PositionIndexEntry> _positionIndizes;
        /// <summary>
        /// Backing list for H_Rs: the 20 h/r grid values in ascending order. GetPositionIndex also
        /// reads it on every call for its exact-match lookup.
        /// </summary>
        static List<double> _h_Rs;
        /// <summary>
        /// Array copy of H_Rs, made on the first GetPositionIndex call and reused afterwards. It
        /// supplies the upper and lower range bounds and the sorted input that LeftSegmentIndex
        /// binary-searches.
        /// </summary>
        static double[] H_RArray;
        /// <summary>
        /// Backing list for T_Rs: the 31 t/r grid values in ascending order, one per matrix row.
        /// </summary>
        static List<double> _t_Rs;
        /// <summary>
        /// Array copy of T_Rs, made on the first GetPositionIndex call and used like H_RArray, but
        /// for the t axis.
        /// </summary>
        static double[] T_RArray;
        /// <summary>
        /// Backing store for PositionIndexArray: 31 rows selected by t/r and 20 columns selected by
        /// h/r. GetPositionIndex reads only this form of the table, never the flat list.
        /// </summary>
        static double[,] _positionIndexArray;

        #endregion // Private Fields

        #region Public Properties

        /// <summary>
        /// Gets the position indizes inclusive the correlating h and t values
        /// </summary>
        public static List<PositionIndexEntry> PositionIndizes
        {
            // Builds the flat list on the first read and hands back the cached instance on every
            // later read.
            get
            {
                // A null field means the table has not been built yet. Once it is filled, later
                // reads skip straight to the return.
                if (_positionIndizes == null)
                {
                    // Entries are added in blocks of one H_R value each, with T_R running from 0.0
                    // to 3.0 inside a block. The same numbers appear transposed in
                    // PositionIndexArray, where H_R picks the column and T_R the row.
                    _positionIndizes = new List<PositionIndexEntry>();
                    // First block: H_R 0.0, which becomes column 0 of PositionIndexArray. Inside
                    // every block T_R climbs from 0.0 to 3.0 in 31 steps, so the entry for H_R
                    // step i and T_R step j sits at list position 31 × i + j. Here H_R 0.0 with
                    // T_R 1.0 is position 10 and holds 2.11, the same value as
                    // PositionIndexArray[10, 0]. Along this block the values rise steadily from
                    // 1.00 to 4.22.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.00, H_R = 0.0, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.05, H_R = 0.0, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.12, H_R = 0.0, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.22, H_R = 0.0, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.32, H_R = 0.0, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.43, H_R = 0.0, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.55, H_R = 0.0, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.70, H_R = 0.0, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.82, H_R = 0.0, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.96, H_R = 0.0, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.11, H_R = 0.0, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.30, H_R = 0.0, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.40, H_R = 0.0, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.55, H_R = 0.0, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.70, H_R = 0.0, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.85, H_R = 0.0, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.95, H_R = 0.0, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.10, H_R = 0.0, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.25, H_R = 0.0, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.43, H_R = 0.0, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.50, H_R = 0.0, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.60, H_R = 0.0, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.75, H_R = 0.0, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.85, H_R = 0.0, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.95, H_R = 0.0, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.00, H_R = 0.0, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.07, H_R = 0.0, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.10, H_R = 0.0, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.15, H_R = 0.0, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.20, H_R = 0.0, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.22, H_R = 0.0, T_R = 3.0 });
                    // H_R 0.1 block, column 1, starting at list position 31. Its T_R 0.0 value of
                    // 1.26 equals PositionIndexArray[0, 1]. Unlike the first block, the values
                    // here fall from 1.26 to 1.22 at T_R 0.1 before rising, so interpolating along
                    // t near the start of this column does not follow a monotonic curve.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.26, H_R = 0.1, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.22, H_R = 0.1, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.30, H_R = 0.1, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.38, H_R = 0.1, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.47, H_R = 0.1, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.60, H_R = 0.1, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.72, H_R = 0.1, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.88, H_R = 0.1, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.00, H_R = 0.1, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.20, H_R = 0.1, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.40, H_R = 0.1, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.55, H_R = 0.1, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.75, H_R = 0.1, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.90, H_R = 0.1, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.10, H_R = 0.1, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.15, H_R = 0.1, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.40, H_R = 0.1, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.55, H_R = 0.1, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.70, H_R = 0.1, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.86, H_R = 0.1, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.00, H_R = 0.1, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.17, H_R = 0.1, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.25, H_R = 0.1, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.35, H_R = 0.1, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.40, H_R = 0.1, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.50, H_R = 0.1, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.55, H_R = 0.1, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.60, H_R = 0.1, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.62, H_R = 0.1, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.65, H_R = 0.1, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.67, H_R = 0.1, T_R = 3.0 });
                    // H_R 0.2 block, column 2, starting at list position 62. GetPositionIndex(0.2,
                    // 0.5) finds both coordinates on the grid and returns PositionIndexArray[5, 2]
                    // = 1.82, which is the value listed here for T_R 0.5 at list position 67.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.53, H_R = 0.2, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.46, H_R = 0.2, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.50, H_R = 0.2, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.60, H_R = 0.2, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.70, H_R = 0.2, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.82, H_R = 0.2, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.98, H_R = 0.2, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.12, H_R = 0.2, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.32, H_R = 0.2, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.54, H_R = 0.2, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.75, H_R = 0.2, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.92, H_R = 0.2, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.12, H_R = 0.2, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.30, H_R = 0.2, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.50, H_R = 0.2, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.65, H_R = 0.2, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.80, H_R = 0.2, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.00, H_R = 0.2, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.20, H_R = 0.2, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.30, H_R = 0.2, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.50, H_R = 0.2, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.65, H_R = 0.2, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.72, H_R = 0.2, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.80, H_R = 0.2, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.90, H_R = 0.2, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.96, H_R = 0.2, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.05, H_R = 0.2, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.10, H_R = 0.2, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.15, H_R = 0.2, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.17, H_R = 0.2, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.20, H_R = 0.2, T_R = 3.0 });
                    // H_R 0.3 block, column 3, starting at list position 93.
                    // GetPositionIndex(0.25, 0.0) interpolates between column 2 and this column at
                    // T_R 0.0. The t factor is 0, so C1 = 1.53 and C2 = 1.90, and the result is
                    // 1.53 + 0.5 × (1.90 − 1.53), about 1.715.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.90, H_R = 0.3, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.80, H_R = 0.3, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.80, H_R = 0.3, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.97, H_R = 0.3, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 1.96, H_R = 0.3, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.10, H_R = 0.3, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.30, H_R = 0.3, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.47, H_R = 0.3, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.70, H_R = 0.3, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.90, H_R = 0.3, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.10, H_R = 0.3, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.30, H_R = 0.3, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.50, H_R = 0.3, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.70, H_R = 0.3, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.90, H_R = 0.3, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.10, H_R = 0.3, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.25, H_R = 0.3, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.50, H_R = 0.3, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.65, H_R = 0.3, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.75, H_R = 0.3, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.90, H_R = 0.3, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.05, H_R = 0.3, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.20, H_R = 0.3, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.25, H_R = 0.3, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.35, H_R = 0.3, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.40, H_R = 0.3, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.47, H_R = 0.3, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.53, H_R = 0.3, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.56, H_R = 0.3, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.60, H_R = 0.3, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.65, H_R = 0.3, T_R = 3.0 });
                    // H_R 0.4 block, column 4, starting at list position 124.
                    // GetPositionIndex(-0.4, -2.0) mirrors its inputs to (0.4, 2.0), finds both on
                    // the grid and returns 5.35. That value is listed here at position 144 and
                    // stored at PositionIndexArray[20, 4].
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.35, H_R = 0.4, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.20, H_R = 0.4, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.20, H_R = 0.4, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.25, H_R = 0.4, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.35, H_R = 0.4, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.48, H_R = 0.4, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.65, H_R = 0.4, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.87, H_R = 0.4, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.08, H_R = 0.4, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.30, H_R = 0.4, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.50, H_R = 0.4, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.72, H_R = 0.4, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.90, H_R = 0.4, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.20, H_R = 0.4, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.35, H_R = 0.4, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.55, H_R = 0.4, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.75, H_R = 0.4, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.60, H_R = 0.4, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.10, H_R = 0.4, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.20, H_R = 0.4, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.35, H_R = 0.4, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.50, H_R = 0.4, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.60, H_R = 0.4, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.70, H_R = 0.4, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.80, H_R = 0.4, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.85, H_R = 0.4, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.95, H_R = 0.4, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.00, H_R = 0.4, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.05, H_R = 0.4, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.07, H_R = 0.4, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.12, H_R = 0.4, T_R = 3.0 });
                    // H_R 0.5 block, column 5, starting at list position 155. Its T_R 1.0 entry
                    // sits at position 165 and holds 3.91. GetPositionIndex(0.5, 1.0) returns the
                    // same number from PositionIndexArray[10, 5].
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.86, H_R = 0.5, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.75, H_R = 0.5, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.66, H_R = 0.5, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.70, H_R = 0.5, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.80, H_R = 0.5, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 2.91, H_R = 0.5, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.10, H_R = 0.5, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.30, H_R = 0.5, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.50, H_R = 0.5, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.70, H_R = 0.5, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.91, H_R = 0.5, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.20, H_R = 0.5, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.35, H_R = 0.5, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.65, H_R = 0.5, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.85, H_R = 0.5, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.00, H_R = 0.5, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.20, H_R = 0.5, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.40, H_R = 0.5, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.60, H_R = 0.5, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.70, H_R = 0.5, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.80, H_R = 0.5, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.00, H_R = 0.5, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.10, H_R = 0.5, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.22, H_R = 0.5, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.30, H_R = 0.5, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.40, H_R = 0.5, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.46, H_R = 0.5, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.50, H_R = 0.5, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.55, H_R = 0.5, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.57, H_R = 0.5, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.60, H_R = 0.5, T_R = 3.0 });
                    // H_R 0.6 block, column 6, starting at list position 186. For
                    // GetPositionIndex(0.6, 0.65), h is exact and t is not. The t step
                    // interpolates 3.60 and 3.78 to 3.69 in this column. The h factor is 0, so the
                    // neighbouring column's value of 4.20 adds nothing and the result is 3.69.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.50, H_R = 0.6, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.40, H_R = 0.6, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.18, H_R = 0.6, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.25, H_R = 0.6, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.30, H_R = 0.6, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.40, H_R = 0.6, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.60, H_R = 0.6, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.78, H_R = 0.6, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.92, H_R = 0.6, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.20, H_R = 0.6, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.40, H_R = 0.6, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.70, H_R = 0.6, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.85, H_R = 0.6, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.20, H_R = 0.6, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.35, H_R = 0.6, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.50, H_R = 0.6, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.75, H_R = 0.6, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.95, H_R = 0.6, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.10, H_R = 0.6, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.30, H_R = 0.6, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.40, H_R = 0.6, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.60, H_R = 0.6, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.70, H_R = 0.6, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.80, H_R = 0.6, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.90, H_R = 0.6, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.95, H_R = 0.6, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.00, H_R = 0.6, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.50, H_R = 0.6, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.08, H_R = 0.6, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.12, H_R = 0.6, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.15, H_R = 0.6, T_R = 3.0 });
                    // H_R 0.7 block, column 7, starting at list position 217. Its T_R 0.5 entry at
                    // position 222 holds 3.98, the value in PositionIndexArray[5, 7]. From T_R 0.0
                    // the values here fall to 3.88 before climbing again.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.20, H_R = 0.7, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.10, H_R = 0.7, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.88, H_R = 0.7, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.90, H_R = 0.7, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.90, H_R = 0.7, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 3.98, H_R = 0.7, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.10, H_R = 0.7, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.30, H_R = 0.7, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.50, H_R = 0.7, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.75, H_R = 0.7, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.00, H_R = 0.7, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.25, H_R = 0.7, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.50, H_R = 0.7, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.70, H_R = 0.7, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.85, H_R = 0.7, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.20, H_R = 0.7, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.30, H_R = 0.7, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.50, H_R = 0.7, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.75, H_R = 0.7, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.90, H_R = 0.7, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.10, H_R = 0.7, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.20, H_R = 0.7, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.35, H_R = 0.7, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.40, H_R = 0.7, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.50, H_R = 0.7, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.55, H_R = 0.7, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.65, H_R = 0.7, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.70, H_R = 0.7, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.73, H_R = 0.7, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.75, H_R = 0.7, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.80, H_R = 0.7, T_R = 3.0 });
                    // H_R 0.8 block, column 8, starting at list position 248. Its T_R 1.0 entry at
                    // position 258 holds 5.60, which GetPositionIndex(0.8, 1.0) reads from
                    // PositionIndexArray[10, 8]. The three entries for T_R 0.2 to 0.4 are equal at
                    // 4.60, so interpolation between them stays flat.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.00, H_R = 0.8, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.80, H_R = 0.8, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.60, H_R = 0.8, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.60, H_R = 0.8, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.60, H_R = 0.8, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.70, H_R = 0.8, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.80, H_R = 0.8, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 4.88, H_R = 0.8, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.10, H_R = 0.8, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.30, H_R = 0.8, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.60, H_R = 0.8, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.80, H_R = 0.8, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.05, H_R = 0.8, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.30, H_R = 0.8, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.50, H_R = 0.8, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.80, H_R = 0.8, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.00, H_R = 0.8, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.20, H_R = 0.8, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.40, H_R = 0.8, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.50, H_R = 0.8, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.70, H_R = 0.8, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.82, H_R = 0.8, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.00, H_R = 0.8, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.10, H_R = 0.8, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.20, H_R = 0.8, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.25, H_R = 0.8, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.35, H_R = 0.8, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.40, H_R = 0.8, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.45, H_R = 0.8, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.50, H_R = 0.8, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.55, H_R = 0.8, T_R = 3.0 });
                    // H_R 0.9 block, column 9, starting at list position 279. Its T_R 1.5 entry at
                    // position 294 holds 7.50, matching PositionIndexArray[15, 9].
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.00, H_R = 0.9, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.80, H_R = 0.9, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.50, H_R = 0.9, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.45, H_R = 0.9, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.40, H_R = 0.9, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.50, H_R = 0.9, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.50, H_R = 0.9, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.60, H_R = 0.9, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 5.75, H_R = 0.9, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.00, H_R = 0.9, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.20, H_R = 0.9, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.55, H_R = 0.9, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.70, H_R = 0.9, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.00, H_R = 0.9, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.25, H_R = 0.9, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.50, H_R = 0.9, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.65, H_R = 0.9, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.80, H_R = 0.9, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.00, H_R = 0.9, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.17, H_R = 0.9, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.30, H_R = 0.9, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.45, H_R = 0.9, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.55, H_R = 0.9, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.65, H_R = 0.9, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.80, H_R = 0.9, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.85, H_R = 0.9, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.95, H_R = 0.9, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.00, H_R = 0.9, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.05, H_R = 0.9, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.10, H_R = 0.9, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.12, H_R = 0.9, T_R = 3.0 });
                    // H_R 1.0 block, column 10, starting at list position 310. Its T_R 1.0 entry
                    // holds 7.00. GetPositionIndex(0.95, 1.0) blends that with 6.20 from the H_R
                    // 0.9 block: 6.20 + 0.5 × (7.00 − 6.20) gives about 6.60.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.00, H_R = 1.0, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.80, H_R = 1.0, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.50, H_R = 1.0, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.45, H_R = 1.0, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.40, H_R = 1.0, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.40, H_R = 1.0, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.40, H_R = 1.0, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.50, H_R = 1.0, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.60, H_R = 1.0, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 6.75, H_R = 1.0, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.00, H_R = 1.0, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.20, H_R = 1.0, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.50, H_R = 1.0, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.70, H_R = 1.0, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.00, H_R = 1.0, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.20, H_R = 1.0, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.40, H_R = 1.0, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.50, H_R = 1.0, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.65, H_R = 1.0, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.80, H_R = 1.0, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.90, H_R = 1.0, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.00, H_R = 1.0, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.15, H_R = 1.0, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.30, H_R = 1.0, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.40, H_R = 1.0, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.50, H_R = 1.0, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.55, H_R = 1.0, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.60, H_R = 1.0, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.65, H_R = 1.0, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.70, H_R = 1.0, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.70, H_R = 1.0, T_R = 3.0 });
                    // H_R 1.1 block, column 11, starting at list position 341. Its T_R 2.4 entry
                    // at position 365 is written as 10.0, which is the same double as the 10.00
                    // stored at PositionIndexArray[24, 11].
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.10, H_R = 1.1, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.00, H_R = 1.1, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.60, H_R = 1.1, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.40, H_R = 1.1, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.30, H_R = 1.1, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.30, H_R = 1.1, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.35, H_R = 1.1, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.40, H_R = 1.1, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.50, H_R = 1.1, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.70, H_R = 1.1, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 7.90, H_R = 1.1, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.15, H_R = 1.1, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.30, H_R = 1.1, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.55, H_R = 1.1, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.70, H_R = 1.1, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.85, H_R = 1.1, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.00, H_R = 1.1, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.20, H_R = 1.1, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.35, H_R = 1.1, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.50, H_R = 1.1, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.60, H_R = 1.1, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.75, H_R = 1.1, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.85, H_R = 1.1, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.90, H_R = 1.1, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.0, H_R = 1.1, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.05, H_R = 1.1, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.10, H_R = 1.1, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.16, H_R = 1.1, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.20, H_R = 1.1, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.23, H_R = 1.1, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.23, H_R = 1.1, T_R = 3.0 });
                    // H_R 1.2 block, column 12, starting at list position 372. Its T_R 0.0 value
                    // of 9.25 matches PositionIndexArray[0, 12]. The values fall to 8.30 at T_R
                    // 0.4 and 0.5, then rise to 10.95, which repeats for the last three T_R steps.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.25, H_R = 1.2, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.10, H_R = 1.2, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.75, H_R = 1.2, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.40, H_R = 1.2, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.30, H_R = 1.2, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.30, H_R = 1.2, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.40, H_R = 1.2, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.50, H_R = 1.2, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.60, H_R = 1.2, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.70, H_R = 1.2, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 8.80, H_R = 1.2, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.00, H_R = 1.2, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.20, H_R = 1.2, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.35, H_R = 1.2, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.50, H_R = 1.2, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.70, H_R = 1.2, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.80, H_R = 1.2, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.0, H_R = 1.2, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.10, H_R = 1.2, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.20, H_R = 1.2, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.40, H_R = 1.2, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.50, H_R = 1.2, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.60, H_R = 1.2, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.70, H_R = 1.2, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.80, H_R = 1.2, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.85, H_R = 1.2, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.90, H_R = 1.2, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.92, H_R = 1.2, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.95, H_R = 1.2, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.95, H_R = 1.2, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.95, H_R = 1.2, T_R = 3.0 });
                    // H_R 1.3 block, column 13, starting at list position 403. Its T_R 1.2 entry
                    // at position 415 holds 10.0, which GetPositionIndex(1.3, 1.2) returns from
                    // PositionIndexArray[12, 13].
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.35, H_R = 1.3, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.30, H_R = 1.3, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.85, H_R = 1.3, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.50, H_R = 1.3, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.40, H_R = 1.3, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.40, H_R = 1.3, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.40, H_R = 1.3, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.50, H_R = 1.3, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.50, H_R = 1.3, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.65, H_R = 1.3, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.75, H_R = 1.3, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 9.90, H_R = 1.3, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.0, H_R = 1.3, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.20, H_R = 1.3, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.40, H_R = 1.3, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.55, H_R = 1.3, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.80, H_R = 1.3, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.85, H_R = 1.3, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.0, H_R = 1.3, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.0, H_R = 1.3, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.1, H_R = 1.3, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.2, H_R = 1.3, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.3, H_R = 1.3, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.4, H_R = 1.3, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.5, H_R = 1.3, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.55, H_R = 1.3, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.6, H_R = 1.3, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.63, H_R = 1.3, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.65, H_R = 1.3, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.65, H_R = 1.3, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.65, H_R = 1.3, T_R = 3.0 });
                    // H_R 1.4 block, column 14, starting at list position 434. Its T_R 2.0 entry
                    // at position 454 holds 12.0, matching PositionIndexArray[20, 14]. From T_R
                    // 2.7 to 3.0 every entry is 12.35, so interpolating along t in that span
                    // returns 12.35.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.7, H_R = 1.4, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.6, H_R = 1.4, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.2, H_R = 1.4, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.85, H_R = 1.4, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.6, H_R = 1.4, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.5, H_R = 1.4, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.5, H_R = 1.4, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.5, H_R = 1.4, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.6, H_R = 1.4, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.75, H_R = 1.4, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.8, H_R = 1.4, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 10.95, H_R = 1.4, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.02, H_R = 1.4, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.2, H_R = 1.4, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.4, H_R = 1.4, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.5, H_R = 1.4, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.75, H_R = 1.4, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.85, H_R = 1.4, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.9, H_R = 1.4, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.0, H_R = 1.4, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.0, H_R = 1.4, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.1, H_R = 1.4, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.1, H_R = 1.4, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.2, H_R = 1.4, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.25, H_R = 1.4, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.3, H_R = 1.4, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.32, H_R = 1.4, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.35, H_R = 1.4, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.35, H_R = 1.4, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.35, H_R = 1.4, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.35, H_R = 1.4, T_R = 3.0 });
                    // H_R 1.5 block, column 15, starting at list position 465. Every entry from
                    // T_R 2.4 to 3.0 is 13.0. GetPositionIndex(1.5, 2.75) therefore computes C1 =
                    // 13.0, and with an h factor of 0 the result is 13.0, even though the
                    // neighbouring column holds 13.80.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.15, H_R = 1.5, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.00, H_R = 1.5, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.7, H_R = 1.5, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.1, H_R = 1.5, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.9, H_R = 1.5, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.75, H_R = 1.5, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.7, H_R = 1.5, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.7, H_R = 1.5, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.75, H_R = 1.5, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.8, H_R = 1.5, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 11.9, H_R = 1.5, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.0, H_R = 1.5, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.1, H_R = 1.5, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.25, H_R = 1.5, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.40, H_R = 1.5, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.5, H_R = 1.5, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.6, H_R = 1.5, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.75, H_R = 1.5, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.8, H_R = 1.5, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.82, H_R = 1.5, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.85, H_R = 1.5, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.9, H_R = 1.5, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.9, H_R = 1.5, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.95, H_R = 1.5, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.5, T_R = 3.0 });
                    // H_R 1.6 block, column 16, starting at list position 496. Its T_R 0.0 value
                    // is 14.7. GetPositionIndex(1.65, 0.0) blends this with 16.2 from the next
                    // column: 14.7 + 0.5 × (16.2 − 14.7), about 15.45.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.7, H_R = 1.6, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.6, H_R = 1.6, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.6, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.7, H_R = 1.6, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.2, H_R = 1.6, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.6, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.6, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.85, H_R = 1.6, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.80, H_R = 1.6, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.90, H_R = 1.6, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 12.95, H_R = 1.6, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.0, H_R = 1.6, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.10, H_R = 1.6, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.20, H_R = 1.6, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.25, H_R = 1.6, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.30, H_R = 1.6, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.40, H_R = 1.6, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.45, H_R = 1.6, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.50, H_R = 1.6, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.55, H_R = 1.6, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.60, H_R = 1.6, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.70, H_R = 1.6, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.70, H_R = 1.6, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.70, H_R = 1.6, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.75, H_R = 1.6, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.80, H_R = 1.6, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.80, H_R = 1.6, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.80, H_R = 1.6, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.80, H_R = 1.6, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.80, H_R = 1.6, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 13.80, H_R = 1.6, T_R = 3.0 });
                    // H_R 1.7 block, column 17, starting at list position 527. It is the last
                    // column with a number for every T_R. A point between H_R 1.7 and 1.8 with T_R
                    // below 0.4, such as (1.75, 0.2), has a NaN corner in column 18 and so yields
                    // NaN.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.2, H_R = 1.7, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.1, H_R = 1.7, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.7, H_R = 1.7, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.7, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.6, H_R = 1.7, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.4, H_R = 1.7, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.1, H_R = 1.7, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.0, H_R = 1.7, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.05, H_R = 1.7, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.05, H_R = 1.7, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.2, H_R = 1.7, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.2, H_R = 1.7, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.2, H_R = 1.7, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.2, H_R = 1.7, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.3, H_R = 1.7, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.35, H_R = 1.7, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.4, H_R = 1.7, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.4, H_R = 1.7, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.45, H_R = 1.7, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.5, H_R = 1.7, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.5, H_R = 1.7, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.5, H_R = 1.7, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.5, H_R = 1.7, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.5, H_R = 1.7, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 14.5, H_R = 1.7, T_R = 3.0 });
                    // H_R 1.8 block, column 18, starting at list position 558. Its first four
                    // entries, for T_R 0.0 to 0.3, are NaN, matching rows 0 to 3 of that matrix
                    // column. GetPositionIndex(1.8, 0.2) returns NaN directly, while (1.8, 0.4)
                    // returns 16.0.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.8, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.8, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.8, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.8, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.8, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.7, H_R = 1.8, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.4, H_R = 1.8, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.2, H_R = 1.8, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.8, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.8, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.8, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.8, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.8, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.0, H_R = 1.8, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.2, H_R = 1.8, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.1, H_R = 1.8, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.15, H_R = 1.8, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.2, H_R = 1.8, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.2, H_R = 1.8, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.25, H_R = 1.8, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.25, H_R = 1.8, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.25, H_R = 1.8, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.25, H_R = 1.8, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.25, H_R = 1.8, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 15.25, H_R = 1.8, T_R = 3.0 });
                    // Last block: H_R 1.9, column 19, starting at list position 589 and ending
                    // with T_R 3.0 at position 619, for 620 entries in all. The nine entries for
                    // T_R 0.0 to 0.8 are NaN; from T_R 0.9 on, every entry is 16.0. For h_r 1.9
                    // and t_r in that upper range, the result is therefore 16.0 up to rounding.
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = double.NaN, H_R = 1.9, T_R = 0.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 0.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 1.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.0 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.1 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.2 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.3 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.4 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.5 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.6 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.7 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.8 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 2.9 });
                    _positionIndizes.Add(new PositionIndexEntry() { Index = 16.0, H_R = 1.9, T_R = 3.0 });
                }
                // The same list instance is returned on every read, so any entry a caller adds,
                // removes or changes is seen by all later readers.
                return _positionIndizes;
            }
        }

        /// <summary>
        /// Gets the fixed h radii vlues
        /// </summary>
        public static List<double> H_Rs
        {
            // Builds the h/r grid list on the first read and reuses it afterwards.
            get
            {
                // A null field means the list is not built yet. Once it is built, later reads go
                // straight to the return.
                if (_h_Rs == null)
                {
                    // Holds twenty values from 0.0 to 1.9 in steps of 0.1, one per column of
                    // PositionIndexArray. They must stay ascending and line up with the matrix
                    // columns, because GetPositionIndex uses a position in this list directly as a
                    // column index and binary-searches its array copy.
                    _h_Rs = new List<double>();
                    // The lowest h/r, 0.0, is also the lower bound that GetPositionIndex checks
                    // against H_RArray[0].
                    _h_Rs.Add(0.0);
                    _h_Rs.Add(0.1);
                    _h_Rs.Add(0.2);
                    _h_Rs.Add(0.3);
                    _h_Rs.Add(0.4);
                    _h_Rs.Add(0.5);
                    _h_Rs.Add(0.6);
                    _h_Rs.Add(0.7);
                    _h_Rs.Add(0.8);
                    _h_Rs.Add(0.9);
                    _h_Rs.Add(1.0);
                    _h_Rs.Add(1.1);
                    _h_Rs.Add(1.2);
                    _h_Rs.Add(1.3);
                    _h_Rs.Add(1.4);
                    _h_Rs.Add(1.5);
                    _h_Rs.Add(1.6);
                    _h_Rs.Add(1.7);
                    _h_Rs.Add(1.8);
                    // 1.9 is the highest h/r and the upper bound: GetPositionIndex returns NaN for
                    // any larger magnitude, such as 2.0.
                    _h_Rs.Add(1.9);
                }
                // The same list instance is returned each time. GetPositionIndex copies it into
                // H_RArray only once but consults the list itself for exact matches on every call,
                // so changing it after that first call puts the two out of step.
                return _h_Rs;
            }
        }

        /// <summary>
        /// Gets the fixed t radii values
        /// </summary>
        public static List<double> T_Rs
        {
            // Builds the t/r grid list on the first read and reuses it afterwards.
            get
            {
                // A null field means the list is not built yet. Once it is built, later reads go
                // straight to the return.
                if (_t_Rs == null)
                {
                    // Holds thirty-one values from 0.0 to 3.0 in steps of 0.1, one per row of
                    // PositionIndexArray. A position in this list is used directly as a row index,
                    // so order and count must match the matrix rows.
                    _t_Rs = new List<double>();
                    // The lowest t/r, 0.0, is row 0 and the lower bound that GetPositionIndex
                    // checks against T_RArray[0].
                    _t_Rs.Add(0.0);
                    _t_Rs.Add(0.1);
                    _t_Rs.Add(0.2);
                    _t_Rs.Add(0.3);
                    _t_Rs.Add(0.4);
                    _t_Rs.Add(0.5);
                    _t_Rs.Add(0.6);
                    _t_Rs.Add(0.7);
                    _t_Rs.Add(0.8);
                    _t_Rs.Add(0.9);
                    _t_Rs.Add(1.0);
                    _t_Rs.Add(1.1);
                    _t_Rs.Add(1.2);
                    _t_Rs.Add(1.3);
                    _t_Rs.Add(1.4);
                    _t_Rs.Add(1.5);
                    _t_Rs.Add(1.6);
                    _t_Rs.Add(1.7);
                    _t_Rs.Add(1.8);
                    _t_Rs.Add(1.9);
                    _t_Rs.Add(2.0);
                    _t_Rs.Add(2.1);
                    _t_Rs.Add(2.2);
                    _t_Rs.Add(2.3);
                    _t_Rs.Add(2.4);
                    _t_Rs.Add(2.5);
                    _t_Rs.Add(2.6);
                    _t_Rs.Add(2.7);
                    _t_Rs.Add(2.8);
                    _t_Rs.Add(2.9);
                    // 3.0 is row 30 and the upper bound for t_r; GetPositionIndex returns NaN for
                    // a magnitude such as 3.5.
                    _t_Rs.Add(3.0);
                }
                // Returns the cached instance. GetPositionIndex snapshots it once into T_RArray
                // but reads the list itself for exact matches on every call.
                return _t_Rs;
            }
        }


        /// <summary>
        /// Gets the position indizes in matrix form.
        /// </summary>
        public static double[,] PositionIndexArray
        {
            // Builds the matrix on the first read and returns the cached array afterwards.
            get
            {
                // A null field means the matrix has not been built yet. GetPositionIndex reaches
                // this getter on every call, so after the first call it costs only this check.
                if (_positionIndexArray == null)
                {
                    // The literal is written row by row: each row is one T_R value across all
                    // twenty H_R columns, so reading down a column gives the values the flat list
                    // stores in one H_R block. Double.NaN marks cells without a number, which
                    // occur only in the two rightmost columns for the smaller T_R rows: rows 0 to
                    // 3 in column 18 and rows 0 to 8 in column 19.
                    _positionIndexArray = new double[,]{
                        {1.00, 1.26, 1.53, 1.90, 2.35, 2.86, 3.50, 4.20, 5.00, 6.00, 7.00, 8.10, 9.25, 10.35, 11.70, 13.15, 14.70, 16.20, Double.NaN, Double.NaN},
                        {1.05, 1.22, 1.46, 1.80, 2.20, 2.75, 3.40, 4.10, 4.80, 5.80, 6.80, 8.00, 9.10, 10.30, 11.60, 13.00, 14.60, 16.10, Double.NaN, Double.NaN},
                        {1.12, 1.30, 1.50, 1.80, 2.20, 2.66, 3.18, 3.88, 4.60, 5.50, 6.50, 7.60, 8.75, 9.85, 11.20, 12.70, 14.00, 15.70, Double.NaN, Double.NaN},
                        {1.22, 1.38, 1.60, 1.97, 2.25, 2.70, 3.25, 3.90, 4.60, 5.45, 6.45, 7.40, 8.40, 9.50, 10.85, 12.10, 13.70, 15.00, Double.NaN, Double.NaN},
                        {1.32, 1.47, 1.70, 1.96, 2.35, 2.80, 3.30, 3.90, 4.60, 5.40, 6.40, 7.30, 8.30, 9.40, 10.60, 11.90, 13.20, 14.60, 16.00, Double.NaN},
                        {1.43, 1.60, 1.82, 2.10, 2.48, 2.91, 3.40, 3.98, 4.70, 5.50, 6.40, 7.30, 8.30, 9.40, 10.50, 11.75, 13.00, 14.40, 15.70, Double.NaN},
                        {1.55, 1.72, 1.98, 2.30, 2.65, 3.10, 3.60, 4.10, 4.80, 5.50, 6.40, 7.35, 8.40, 9.40, 10.50, 11.70, 13.00, 14.10, 15.40, Double.NaN},
                        {1.70, 1.88, 2.12, 2.47, 2.87, 3.30, 3.78, 4.30, 4.88, 5.60, 6.50, 7.40, 8.50, 9.50, 10.50, 11.70, 12.85, 14.00, 15.20, Double.NaN},
                        {1.82, 2.00, 2.32, 2.70, 3.08, 3.50, 3.92, 4.50, 5.10, 5.75, 6.60, 7.50, 8.60, 9.50, 10.60, 11.75, 12.80, 14.00, 15.10, Double.NaN},
                        {1.96, 2.20, 2.54, 2.90, 3.30, 3.70, 4.20, 4.75, 5.30, 6.00, 6.75, 7.70, 8.70, 9.65, 10.75, 11.80, 12.90, 14.00, 15.00, 16.00},
                        {2.11, 2.40, 2.75, 3.10, 3.50, 3.91, 4.40, 5.00, 5.60, 6.20, 7.00, 7.90, 8.80, 9.75, 10.80, 11.90, 12.95, 14.00, 15.00, 16.00},
                        {2.30, 2.55, 2.92, 3.30, 3.72, 4.20, 4.70, 5.25, 5.80, 6.55, 7.20, 8.15, 9.00, 9.90, 10.95, 12.00, 13.00, 14.00, 15.00, 16.00},
                        {2.40, 2.75, 3.12, 3.50, 3.90, 4.35, 4.85, 5.50, 6.05, 6.70, 7.50, 8.30, 9.20, 10.00, 11.02, 12.10, 13.10, 14.00, 15.00, 16.00},
                        {2.55, 2.90, 3.30, 3.70, 4.20, 4.65, 5.20, 5.70, 6.30, 7.00, 7.70, 8.55, 9.35, 10.20, 11.20, 12.25, 13.20, 14.00, 15.00, 16.00},
                        {2.70, 3.10, 3.50, 3.90, 4.35, 4.85, 5.35, 5.85, 6.50, 7.25, 8.00, 8.70, 9.50, 10.40, 11.40, 12.40, 13.25, 14.05, 15.00, 16.00},
                        {2.85, 3.15, 3.65, 4.10, 4.55, 5.00, 5.50, 6.20, 6.80, 7.50, 8.20, 8.85, 9.70, 10.55, 11.50, 12.50, 13.30, 14.05, 15.20, 16.00},
                        {2.95, 3.40, 3.80, 4.25, 4.75, 5.20, 5.75, 6.30, 7.00, 7.65, 8.40, 9.00, 9.80, 10.80, 11.75, 12.60, 13.40, 14.20, 15.10, 16.00},
                        {3.10, 3.55, 4.00, 4.50, 4.60, 5.40, 5.95, 6.50, 7.20, 7.80, 8.50, 9.20, 10.00, 10.85, 11.85, 12.75, 13.45, 14.20, 15.10, 16.00},
                        {3.25, 3.70, 4.20, 4.65, 5.10, 5.60, 6.10, 6.75, 7.40, 8.00, 8.65, 9.35, 10.10, 11.00, 11.90, 12.80, 13.50, 14.20, 15.10, 16.00},
                        {3.43, 3.86, 4.30, 4.75, 5.20, 5.70, 6.30, 6.90, 7.50, 8.17, 8.80, 9.50, 10.20, 11.00, 12.00, 12.82, 13.55, 14.20, 15.10, 16.00},
                        {3.50, 4.00, 4.50, 4.90, 5.35, 5.80, 6.40, 7.10, 7.70, 8.30, 8.90, 9.60, 10.40, 11.10, 12.00, 12.85, 13.60, 14.30, 15.10, 16.00},
                        {3.60, 4.17, 4.65, 5.05, 5.50, 6.00, 6.60, 7.20, 7.82, 8.45, 9.00, 9.75, 10.50, 11.20, 12.10, 12.90, 13.70, 14.35, 15.10, 16.00},
                        {3.75, 4.25, 4.72, 5.20, 5.60, 6.10, 6.70, 7.35, 8.00, 8.55, 9.15, 9.85, 10.60, 11.30, 12.10, 12.90, 13.70, 14.40, 15.15, 16.00},
                        {3.85, 4.35, 4.80, 5.25, 5.70, 6.22, 6.80, 7.40, 8.10, 8.65, 9.30, 9.90, 10.70, 11.40, 12.20, 12.95, 13.70, 14.40, 15.20, 16.00},
                        {3.95, 4.40, 4.90, 5.35, 5.80, 6.30, 6.90, 7.50, 8.20, 8.80, 9.40, 10.00, 10.80, 11.50, 12.25, 13.00, 13.75, 14.45, 15.20, 16.00},
                        {4.00, 4.50, 4.96, 5.40, 5.85, 6.40, 6.95, 7.55, 8.25, 8.85, 9.50, 10.05, 10.85, 11.55, 12.30, 13.00, 13.80, 14.50, 15.25, 16.00},
                        {4.07, 4.55, 5.05, 5.47, 5.95, 6.46, 7.00, 7.65, 8.35, 8.95, 9.55, 10.10, 10.90, 11.60, 12.32, 13.00, 13.80, 14.50, 15.25, 16.00},
                        {4.10, 4.60, 5.10, 5.53, 6.00, 6.50, 7.50, 7.70, 8.40, 9.00, 9.60, 10.16, 10.92, 11.63, 12.35, 13.00, 13.80, 14.50, 15.25, 16.00},
                        {4.15, 4.62, 5.15, 5.56, 6.05, 6.55, 7.08, 7.73, 8.45, 9.05, 9.65, 10.20, 10.95, 11.65, 12.35, 13.00, 13.80, 14.50, 15.25, 16.00},
                        {4.20, 4.65, 5.17, 5.60, 6.07, 6.57, 7.12, 7.75, 8.50, 9.10, 9.70, 10.23, 10.95, 11.65, 12.35, 13.00, 13.80, 14.50, 15.25, 16.00},
                        {4.22, 4.67, 5.20, 5.65, 6.12, 6.60, 7.15, 7.80, 8.55, 9.12, 9.70, 10.23, 10.95, 11.65, 12.35, 13.00, 13.80, 14.50, 15.25, 16.00}
                    };
                }
                // Returns the cached array itself, so a write into any cell changes what every
                // later GetPositionIndex call reads.
                return _positionIndexArray;
            }
        }
        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Gets the position index at a given h_r and t_r
        /// </summary>
        public static double GetPositionIndex(double h_r, double t_r)
        {
            // Returns the position index at one point of the h/r, t/r grid, read exactly or
            // interpolated. The starting value of zero is overwritten on every path that reaches
            // the final return, and the early returns give NaN instead.
            double result = 0;
            // Only magnitudes count, so -0.3 is treated like 0.3. After this step a number can no
            // longer fall below the grid's lower bound of 0.0; a NaN input stays NaN because
            // Math.Abs keeps it.
            h_r = Math.Abs(h_r);
            // t_r is mirrored the same way, so -2.0 becomes 2.0 and later selects row 20.
            t_r = Math.Abs(t_r);

            // The array copy of the h grid is made on the first call only and reused afterwards.
            // It feeds the range checks and the binary search in LeftSegmentIndex, which relies on
            // the ascending order in which H_Rs is built.
            if(H_RArray == null) H_RArray = H_Rs.ToArray();
            // T_RArray gets 31 elements, so its last index, 30, holds 3.0, the upper bound tested
            // below.
            if(T_RArray == null) T_RArray = T_Rs.ToArray();

            // -1 marks h_r as not being an exact grid point. It keeps that value unless h_r equals
            // one of the H_Rs values exactly.
            int h_rIndex = -1;
            // Contains and IndexOf compare with exact double equality. The literal 0.3 matches,
            // but a computed 0.1 + 0.2, which is 0.30000000000000004, does not and is sent to the
            // interpolation branch. There its h factor is about 5e-16, giving practically the
            // value of column 3.
            if (H_Rs.Contains(h_r))
                h_rIndex = H_Rs.IndexOf(h_r);

            // -1 likewise marks t_r as not being one of the T_Rs values exactly.
            int t_rIndex = -1;
            // Both calls scan the list from the start; for t_r 1.0, IndexOf returns 10, the row
            // read below.
            if (T_Rs.Contains(t_r))
                t_rIndex = T_Rs.IndexOf(t_r);


            // h_r above 1.9, such as 2.0, has no column and returns NaN before any index is
            // computed. Because of this, the neighbour indices used in interpolation never run
            // past the last column.
            if (h_r < H_RArray[0] || h_r > H_RArray[H_RArray.Length-1])
                return Double.NaN;
            // t_r above 3.0, such as 3.5, returns NaN in the same way. A NaN input passes both
            // tests, since every comparison with NaN is false, and continues to the interpolation
            // branch, where its NaN interpolation factor makes the result NaN.
            if (t_r < T_RArray[0] || t_r > T_RArray[T_RArray.Length-1])
                return Double.NaN;


            // Interpolation runs when at least one coordinate lies between grid points. The single
            // | evaluates both comparisons, which has no side effect here. When both coordinates
            // are exact, the else branch reads a single cell.
            if (h_rIndex<0 | t_rIndex<0)
            {
                // leftH is the column at or left of h_r, clamped to 0..18 so that leftH + 1 is a
                // valid column. For h_r 0.15 it is 1; for an exact h_r of 1.9 it is 18, with an h
                // factor of 1.
                var leftH = LeftSegmentIndex(H_RArray, h_r);
                // leftT is the matching row, clamped to 0..29; for t_r 0.25 it is 2. When one
                // coordinate is exact, its factor comes out as 0 (or 1 at the top edge), so the
                // formula reduces to one-dimensional interpolation along the other axis.
                var leftT = LeftSegmentIndex(T_RArray, t_r);

                // Interpolation factors
                double alpha_XForh_r = (h_r - H_RArray[leftH]) / (H_RArray[leftH+ 1] - H_RArray[leftH]);
                // Each factor is the fractional distance from the left grid point toward the next,
                // between 0 and 1. h_r 0.15 gives (0.15 − 0.1) / (0.2 − 0.1) and t_r 0.25 gives
                // (0.25 − 0.2) / (0.3 − 0.2), both about 0.5; rounding can move them off 0.5 in
                // the last digits.
                double alpha_YFort_r = (t_r - T_RArray[leftT]) / (T_RArray[leftT + 1] - T_RArray[leftT]);

               
                // These are the four corner cells around the point, indexed [row = t, column = h].
                // A11 and A12 share column leftH and differ in t; A21 and A22 share column leftH +
                // 1. For h_r 0.15 and t_r 0.25, A11 = [2, 1] = 1.30.
                var A11 = PositionIndexArray[leftT, leftH];
                // A12 is one row further down in t: [3, 1] = 1.38 in the running example.
                var A12 = PositionIndexArray[leftT + 1, leftH];
                // A21 is one column further across in h: [2, 2] = 1.50 in the running example.
                var A21 = PositionIndexArray[leftT, leftH + 1];
                // A22 = [3, 2] = 1.60 in the running example. If any of the four corners is NaN,
                // as happens next to the NaN cells at H_R 1.8 and 1.9 for small T_R, the result is
                // NaN. NaN survives the subtractions below and even a zero weight, because 0 times
                // NaN is NaN.
                var A22 = PositionIndexArray[leftT + 1, leftH + 1];
                // C1 interpolates along t in column leftH: 1.30 + 0.5 × (1.38 − 1.30) = 1.34 in
                // the running example.
                var C1 = A11 + alpha_YFort_r * (A12 - A11);
                // C2 does the same in column leftH + 1: 1.50 + 0.5 × (1.60 − 1.50) = 1.55.
                var C2 = A21 + alpha_YFort_r * (A22 - A21);
                // The final step interpolates between C1 and C2 along h: 1.34 + 0.5 × (1.55 −
                // 1.34) = 1.445. Taking t first and h second gives the same value as the opposite
                // order, up to rounding, because bilinear interpolation does not depend on axis
                // order.
                result = C1 + alpha_XForh_r * (C2 - C1);


            }
            else
            {
                // Both coordinates are grid points, so the stored cell is returned unchanged, with
                // the row chosen by t and the column by h. GetPositionIndex(0.5, 1.0) gives
                // PositionIndexArray[10, 5] = 3.91, and (1.8, 0.2) gives the stored NaN.
                result = PositionIndexArray[t_rIndex, h_rIndex];
            }

            // Returns either the exact or the interpolated value. NaN comes back for out-of-range
            // input, for NaN input, and for points on or next to a NaN cell.
            return result;
        }

        /// <summary>
        /// Private helper function for the interpolation. 
        /// </summary>
        static int LeftSegmentIndex(double[] array, double t)
        {
            // Array.BinarySearch returns the index of t when it is present. Otherwise it returns
            // the bitwise complement of the first larger element's index, or of the array length
            // when t exceeds every element. The array must be sorted ascending for either answer
            // to hold; callers pass H_RArray or T_RArray.
            var idx = Array.BinarySearch(array, t);
            // A negative result means t is not an element: it lies strictly between two grid
            // points or outside the array's range.
            if (idx < 0)
            {
                // ~idx recovers the insertion point, and one less is the element to its left. For
                // 0.25 in T_RArray, BinarySearch returns ~3, so idx becomes 2, the index of 0.2. A
                // value below the first element gives insertion point 0 and idx −1.
                idx = ~idx - 1;
            }
            // Clamping keeps idx + 1 inside the array so the caller can read both ends of a
            // segment. −1 is raised to 0, and an exact hit on the last element, such as 3.0 at
            // index 30, is lowered to 29 so the segment 2.9 to 3.0 is used with factor 1. The
            // array needs at least two elements; with one, the upper bound Length − 2 is −1.
            return Math.Min(Math.Max(idx, 0), array.Length - 2);

        }
        #endregion // Public Methods
    }
}
