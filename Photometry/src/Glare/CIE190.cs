/*
 * Supplies four fixed lookup tables as static properties, each built on its first read. On that
 * read the getter finds its private field null, creates a List, appends every row with object
 * initialisers, and from then on returns that same list. LuminaireParameters is a grid keyed by
 * xT_H and yR_H, with angle and ratio columns that follow from those keys.
 * IlluminanceCalculationData, GeometricFactorsData and TransferFactorValues describe the same 19
 * rectangular room sizes in the same order, and the last repeats them for five RC and RW pairs.
 * The class does no searching, interpolation or validation: callers receive the whole list and
 * pick rows by their key properties. No getter reads another, so they can be used in any order.
 */
namespace Photometry.Glare
{
    using System.Collections.Generic;

    /// <summary>
    /// Every member is static, so the four tables belong to the type and are shared by all code in
    /// the process; an instance of CIE190 holds no state of its own. Each table follows one
    /// pattern: a private field that stays null until its public getter is first read, and a getter
    /// that fills the whole list on that read.
    /// </summary>
    public class CIE190
    {
        /// <summary>
        /// Backing store for LuminaireParameters. Null means the grid has not been built yet. Once
        /// set, no code in this class reassigns it, so it points at the same list for the rest of
        /// the process.
        /// </summary>
        private static List<KParameters> _luminaireParameters;

        /// <summary>
        /// Grid of 72 rows keyed by the pair xT_H and yR_H. xT_H runs from 0.5 to 5.5 and yR_H from
        /// 0.5 to 11.5, both in steps of 1, with xT_H as the outer order and yR_H as the inner.
        /// While no caller adds or removes rows, a pair sits at index (xT_H − 0.5) × 12 + (yR_H −
        /// 0.5): for xT_H 2.5, yR_H 3.5 that is 2 × 12 + 3 = 27. Each pair appears once, so a
        /// search on both keys finds at most one row.
        /// </summary>
        public static List<KParameters> LuminaireParameters
        {
            get
            {
                // Only the first read finds the field null and builds the grid. Every later read
                // skips straight to the return and gets the same list object, so the 72 rows are
                // allocated on the first read and not again.
                if (_luminaireParameters == null)
                {
                    // The field is assigned before any row is added, and rows are then appended in
                    // the grid order given on the property. Moving or reordering the Add calls
                    // changes the index at which a pair sits for any caller that reads rows by
                    // position.
                    _luminaireParameters = new List<KParameters>();
                    // Corner of the grid. Here C = atan(0.5 / 0.5) = 45° and H_D = 1 / √(1 + 0.5²
                    // + 0.5²) = 1 / √1.5 = 0.8165. yR_D and xT_D are each 0.5 / √1.5 = 0.4082, and
                    // Gamma = atan(√0.5) = atan(0.7071) = 35.26°. K is NaN, as in every row with
                    // yR_H 0.5. NaN carries through any arithmetic and compares false with every
                    // value, itself included, so callers must test K with double.IsNaN.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 0.5,
                        C = 45,
                        Gamma = 35.26,
                        K = double.NaN,
                        H_D = 0.8165,
                        yR_D = 0.4082,
                        xT_D = 0.4082
                    });
                    // Worked example for the derived columns: C = atan(0.5 / 1.5) = 18.43°. The
                    // root term √(1 + 0.25 + 2.25) = √3.5 = 1.8708 gives H_D = 0.5345, yR_D = 1.5
                    // / 1.8708 = 0.8018 and xT_D = 0.5 / 1.8708 = 0.2673. Gamma = atan(√2.5) =
                    // atan(1.5811) = 57.69°. This is the first row with a numeric K, 0.00412.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 1.5,
                        C = 18.43,
                        Gamma = 57.69,
                        K = 0.00412,
                        H_D = 0.5345,
                        yR_D = 0.8018,
                        xT_D = 0.2673
                    });
                    // K for xT_H 0.5 peaks here at 0.00541 and falls at every larger yR_H in this
                    // block, down to 0.001 at yR_H 11.5. K is therefore not monotonic in yR_H: the
                    // midpoint of its neighbours 0.00412 and 0.00473 is 0.004425, well below this
                    // row's value. C = atan(0.5 / 2.5) = atan(0.2) = 11.31°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 2.5,
                        C = 11.31,
                        Gamma = 68.58,
                        K = 0.00541,
                        H_D = 0.3651,
                        yR_D = 0.9129,
                        xT_D = 0.1826
                    });
                    // H_D = 1 / √(1 + 0.25 + 12.25) = 1 / √13.5 = 0.2722. xT_H² + yR_H² is 12.5
                    // here, as at xT_H 2.5, yR_H 2.5, and both rows carry H_D 0.2722 and Gamma
                    // 74.21°. Those two columns follow the sum of squares rather than the separate
                    // keys, while C (8.13° here, 45° there) tells the rows apart.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 3.5,
                        C = 8.13,
                        Gamma = 74.21,
                        K = 0.00473,
                        H_D = 0.2722,
                        yR_D = 0.9526,
                        xT_D = 0.1361
                    });
                    // C = atan(0.5 / 4.5) = atan(0.1111) = 6.34° and H_D = 1 / √21.5 = 0.2157.
                    // yR_D = 4.5 / √21.5 = 0.9705 is already close to 1.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 4.5,
                        C = 6.34,
                        Gamma = 77.55,
                        K = 0.00386,
                        H_D = 0.2157,
                        yR_D = 0.9705,
                        xT_D = 0.1078
                    });
                    // yR_D = 5.5 / √31.5 = 0.98 and xT_D = 0.5 / √31.5 = 0.0891. Down this block
                    // yR_D climbs toward 1 while H_D and xT_D shrink toward 0 as yR_H grows.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 5.5,
                        C = 5.19,
                        Gamma = 79.74,
                        K = 0.00308,
                        H_D = 0.1782,
                        yR_D = 0.98,
                        xT_D = 0.0891
                    });
                    // Shares xT_H² + yR_H² = 42.5 with the row xT_H 3.5, yR_H 5.5, so both carry
                    // H_D 0.1516 and Gamma 81.28°. C separates them: atan(0.5 / 6.5) = 4.40° here
                    // against 32.47° there.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 6.5,
                        C = 4.4,
                        Gamma = 81.28,
                        K = 0.00243,
                        H_D = 0.1516,
                        yR_D = 0.9855,
                        xT_D = 0.0758
                    });
                    // C = atan(0.5 / 7.5) = atan(0.0667) = 3.81°. K keeps falling past its peak,
                    // from 0.00243 at yR_H 6.5 to 0.00197 here.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 7.5,
                        C = 3.81,
                        Gamma = 82.42,
                        K = 0.00197,
                        H_D = 0.1319,
                        yR_D = 0.9891,
                        xT_D = 0.0659
                    });
                    // H_D = 1 / √(1 + 0.25 + 72.25) = 1 / √73.5 = 0.1166, and in this row Gamma
                    // equals acos(0.1166) ≈ 83.3°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 8.5,
                        C = 3.37,
                        Gamma = 83.3,
                        K = 0.00163,
                        H_D = 0.1166,
                        yR_D = 0.9915,
                        xT_D = 0.0583
                    });
                    // Gamma is written as the integer literal 84, which converts implicitly to the
                    // property's floating type. H_D = 1 / √91.5 = 0.1045, and acos(0.1045) ≈
                    // 84.0°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 9.5,
                        C = 3.01,
                        Gamma = 84,
                        K = 0.00137,
                        H_D = 0.1045,
                        yR_D = 0.9931,
                        xT_D = 0.0523
                    });
                    // C = atan(0.5 / 10.5) = 2.73°. K drops again, from 0.00137 at yR_H 9.5 to
                    // 0.00116 here.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 10.5,
                        C = 2.73,
                        Gamma = 84.57,
                        K = 0.00116,
                        H_D = 0.0947,
                        yR_D = 0.9944,
                        xT_D = 0.0474
                    });
                    // Last row of the xT_H 0.5 block. H_D = 1 / √(1 + 0.25 + 132.25) = 1 / √133.5
                    // = 0.0865 and yR_D = 11.5 / √133.5 = 0.9953, the yR_D nearest to 1 of any row
                    // in the block. C = atan(0.5 / 11.5) = 2.49°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 0.5,
                        yR_H = 11.5,
                        C = 2.49,
                        Gamma = 85.03,
                        K = 0.001,
                        H_D = 0.0865,
                        yR_D = 0.9953,
                        xT_D = 0.0433
                    });

                    // Mirror of xT_H 0.5, yR_H 1.5. With the keys swapped, C = atan(1.5 / 0.5) =
                    // 71.57° = 90° − 18.43°, Gamma and H_D are unchanged, and yR_D and xT_D trade
                    // values (0.2673 and 0.8018). K does not mirror: it is NaN here but 0.00412 in
                    // the swapped row, so code must not assume that swapping xT_H and yR_H leaves
                    // K the same.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 0.5,
                        C = 71.57,
                        Gamma = 57.69,
                        K = double.NaN,
                        H_D = 0.5345,
                        yR_D = 0.2673,
                        xT_D = 0.8018
                    });
                    // On the diagonal xT_H equals yR_H, so C = 45° and yR_D equals xT_D. H_D = 1 /
                    // √(1 + 2.25 + 2.25) = 1 / √5.5 = 0.4264, yR_D and xT_D are each 1.5 / √5.5 =
                    // 0.6396, and Gamma = atan(√4.5) = atan(2.1213) = 64.76°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 1.5,
                        C = 45,
                        Gamma = 64.76,
                        K = 0.00155,
                        H_D = 0.4264,
                        yR_D = 0.6396,
                        xT_D = 0.6396
                    });
                    // xT_H² + yR_H² = 8.5 here, as in the row xT_H 2.5, yR_H 1.5, and the two rows
                    // carry the same Gamma 71.07° and H_D 0.3244 = 1 / √9.5. yR_D = 2.5 / √9.5 =
                    // 0.8111.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 2.5,
                        C = 30,
                        Gamma = 71.07,
                        K = 0.00294,
                        H_D = 0.3244,
                        yR_D = 0.8111,
                        xT_D = 0.4867
                    });
                    // K for xT_H 1.5 peaks here at 0.00329, one row further along yR_H than the
                    // 0.00541 peak of the xT_H 0.5 block. C = atan(1.5 / 3.5) = 23.20° and H_D = 1
                    // / √15.5 = 0.2540.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 3.5,
                        C = 23.2,
                        Gamma = 75.29,
                        K = 0.00329,
                        H_D = 0.254,
                        yR_D = 0.889,
                        xT_D = 0.381
                    });
                    // C = atan(1.5 / 4.5) = atan(1/3) = 18.43°, the same angle as at xT_H 0.5,
                    // yR_H 1.5, because the ratio of the keys is the same. H_D (0.2063 against
                    // 0.5345) and K (0.00292 against 0.00412) differ, so C alone does not pick a
                    // row.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 4.5,
                        C = 18.43,
                        Gamma = 78.1,
                        K = 0.00292,
                        H_D = 0.2063,
                        yR_D = 0.9283,
                        xT_D = 0.3094
                    });
                    // C = atan(1.5 / 5.5) = atan(0.2727) = 15.26° and H_D = 1 / √(1 + 2.25 +
                    // 30.25) = 1 / √33.5 = 0.1728. The same H_D and Gamma 80.05° recur in every
                    // row whose squared keys sum to 32.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 5.5,
                        C = 15.26,
                        Gamma = 80.05,
                        K = 0.00249,
                        H_D = 0.1728,
                        yR_D = 0.9503,
                        xT_D = 0.2592
                    });
                    // After its peak, K falls steadily in this block: 0.00249 at yR_H 5.5, 0.00209
                    // here, and 0.00097 at yR_H 11.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 6.5,
                        C = 12.99,
                        Gamma = 81.47,
                        K = 0.00209,
                        H_D = 0.1482,
                        yR_D = 0.9636,
                        xT_D = 0.2224
                    });
                    // C = atan(1.5 / 7.5) = atan(0.2) = 11.31°. This equals the C of xT_H 0.5,
                    // yR_H 2.5 because the two rows have the same key ratio.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 7.5,
                        C = 11.31,
                        Gamma = 82.55,
                        K = 0.00177,
                        H_D = 0.1296,
                        yR_D = 0.9723,
                        xT_D = 0.1945
                    });
                    // H_D = 1 / √(1 + 2.25 + 72.25) = 1 / √75.5 = 0.1151 and C = atan(1.5 / 8.5) =
                    // 10.01°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 8.5,
                        C = 10.01,
                        Gamma = 83.39,
                        K = 0.0015,
                        H_D = 0.1151,
                        yR_D = 0.9782,
                        xT_D = 0.1726
                    });
                    // C = atan(1.5 / 9.5) = 8.97°, and Gamma 84.06° equals acos(0.1034), this
                    // row's H_D.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 9.5,
                        C = 8.97,
                        Gamma = 84.06,
                        K = 0.00129,
                        H_D = 0.1034,
                        yR_D = 0.9825,
                        xT_D = 0.1551
                    });
                    // C = atan(1.5 / 10.5) = atan(1/7) = 8.13°, as at xT_H 0.5, yR_H 3.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 10.5,
                        C = 8.13,
                        Gamma = 84.61,
                        K = 0.00111,
                        H_D = 0.0939,
                        yR_D = 0.9856,
                        xT_D = 0.148
                    });
                    // Last row of the xT_H 1.5 block. xT_D = 1.5 / √(1 + 2.25 + 132.25) = 1.5 /
                    // √135.5 = 0.1289 and yR_D = 11.5 / √135.5 = 0.9879.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 1.5,
                        yR_H = 11.5,
                        C = 7.43,
                        Gamma = 85.07,
                        K = 0.00097,
                        H_D = 0.0859,
                        yR_D = 0.9879,
                        xT_D = 0.1289
                    });

                    // Start of the xT_H 2.5 block, which again opens with a NaN K. C = atan(2.5 /
                    // 0.5) = atan(5) = 78.69°. The row mirrors xT_H 0.5, yR_H 2.5: Gamma and H_D
                    // match, and yR_D and xT_D are swapped (0.1826, 0.9129).
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 0.5,
                        C = 78.69,
                        Gamma = 68.58,
                        K = double.NaN,
                        H_D = 0.3651,
                        yR_D = 0.1826,
                        xT_D = 0.9129
                    });
                    // C = atan(2.5 / 1.5) = 59.04°. Gamma 71.07° and H_D 0.3244 match the row xT_H
                    // 1.5, yR_H 2.5, which has the same sum of squares, 8.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 1.5,
                        C = 59.04,
                        Gamma = 71.07,
                        K = 0.00053,
                        H_D = 0.3244,
                        yR_D = 0.4867,
                        xT_D = 0.8111
                    });
                    // Diagonal row: C = 45°, H_D = 1 / √13.5 = 0.2722, and yR_D and xT_D are each
                    // 2.5 / √13.5 = 0.6804.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 2.5,
                        C = 45,
                        Gamma = 74.21,
                        K = 0.00119,
                        H_D = 0.2722,
                        yR_D = 0.6804,
                        xT_D = 0.6804
                    });
                    // Index 27 of an unmodified list, the worked index on the property. C =
                    // atan(2.5 / 3.5) = 35.54°, H_D = 1 / √19.5 = 0.2265 and yR_D = 3.5 / √19.5 =
                    // 0.7926.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 3.5,
                        C = 35.54,
                        Gamma = 76.91,
                        K = 0.00166,
                        H_D = 0.2265,
                        yR_D = 0.7926,
                        xT_D = 0.5661
                    });
                    // K for xT_H 2.5 peaks here at 0.00183. Across the first four blocks the peak
                    // moves to larger yR_H as xT_H grows (yR_H 2.5, 3.5, 4.5 and 5.5 for xT_H 0.5
                    // to 3.5), and the peak value falls (0.00541, 0.00329, 0.00183, 0.00115).
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 4.5,
                        C = 29.05,
                        Gamma = 79.01,
                        K = 0.00183,
                        H_D = 0.1907,
                        yR_D = 0.8581,
                        xT_D = 0.4767
                    });
                    // C = atan(2.5 / 5.5) = 24.44° and xT_D = 2.5 / √(1 + 6.25 + 30.25) = 2.5 /
                    // √37.5 = 0.4082. H_D 0.1633 is shared with the mirror row xT_H 5.5, yR_H 2.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 5.5,
                        C = 24.44,
                        Gamma = 80.6,
                        K = 0.00176,
                        H_D = 0.1633,
                        yR_D = 0.8981,
                        xT_D = 0.4082
                    });
                    // C = atan(2.5 / 6.5) = 21.04° and H_D = 1 / √(1 + 6.25 + 42.25) = 1 / √49.5 =
                    // 0.1421.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 6.5,
                        C = 21.04,
                        Gamma = 81.83,
                        K = 0.00159,
                        H_D = 0.1421,
                        yR_D = 0.9239,
                        xT_D = 0.3553
                    });
                    // C = atan(2.5 / 7.5) = atan(1/3) = 18.43°. This is the third row with that C,
                    // after xT_H 0.5, yR_H 1.5 and xT_H 1.5, yR_H 4.5; a fourth follows at xT_H
                    // 3.5, yR_H 10.5, and each has a different K.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 7.5,
                        C = 18.43,
                        Gamma = 82.79,
                        K = 0.0014,
                        H_D = 0.1255,
                        yR_D = 0.9412,
                        xT_D = 0.3137
                    });
                    // C = atan(2.5 / 8.5) = 16.39°. K 0.00124 continues the fall from 0.0014 at
                    // yR_H 7.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 8.5,
                        C = 16.39,
                        Gamma = 83.56,
                        K = 0.00124,
                        H_D = 0.1122,
                        yR_D = 0.9533,
                        xT_D = 0.2804
                    });
                    // C = atan(2.5 / 9.5) = 14.74° and H_D = 1 / √(1 + 6.25 + 90.25) = 1 / √97.5 =
                    // 0.1013.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 9.5,
                        C = 14.74,
                        Gamma = 84.19,
                        K = 0.00109,
                        H_D = 0.1013,
                        yR_D = 0.9621,
                        xT_D = 0.2532
                    });
                    // C = atan(2.5 / 10.5) = 13.39°, and Gamma = acos(1 / √117.5) = acos(0.0923) =
                    // 84.71°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 10.5,
                        C = 13.39,
                        Gamma = 84.71,
                        K = 0.00096,
                        H_D = 0.0923,
                        yR_D = 0.9687,
                        xT_D = 0.2306
                    });
                    // Last row of the xT_H 2.5 block: C = atan(2.5 / 11.5) = 12.26°, and K has
                    // fallen to 0.00084.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 2.5,
                        yR_H = 11.5,
                        C = 12.26,
                        Gamma = 85.14,
                        K = 0.00084,
                        H_D = 0.0847,
                        yR_D = 0.9737,
                        xT_D = 0.2117
                    });

                    // Start of the xT_H 3.5 block, again with a NaN K. C = atan(7) = 81.87°. The
                    // row mirrors xT_H 0.5, yR_H 3.5: it has the same Gamma 74.21° and H_D 0.2722,
                    // with yR_D and xT_D swapped.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 0.5,
                        C = 81.87,
                        Gamma = 74.21,
                        K = double.NaN,
                        H_D = 0.2722,
                        yR_D = 0.1361,
                        xT_D = 0.9526
                    });
                    // C = atan(3.5 / 1.5) = 66.80°. K 0.00024 is the smallest numeric K in this
                    // block, on the side where xT_H is much larger than yR_H.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 1.5,
                        C = 66.8,
                        Gamma = 75.29,
                        K = 0.00024,
                        H_D = 0.254,
                        yR_D = 0.381,
                        xT_D = 0.889
                    });
                    // C = atan(3.5 / 2.5) = atan(1.4) = 54.46°, the complement of 35.54° at xT_H
                    // 2.5, yR_H 3.5. K is 0.00053 here against 0.00166 there.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 2.5,
                        C = 54.46,
                        Gamma = 76.91,
                        K = 0.00053,
                        H_D = 0.2265,
                        yR_D = 0.5661,
                        xT_D = 0.7926
                    });
                    // Diagonal row: C = 45°, H_D = 1 / √(1 + 12.25 + 12.25) = 1 / √25.5 = 0.198,
                    // and Gamma = atan(√24.5) = atan(4.9497) = 78.58°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 3.5,
                        C = 45,
                        Gamma = 78.58,
                        K = 0.00083,
                        H_D = 0.198,
                        yR_D = 0.693,
                        xT_D = 0.6931
                    });
                    // C = atan(3.5 / 4.5) = 37.87°. H_D 0.1728 and Gamma 80.05° are the same as in
                    // xT_H 1.5, yR_H 5.5, in xT_H 4.5, yR_H 3.5 and in xT_H 5.5, yR_H 1.5, since
                    // all four have xT_H² + yR_H² = 32.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 4.5,
                        C = 37.87,
                        Gamma = 80.05,
                        K = 0.00105,
                        H_D = 0.1728,
                        yR_D = 0.7775,
                        xT_D = 0.6047
                    });
                    // K for xT_H 3.5 peaks here at 0.00115. C = atan(3.5 / 5.5) = 32.47°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 5.5,
                        C = 32.47,
                        Gamma = 81.28,
                        K = 0.00115,
                        H_D = 0.1516,
                        yR_D = 0.8339,
                        xT_D = 0.5307
                    });
                    // C = atan(3.5 / 6.5) = 28.30°, written as 28.3. H_D = 1 / √(1 + 12.25 +
                    // 42.25) = 1 / √55.5 = 0.1342.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 6.5,
                        C = 28.3,
                        Gamma = 82.29,
                        K = 0.00113,
                        H_D = 0.1342,
                        yR_D = 0.8725,
                        xT_D = 0.4698
                    });
                    // H_D = 1 / √(1 + 12.25 + 56.25) = 1 / √69.5 = 0.12, and xT_D = 3.5 / √69.5 =
                    // 0.4198.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 7.5,
                        C = 25.02,
                        Gamma = 83.11,
                        K = 0.00106,
                        H_D = 0.12,
                        yR_D = 0.8996,
                        xT_D = 0.4198
                    });
                    // C = atan(3.5 / 8.5) = 22.38°. K 0.00099 continues the fall from the 0.00115
                    // peak.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 8.5,
                        C = 22.38,
                        Gamma = 83.79,
                        K = 0.00099,
                        H_D = 0.1081,
                        yR_D = 0.9193,
                        xT_D = 0.3785
                    });
                    // C = atan(3.5 / 9.5) = 20.22° and yR_D = 9.5 / √(1 + 12.25 + 90.25) = 9.5 /
                    // √103.5 = 0.9338.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 9.5,
                        C = 20.22,
                        Gamma = 84.36,
                        K = 0.0009,
                        H_D = 0.0983,
                        yR_D = 0.9338,
                        xT_D = 0.344
                    });
                    // C = atan(3.5 / 10.5) = atan(1/3) = 18.43°, the fourth row with this C.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 10.5,
                        C = 18.43,
                        Gamma = 84.84,
                        K = 0.00081,
                        H_D = 0.09,
                        yR_D = 0.9448,
                        xT_D = 0.3149
                    });
                    // Last row of the xT_H 3.5 block. K is 0.00073, the end of a fall from the
                    // 0.00115 peak, and C = atan(3.5 / 11.5) = 16.93°.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 3.5,
                        yR_H = 11.5,
                        C = 16.93,
                        Gamma = 85.24,
                        K = 0.00073,
                        H_D = 0.0829,
                        yR_D = 0.9534,
                        xT_D = 0.2902
                    });

                    // Start of the xT_H 4.5 block, opening with a NaN K as the others do. C =
                    // atan(9) = 83.66°, and the row mirrors xT_H 0.5, yR_H 4.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 0.5,
                        C = 83.66,
                        Gamma = 77.55,
                        K = double.NaN,
                        H_D = 0.2157,
                        yR_D = 0.1078,
                        xT_D = 0.9705
                    });
                    // C = atan(4.5 / 1.5) = atan(3) = 71.57°, the same as at xT_H 1.5, yR_H 0.5.
                    // Here K is 0.00015, while that row's K is NaN.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 1.5,
                        C = 71.57,
                        Gamma = 78.1,
                        K = 0.00015,
                        H_D = 0.2063,
                        yR_D = 0.3094,
                        xT_D = 0.9283
                    });
                    // Mirror of xT_H 2.5, yR_H 4.5: H_D = 1 / √(1 + 20.25 + 6.25) = 1 / √27.5 =
                    // 0.1907, Gamma 79.01° is the same, and yR_D and xT_D are swapped (0.4767,
                    // 0.8581).
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 2.5,
                        C = 60.96,
                        Gamma = 79.01,
                        K = 0.00027,
                        H_D = 0.1907,
                        yR_D = 0.4767,
                        xT_D = 0.8581
                    });
                    // C = atan(4.5 / 3.5) = 52.13°. Through xT_H² + yR_H² = 32.5 this row shares
                    // H_D 0.1728 and Gamma 80.05° with three others.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 3.5,
                        C = 52.13,
                        Gamma = 80.05,
                        K = 0.00045,
                        H_D = 0.1728,
                        yR_D = 0.6047,
                        xT_D = 0.7775
                    });
                    // Diagonal row: C = 45°, H_D = 1 / √41.5 = 0.1552, and yR_D and xT_D are each
                    // 4.5 / √41.5 = 0.6985.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 4.5,
                        C = 45,
                        Gamma = 81.07,
                        K = 0.00059,
                        H_D = 0.1552,
                        yR_D = 0.6985,
                        xT_D = 0.6985
                    });
                    // C = atan(4.5 / 5.5) = 39.29° and H_D = 1 / √(1 + 20.25 + 30.25) = 1 / √51.5
                    // = 0.1393.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 5.5,
                        C = 39.29,
                        Gamma = 81.99,
                        K = 0.00072,
                        H_D = 0.1393,
                        yR_D = 0.7664,
                        xT_D = 0.6271
                    });
                    // C = atan(4.5 / 6.5) = 34.70°. Gamma 82.79° and H_D 0.1255 match xT_H 2.5,
                    // yR_H 7.5, which has the same xT_H² + yR_H² = 62.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 6.5,
                        C = 34.7,
                        Gamma = 82.79,
                        K = 0.00077,
                        H_D = 0.1255,
                        yR_D = 0.8157,
                        xT_D = 0.5647
                    });
                    // C = atan(4.5 / 7.5) = atan(0.6) = 30.96°. In this block K rises with yR_H
                    // through each numeric row, 0.00015 at yR_H 1.5 up to 0.00078 here, so there
                    // is no peak-and-fall as in the first four blocks.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 7.5,
                        C = 30.96,
                        Gamma = 83.48,
                        K = 0.00078,
                        H_D = 0.1136,
                        yR_D = 0.8519,
                        xT_D = 0.5112
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 8.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 9.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 10.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 4.5,
                        yR_H = 11.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });


                    // Start of the xT_H 5.5 block. C = atan(11) = 84.81°, the largest C in the
                    // grid. H_D 0.1782 equals that of xT_H 0.5, yR_H 5.5, of which this row is the
                    // mirror.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 0.5,
                        C = 84.81,
                        Gamma = 79.74,
                        K = double.NaN,
                        H_D = 0.1782,
                        yR_D = 0.0891,
                        xT_D = 0.98
                    });
                    // C = atan(5.5 / 1.5) = 74.74°. H_D 0.1728 and Gamma 80.05° are shared with
                    // the other rows whose squared keys sum to 32.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 1.5,
                        C = 74.74,
                        Gamma = 80.05,
                        K = double.NaN,
                        H_D = 0.1728,
                        yR_D = 0.2592,
                        xT_D = 0.9503
                    });
                    // C = atan(5.5 / 2.5) = atan(2.2) = 65.56° and H_D = 1 / √(1 + 30.25 + 6.25) =
                    // 1 / √37.5 = 0.1633, matching xT_H 2.5, yR_H 5.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 2.5,
                        C = 65.56,
                        Gamma = 80.6,
                        K = 0.00017,
                        H_D = 0.1633,
                        yR_D = 0.4082,
                        xT_D = 0.8981
                    });
                    // C = atan(5.5 / 3.5) = 57.53°, the complement of 32.47° at xT_H 3.5, yR_H
                    // 5.5. K is 0.00026 here against 0.00115 there.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 3.5,
                        C = 57.53,
                        Gamma = 81.28,
                        K = 0.00026,
                        H_D = 0.1516,
                        yR_D = 0.5307,
                        xT_D = 0.8339
                    });
                    // C = atan(5.5 / 4.5) = 50.71°, yR_D = 4.5 / √51.5 = 0.6271 and xT_D = 5.5 /
                    // √51.5 = 0.7664.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 4.5,
                        C = 50.71,
                        Gamma = 81.99,
                        K = 0.00036,
                        H_D = 0.1393,
                        yR_D = 0.6271,
                        xT_D = 0.7664
                    });
                    // Diagonal row: H_D = 1 / √61.5 = 0.1275, and yR_D and xT_D are each 5.5 /
                    // √61.5 = 0.7013.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 5.5,
                        C = 45,
                        Gamma = 82.67,
                        K = 0.00044,
                        H_D = 0.1275,
                        yR_D = 0.7013,
                        xT_D = 0.7013
                    });
                    // C = atan(5.5 / 6.5) = 40.24°. H_D 0.1166 and Gamma 83.3° equal those of xT_H
                    // 0.5, yR_H 8.5, since 5.5² + 6.5² = 0.5² + 8.5² = 72.5.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 6.5,
                        C = 40.24,
                        Gamma = 83.3,
                        K = 0.00052,
                        H_D = 0.1166,
                        yR_D = 0.7582,
                        xT_D = 0.6415
                    });
                    // C = atan(5.5 / 7.5) = 36.25°. K 0.00056 continues the rise along yR_H seen
                    // from yR_H 2.5 in this block.
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 7.5,
                        C = 36.25,
                        Gamma = 83.86,
                        K = 0.00056,
                        H_D = 0.1069,
                        yR_D = 0.8018,
                        xT_D = 0.588
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 8.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 9.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 10.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });
                    _luminaireParameters.Add(new KParameters()
                    {
                        xT_H = 5.5,
                        yR_H = 11.5,
                        C = 0,
                        Gamma = 0,
                        K = 0,
                        H_D = 0,
                        yR_D = 0,
                        xT_D = 0
                    });

                }

                // Returns the shared list itself, so a caller that adds or removes rows changes
                // the grid, and every position-based index, for all later readers.
                return _luminaireParameters;
            }
        }

        /// <summary>
        /// Backing store for IlluminanceCalculationData. It is null until the first read of that
        /// property and the same list afterwards.
        /// </summary>
        private static List<IndirectIlluminanceData> _illuminanceCalculationData;

        /// <summary>
        /// One row per room size, 19 in all. In every row NumberOfLuminaires = XDimension ×
        /// YDimension and WallArea = 8 × (XDimension + YDimension). RoomIndex is XDimension ×
        /// YDimension / (XDimension + YDimension) rounded to two places. B = 125 × that exact
        /// ratio, which is the same as 1000 × NumberOfLuminaires / WallArea.
        /// </summary>
        public static List<IndirectIlluminanceData> IlluminanceCalculationData
        {
            get
            {
                // Built only on the first read; later reads return the list already stored in the
                // field.
                if (_illuminanceCalculationData == null)
                {
                    // Rows are appended with XDimension in the order 2, 4, 8, 12 and YDimension
                    // rising within each. GeometricFactorsData and each group of
                    // TransferFactorValues use the same order, so while callers leave the lists
                    // unmodified, row i describes the same room in all three tables.
                    _illuminanceCalculationData = new List<IndirectIlluminanceData>();
                    // Smallest room: 2 × 2 gives RoomIndex 4 / 4 = 1, 4 luminaires, WallArea 8 × 4
                    // = 32 and B = 1000 × 4 / 32 = 125.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 2,
                        YDimension = 2,
                        RoomIndex = 1,
                        NumberOfLuminaires = 4,
                        WallArea = 32,
                        B = 125
                    });
                    // 2 × 3: RoomIndex = 6 / 5 = 1.2, 6 luminaires, WallArea 8 × 5 = 40, and B =
                    // 1000 × 6 / 40 = 150 = 125 × 1.2.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 2,
                        YDimension = 3,
                        RoomIndex = 1.2,
                        NumberOfLuminaires = 6,
                        WallArea = 40,
                        B = 150
                    });
                    // B comes from the exact ratio, not the rounded RoomIndex: 125 × 8 / 6 =
                    // 166.67, while 125 × 1.33 = 166.25. Recomputing B from the stored RoomIndex
                    // therefore comes out slightly lower.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 2,
                        YDimension = 4,
                        RoomIndex = 1.33,
                        NumberOfLuminaires = 8,
                        WallArea = 48,
                        B = 166.67
                    });
                    // 2 × 6: RoomIndex 12 / 8 = 1.5, WallArea 8 × 8 = 64, and B = 1000 × 12 / 64 =
                    // 187.5.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 2,
                        YDimension = 6,
                        RoomIndex = 1.5,
                        NumberOfLuminaires = 12,
                        WallArea = 64,
                        B = 187.5
                    });
                    // 2 × 8: RoomIndex 16 / 10 = 1.6, WallArea 8 × 10 = 80, and B = 1000 × 16 / 80
                    // = 200.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 2,
                        YDimension = 8,
                        RoomIndex = 1.6,
                        NumberOfLuminaires = 16,
                        WallArea = 80,
                        B = 200
                    });
                    // 2 × 12 has the ratio 24 / 14 = 12 / 7, exactly the same as 4 × 3, so both
                    // rows carry RoomIndex 1.71 and B 214.29. Their luminaire counts (24 against
                    // 12) and wall areas (112 against 56) differ, so neither RoomIndex nor B
                    // identifies a room.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 2,
                        YDimension = 12,
                        RoomIndex = 1.71,
                        NumberOfLuminaires = 24,
                        WallArea = 112,
                        B = 214.29
                    });
                    // 4 × 2 repeats every value of 2 × 4. Because both orders are listed for this
                    // size, a lookup on XDimension and YDimension finds a row whichever way round
                    // the caller gives it.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 4,
                        YDimension = 2,
                        RoomIndex = 1.33,
                        NumberOfLuminaires = 8,
                        WallArea = 48,
                        B = 166.67
                    });
                    // 4 × 3: RoomIndex 12 / 7 = 1.71, WallArea 8 × 7 = 56, and B = 1000 × 12 / 56
                    // = 214.29.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 4,
                        YDimension = 3,
                        RoomIndex = 1.71,
                        NumberOfLuminaires = 12,
                        WallArea = 56,
                        B = 214.29
                    });
                    // 4 × 4: RoomIndex 16 / 8 = 2, WallArea 64, and B = 1000 × 16 / 64 = 250.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 4,
                        YDimension = 4,
                        RoomIndex = 2,
                        NumberOfLuminaires = 16,
                        WallArea = 64,
                        B = 250
                    });
                    // 4 × 6: RoomIndex 24 / 10 = 2.4, WallArea 8 × 10 = 80, and B = 1000 × 24 / 80
                    // = 300.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 4,
                        YDimension = 6,
                        RoomIndex = 2.4,
                        NumberOfLuminaires = 24,
                        WallArea = 80,
                        B = 300
                    });
                    // 4 × 8: RoomIndex 32 / 12 = 2.67, WallArea 96, and B = 1000 × 32 / 96 =
                    // 333.33.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 4,
                        YDimension = 8,
                        RoomIndex = 2.67,
                        NumberOfLuminaires = 32,
                        WallArea = 96,
                        B = 333.33
                    });
                    // 4 × 12: RoomIndex 48 / 16 = 3, WallArea 8 × 16 = 128, and B = 1000 × 48 /
                    // 128 = 375.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 4,
                        YDimension = 12,
                        RoomIndex = 3,
                        NumberOfLuminaires = 48,
                        WallArea = 128,
                        B = 375
                    });
                    // 8 × 4 repeats every value of 4 × 8, so both orders of that size are present.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 8,
                        YDimension = 4,
                        RoomIndex = 2.67,
                        NumberOfLuminaires = 32,
                        WallArea = 96,
                        B = 333.33
                    });
                    // 8 × 6: RoomIndex 48 / 14 = 3.43, WallArea 8 × 14 = 112 (the same as 2 × 12),
                    // and B = 1000 × 48 / 112 = 428.57.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 8,
                        YDimension = 6,
                        RoomIndex = 3.43,
                        NumberOfLuminaires = 48,
                        WallArea = 112,
                        B = 428.57
                    });
                    // 8 × 8 and 12 × 6 share RoomIndex 4 and B 500, but differ in
                    // NumberOfLuminaires (64 against 72) and WallArea (128 against 144).
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 8,
                        YDimension = 8,
                        RoomIndex = 4,
                        NumberOfLuminaires = 64,
                        WallArea = 128,
                        B = 500
                    });
                    // 8 × 12 and its mirror 12 × 8 hold the largest values in the table: 96
                    // luminaires, WallArea 160, RoomIndex 4.8 and B 600.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 8,
                        YDimension = 12,
                        RoomIndex = 4.8,
                        NumberOfLuminaires = 96,
                        WallArea = 160,
                        B = 600
                    });
                    // 12 × 4 repeats every value of 4 × 12.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 12,
                        YDimension = 4,
                        RoomIndex = 3,
                        NumberOfLuminaires = 48,
                        WallArea = 128,
                        B = 375
                    });
                    // 12 × 6: RoomIndex 72 / 18 = 4, WallArea 8 × 18 = 144, and B = 1000 × 72 /
                    // 144 = 500.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 12,
                        YDimension = 6,
                        RoomIndex = 4,
                        NumberOfLuminaires = 72,
                        WallArea = 144,
                        B = 500
                    });
                    // Last row: 12 × 8 repeats every value of 8 × 12.
                    _illuminanceCalculationData.Add(new IndirectIlluminanceData()
                    {
                        XDimension = 12,
                        YDimension = 8,
                        RoomIndex = 4.8,
                        NumberOfLuminaires = 96,
                        WallArea = 160,
                        B = 600
                    });
                }

                // Returns the shared list itself, not a copy, so changes a caller makes to it are
                // seen by every later reader.
                return _illuminanceCalculationData;
            }
        }

        /// <summary>
        /// Backing store for GeometricFactorsData, null until that property is first read.
        /// </summary>
        private static List<GeometricFactorsData> _geometricFactorsData;

        /// <summary>
        /// Four factors, Fgl1 to Fgl4, for each of the 19 room sizes, in the same order and with
        /// the same RoomIndex values as IlluminanceCalculationData. RoomIndex alone is not a key. 2
        /// × 12 and 4 × 3 share 1.71 but have Fgl1 0.448 against 0.394, and 8 × 8 and 12 × 6 share
        /// 4 but have Fgl2 −0.012 against −0.003, so a lookup must match both dimensions.
        /// </summary>
        public static List<GeometricFactorsData> GeometricFactorsData
        {
            get
            {
                // Built only on the first read; later reads return the stored list.
                if (_geometricFactorsData == null)
                {
                    // Each row sits on one line, in the same XDimension and YDimension order as
                    // the other room tables, so row i matches row i there while the lists are
                    // unmodified.
                    _geometricFactorsData = new List<GeometricFactorsData>();
                    // Within each XDimension, Fgl1 falls and Fgl3 rises as YDimension grows. For
                    // XDimension 2, Fgl1 goes from 0.69 here to 0.448 at 2 × 12, and Fgl3 from
                    // 0.085 to 0.272.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 2, YDimension = 2, RoomIndex = 1, Fgl1 = 0.69, Fgl2 = 0.109, Fgl3 = 0.085, Fgl4 = -0.016 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 2, YDimension = 3, RoomIndex = 1.2, Fgl1 = 0.578, Fgl2 = 0.2, Fgl3 = 0.127, Fgl4 = -0.018 });
                    // 2 × 4 and 4 × 2 carry identical factors. Each size listed in both orders (2
                    // × 4, 4 × 8, 4 × 12, 8 × 12) has the same four values both ways round.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 2, YDimension = 4, RoomIndex = 1.33, Fgl1 = 0.528, Fgl2 = 0.218, Fgl3 = 0.17, Fgl4 = -0.017 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 2, YDimension = 6, RoomIndex = 1.5, Fgl1 = 0.485, Fgl2 = 0.215, Fgl3 = 0.222, Fgl4 = -0.012 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 2, YDimension = 8, RoomIndex = 1.6, Fgl1 = 0.466, Fgl2 = 0.207, Fgl3 = 0.249, Fgl4 = -0.006 });
                    // Fgl4 changes sign within this block: negative from 2 × 2 to 2 × 8 (−0.016 up
                    // to −0.006) and positive, 0.005, here. Code that takes a logarithm or square
                    // root of a factor has to allow for negative values.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 2, YDimension = 12, RoomIndex = 1.71, Fgl1 = 0.448, Fgl2 = 0.198, Fgl3 = 0.272, Fgl4 = 0.005 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 4, YDimension = 2, RoomIndex = 1.33, Fgl1 = 0.528, Fgl2 = 0.218, Fgl3 = 0.17, Fgl4 = -0.017 });
                    // 4 × 3 shares RoomIndex 1.71 with 2 × 12 but not its factors: Fgl1 is 0.394
                    // against 0.448 and Fgl3 0.268 against 0.272.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 4, YDimension = 3, RoomIndex = 1.71, Fgl1 = 0.394, Fgl2 = 0.275, Fgl3 = 0.268, Fgl4 = -0.02 });
                    // 4 × 4: Fgl1 0.338 has fallen to about half of its 2 × 2 value of 0.69, while
                    // Fgl3 has risen from 0.085 to 0.351.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 4, YDimension = 4, RoomIndex = 2, Fgl1 = 0.338, Fgl2 = 0.257, Fgl3 = 0.351, Fgl4 = -0.018 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 4, YDimension = 6, RoomIndex = 2.4, Fgl1 = 0.296, Fgl2 = 0.203, Fgl3 = 0.449, Fgl4 = -0.006 });
                    // Fgl4 turns positive at 4 × 8 (0.006) in the XDimension 4 block and stays
                    // positive for every larger room listed after it.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 4, YDimension = 8, RoomIndex = 2.67, Fgl1 = 0.28, Fgl2 = 0.165, Fgl3 = 0.499, Fgl4 = 0.006 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 4, YDimension = 12, RoomIndex = 3, Fgl1 = 0.264, Fgl2 = 0.125, Fgl3 = 0.541, Fgl4 = 0.027 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 8, YDimension = 4, RoomIndex = 2.67, Fgl1 = 0.28, Fgl2 = 0.165, Fgl3 = 0.499, Fgl4 = 0.006 });
                    // 8 × 6 still has a positive Fgl2 (0.058), while its Fgl4 (0.032) is already
                    // positive.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 8, YDimension = 6, RoomIndex = 3.43, Fgl1 = 0.248, Fgl2 = 0.058, Fgl3 = 0.628, Fgl4 = 0.032 });
                    // Fgl2 turns negative at 8 × 8 (−0.012) and stays negative for 8 × 12, 12 × 6
                    // and 12 × 8. So neither Fgl2 nor Fgl4 keeps one sign across the table.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 8, YDimension = 8, RoomIndex = 4, Fgl1 = 0.239, Fgl2 = -0.012, Fgl3 = 0.69, Fgl4 = 0.058 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 8, YDimension = 12, RoomIndex = 4.8, Fgl1 = 0.232, Fgl2 = -0.084, Fgl3 = 0.74, Fgl4 = 0.098 });
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 12, YDimension = 4, RoomIndex = 3, Fgl1 = 0.264, Fgl2 = 0.125, Fgl3 = 0.541, Fgl4 = 0.027 });
                    // 12 × 6 has the same RoomIndex 4 as 8 × 8, yet every factor differs slightly
                    // (Fgl1 0.238 against 0.239, Fgl3 0.677 against 0.69), so which of the two
                    // rows is found depends on both dimensions.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 12, YDimension = 6, RoomIndex = 4, Fgl1 = 0.238, Fgl2 = -0.003, Fgl3 = 0.677, Fgl4 = 0.063 });
                    // Last row: 12 × 8 repeats 8 × 12, and both have the smallest Fgl1 (0.232) and
                    // largest Fgl3 (0.74) in the table.
                    _geometricFactorsData.Add(new GeometricFactorsData() { XDimension = 12, YDimension = 8, RoomIndex = 4.8, Fgl1 = 0.232, Fgl2 = -0.084, Fgl3 = 0.74, Fgl4 = 0.098 });
                }

                // Returns the shared list; changes a caller makes to it are seen by every later
                // reader.
                return _geometricFactorsData;
            }
        }

        /// <summary>
        /// Backing store for TransferFactorValues, null until that property is first read.
        /// </summary>
        private static List<TransferFactorValue> _transferFactorValues;

        /// <summary>
        /// 95 rows in five groups of 19. Each group has one RC and RW pair, in the order (0.7,
        /// 0.5), (0.7, 0.3), (0.5, 0.5), (0.5, 0.3), (0.3, 0.3), and lists the 19 rooms in the same
        /// order as the other room tables. In an unmodified list, group g and room i sit at index
        /// 19 × g + i: RC 0.5, RW 0.5 and room 4 × 4 give 19 × 2 + 8 = 46. Each combination of
        /// XDimension, YDimension, RC and RW appears once.
        /// </summary>
        public static List<TransferFactorValue> TransferFactorValues
        {
            get
            {
                // Built only on the first read; later reads return the stored list.
                if (_transferFactorValues == null)
                {
                    // RR is 0.2 in every row, so a search for any other RR finds nothing. RC, RW
                    // and RR are compared as doubles. The same literal, such as 0.3, always
                    // matches, but a computed value may not: 0.1 + 0.2 is not equal to 0.3 in
                    // double arithmetic, so callers that derive reflectances should round or
                    // compare with a tolerance.
                    _transferFactorValues = new List<TransferFactorValue>();
                    // Not all of this table is tabulated CIE 190 data: the RC 0.5, RW 0.3, RR 0.2
                    // group and the two entries 8 × 8 RC 0.7, RW 0.5, RR 0.2 F_TCW and 2 × 12 RC
                    // 0.3, RW 0.3, RR 0.2 F_TFW hold values of the three-surface flux-transfer
                    // model.
                    // This group uses RC 0.7, RW 0.5, RR 0.2. The three factors fall as the room
                    // grows, and for every room F_TCW is the largest and F_TFW the smallest.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 2,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.220,
                        F_TWW = 0.422,
                        F_TCW = 0.646
                    });
                    // 2 × 3 in the first group. The factors keep the ordering F_TFW 0.199 < F_TWW
                    // 0.376 < F_TCW 0.571.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 3,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.199,
                        F_TWW = 0.376,
                        F_TCW = 0.571
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.187,
                        F_TWW = 0.351,
                        F_TCW = 0.531
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.174,
                        F_TWW = 0.322,
                        F_TCW = 0.488
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.167,
                        F_TWW = 0.307,
                        F_TCW = 0.466
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 12,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.160,
                        F_TWW = 0.290,
                        F_TCW = 0.443
                    });
                    // 4 × 2 repeats every factor of 2 × 4 in this group.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 2,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.187,
                        F_TWW = 0.351,
                        F_TCW = 0.531
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 3,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.158,
                        F_TWW = 0.295,
                        F_TCW = 0.439
                    });
                    // 4 × 4 in the first group: 0.142, 0.265 and 0.389, each well below the 2 × 2
                    // values 0.220, 0.422 and 0.646.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.142,
                        F_TWW = 0.265,
                        F_TCW = 0.389
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.124,
                        F_TWW = 0.230,
                        F_TCW = 0.335
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.115,
                        F_TWW = 0.211,
                        F_TCW = 0.307
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 12,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.105,
                        F_TWW = 0.190,
                        F_TCW = 0.279
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.115,
                        F_TWW = 0.211,
                        F_TCW = 0.307
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.094,
                        F_TWW = 0.175,
                        F_TCW = 0.247
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.083,
                        F_TWW = 0.155,
                        F_TCW = 0.215
                    });
                    // 8 × 12 and its mirror 12 × 8 hold the smallest factors of this group: F_TFW
                    // 0.071, F_TWW 0.133 and F_TCW 0.183.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 12,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.071,
                        F_TWW = 0.133,
                        F_TCW = 0.183
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.105,
                        F_TWW = 0.190,
                        F_TCW = 0.279
                    });
                    // 12 × 6 shares RoomIndex 4 with 8 × 8 but its factors differ slightly: F_TWW
                    // 0.153 against 0.155 and F_TCW 0.216 against 0.215. Lookups should match the
                    // two dimensions, not a room index.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.083,
                        F_TWW = 0.153,
                        F_TCW = 0.216
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.071,
                        F_TWW = 0.133,
                        F_TCW = 0.183
                    });


                    // Start of the RC 0.7, RW 0.3 group. Compared with RW 0.5 at 2 × 2, lowering
                    // RW cuts F_TWW most, from 0.422 to 0.217. F_TCW falls from 0.646 to 0.553 and
                    // F_TFW from 0.220 to 0.188. F_TFW < F_TWW < F_TCW still holds for every room
                    // in this group.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 2,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.188,
                        F_TWW = 0.217,
                        F_TCW = 0.553
                    });
                    // 2 × 3 with RW 0.3: 0.173, 0.196 and 0.497. The F_TFW to F_TWW gap is now
                    // small, 0.023, against 0.177 at RW 0.5.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 3,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.173,
                        F_TWW = 0.196,
                        F_TCW = 0.497
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.164,
                        F_TWW = 0.184,
                        F_TCW = 0.465
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.154,
                        F_TWW = 0.171,
                        F_TCW = 0.432
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.149,
                        F_TWW = 0.164,
                        F_TCW = 0.415
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 12,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.143,
                        F_TWW = 0.156,
                        F_TCW = 0.397
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 2,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.164,
                        F_TWW = 0.184,
                        F_TCW = 0.465
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 3,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.142,
                        F_TWW = 0.159,
                        F_TCW = 0.393
                    });
                    // 4 × 4 with RC 0.7, RW 0.3: 0.129, 0.144 and 0.351. Set against the RC 0.7,
                    // RW 0.5 row (0.142, 0.265, 0.389), F_TWW again drops the most.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.129,
                        F_TWW = 0.144,
                        F_TCW = 0.351
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.114,
                        F_TWW = 0.127,
                        F_TCW = 0.307
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.106,
                        F_TWW = 0.117,
                        F_TCW = 0.283
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 12,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.098,
                        F_TWW = 0.106,
                        F_TCW = 0.259
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.106,
                        F_TWW = 0.117,
                        F_TCW = 0.283
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.088,
                        F_TWW = 0.098,
                        F_TCW = 0.231
                    });
                    // 8 × 8 in this group: 0.078, 0.088 and 0.203. The same values recur at 12 × 6
                    // for F_TFW only (0.078); the other two differ (0.086, 0.204).
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.078,
                        F_TWW = 0.088,
                        F_TCW = 0.203
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 12,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.067,
                        F_TWW = 0.076,
                        F_TCW = 0.174
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 4,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.098,
                        F_TWW = 0.106,
                        F_TCW = 0.259
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 6,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.078,
                        F_TWW = 0.086,
                        F_TCW = 0.204
                    });
                    // Last row of the RC 0.7, RW 0.3 group: 12 × 8 repeats 8 × 12 with 0.067,
                    // 0.076 and 0.174.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 8,
                        RC = 0.7,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.067,
                        F_TWW = 0.076,
                        F_TCW = 0.174
                    });


                    // Start of the RC 0.5, RW 0.5 group. Compared with RC 0.7 at the same RW for 2
                    // × 2, lowering RC cuts F_TCW most, from 0.646 to 0.445, while F_TWW goes from
                    // 0.422 to 0.380 and F_TFW from 0.220 to 0.198. F_TFW < F_TWW < F_TCW holds
                    // for every room in this group too.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 2,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.198,
                        F_TWW = 0.380,
                        F_TCW = 0.445
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 3,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.178,
                        F_TWW = 0.338,
                        F_TCW = 0.393
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.166,
                        F_TWW = 0.314,
                        F_TCW = 0.365
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.154,
                        F_TWW = 0.287,
                        F_TCW = 0.335
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.147,
                        F_TWW = 0.273,
                        F_TCW = 0.32
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 12,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.141,
                        F_TWW = 0.257,
                        F_TCW = 0.304
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 2,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.166,
                        F_TWW = 0.314,
                        F_TCW = 0.364
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 3,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.140,
                        F_TWW = 0.263,
                        F_TCW = 0.301
                    });
                    // 4 × 4 with RC 0.5, RW 0.5 is index 46 in an unmodified list: 0.125, 0.235
                    // and 0.267.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.125,
                        F_TWW = 0.235,
                        F_TCW = 0.267
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.108,
                        F_TWW = 0.204,
                        F_TCW = 0.230
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.100,
                        F_TWW = 0.187,
                        F_TCW = 0.211
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 12,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.091,
                        F_TWW = 0.167,
                        F_TCW = 0.191
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.100,
                        F_TWW = 0.187,
                        F_TCW = 0.211
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.081,
                        F_TWW = 0.154,
                        F_TCW = 0.169
                    });
                    // 8 × 8 in this group: F_TWW 0.137 and F_TCW 0.147 lie within 0.01 of each
                    // other, against a 0.224 gap at 2 × 2 with RC 0.7, RW 0.5.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.071,
                        F_TWW = 0.137,
                        F_TCW = 0.147
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 12,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.061,
                        F_TWW = 0.117,
                        F_TCW = 0.125
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.091,
                        F_TWW = 0.167,
                        F_TCW = 0.191
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.071,
                        F_TWW = 0.134,
                        F_TCW = 0.148
                    });
                    // Last row of the RC 0.5, RW 0.5 group: 12 × 8 repeats 8 × 12 with 0.061,
                    // 0.117 and 0.125.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.5,
                        RR = 0.2,
                        F_TFW = 0.061,
                        F_TWW = 0.117,
                        F_TCW = 0.125
                    });



                    // This group uses RC 0.5, RW 0.3, RR 0.2.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 2,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.172,
                        F_TWW = 0.198,
                        F_TCW = 0.386
                    });
                    // 2 × 3 with RC 0.5, RW 0.3: 0.157, 0.179 and 0.346. F_TFW < F_TWW < F_TCW
                    // holds for every room in this group.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 3,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.157,
                        F_TWW = 0.179,
                        F_TCW = 0.346
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.148,
                        F_TWW = 0.167,
                        F_TCW = 0.324
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.138,
                        F_TWW = 0.155,
                        F_TCW = 0.301
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.133,
                        F_TWW = 0.147,
                        F_TCW = 0.288
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 12,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.128,
                        F_TWW = 0.140,
                        F_TCW = 0.276
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 2,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.148,
                        F_TWW = 0.167,
                        F_TCW = 0.324
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 3,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.126,
                        F_TWW = 0.143,
                        F_TCW = 0.273
                    });
                    // 4 × 4 with RC 0.5, RW 0.3: 0.114, 0.129 and 0.244. Against RC 0.5, RW 0.5
                    // (0.125, 0.235, 0.267), lowering RW again hits F_TWW hardest.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.114,
                        F_TWW = 0.129,
                        F_TCW = 0.244
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.100,
                        F_TWW = 0.113,
                        F_TCW = 0.212
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.093,
                        F_TWW = 0.104,
                        F_TCW = 0.196
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 12,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.085,
                        F_TWW = 0.094,
                        F_TCW = 0.179
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.093,
                        F_TWW = 0.104,
                        F_TCW = 0.196
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.076,
                        F_TWW = 0.087,
                        F_TCW = 0.159
                    });
                    // 8 × 8 with RC 0.5, RW 0.3: 0.067, 0.078 and 0.140. 12 × 6 in this group has
                    // F_TCW 0.140 as well, but F_TFW 0.068 and F_TWW 0.077.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.067,
                        F_TWW = 0.078,
                        F_TCW = 0.140
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 12,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.058,
                        F_TWW = 0.067,
                        F_TCW = 0.120
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 4,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.085,
                        F_TWW = 0.094,
                        F_TCW = 0.179
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 6,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.068,
                        F_TWW = 0.077,
                        F_TCW = 0.140
                    });
                    // Last row of the RC 0.5, RW 0.3 group: 12 × 8 repeats 8 × 12 with 0.058,
                    // 0.067 and 0.120.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 8,
                        RC = 0.5,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.058,
                        F_TWW = 0.067,
                        F_TCW = 0.120
                    });




                    // Start of the RC 0.3, RW 0.3 group, the last of the five, where the lowest RC
                    // and RW give the smallest factors. For 2 × 2 they are 0.157, 0.181 and 0.227,
                    // against 0.220, 0.422 and 0.646 in the first group. F_TFW < F_TWW < F_TCW
                    // holds for every room here as well.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 2,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.157,
                        F_TWW = 0.181,
                        F_TCW = 0.227
                    });
                    // 2 × 3 with RC 0.3, RW 0.3: 0.141, 0.162 and 0.203. The three factors now lie
                    // within 0.062 of each other.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 3,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.141,
                        F_TWW = 0.162,
                        F_TCW = 0.203
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 4,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.132,
                        F_TWW = 0.151,
                        F_TCW = 0.190
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 6,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.123,
                        F_TWW = 0.139,
                        F_TCW = 0.176
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 8,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.118,
                        F_TWW = 0.132,
                        F_TCW = 0.169
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 2,
                        YDimension = 12,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.113,
                        F_TWW = 0.124,
                        F_TCW = 0.161
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 2,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.132,
                        F_TWW = 0.151,
                        F_TCW = 0.190
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 3,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.112,
                        F_TWW = 0.128,
                        F_TCW = 0.159
                    });
                    // 4 × 4 with RC 0.3, RW 0.3: 0.100, 0.115 and 0.142. With a 19-row group, this
                    // is index 19 × 4 + 8 = 84 in an unmodified list.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 4,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.100,
                        F_TWW = 0.115,
                        F_TCW = 0.142
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 6,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.087,
                        F_TWW = 0.101,
                        F_TCW = 0.124
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 8,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.081,
                        F_TWW = 0.092,
                        F_TCW = 0.114
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 4,
                        YDimension = 12,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.074,
                        F_TWW = 0.083,
                        F_TCW = 0.104
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 4,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.081,
                        F_TWW = 0.092,
                        F_TCW = 0.114
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 6,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.066,
                        F_TWW = 0.077,
                        F_TCW = 0.092
                    });
                    // 8 × 8 with RC 0.3, RW 0.3: 0.058, 0.069 and 0.081. 12 × 6 in this group
                    // holds the same three values.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 8,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.058,
                        F_TWW = 0.069,
                        F_TCW = 0.081
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 8,
                        YDimension = 12,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.049,
                        F_TWW = 0.059,
                        F_TCW = 0.069
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 4,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.074,
                        F_TWW = 0.083,
                        F_TCW = 0.104
                    });
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 6,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.058,
                        F_TWW = 0.067,
                        F_TCW = 0.081
                    });
                    // Last row of the table, index 94: 12 × 8 with RC 0.3, RW 0.3 repeats 8 × 12
                    // and holds the smallest factors overall, 0.049, 0.059 and 0.069.
                    _transferFactorValues.Add(new TransferFactorValue()
                    {
                        XDimension = 12,
                        YDimension = 8,
                        RC = 0.3,
                        RW = 0.3,
                        RR = 0.2,
                        F_TFW = 0.049,
                        F_TWW = 0.059,
                        F_TCW = 0.069
                    });

                }

                // Returns the shared list; changes a caller makes to it are seen by every later
                // reader.
                return _transferFactorValues;
            }
        }
    }
}
