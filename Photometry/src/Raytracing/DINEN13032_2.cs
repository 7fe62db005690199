/*
 * Computes a utilization factor for an IntensityDistribution from lookup tables keyed by room
 * index k, the ratio SHR and reflectances RC, RW and RF. Each table is a static list, built on the
 * first read of its property and reused afterwards. CalcUF rejects any k or shr absent from Ks or
 * SHRs, then calls CalcDFL, and also CalcDFU when suspended is set. Each of those picks one
 * coefficient row by k and shr and sums four flux values weighted by it and scaled down by 1000.
 * CalcUF turns these sums and the upward and downward flux into fractions of LampFlux and weights
 * them with transfer factors from the interreflexion row for k and the first triple in Rs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Photometry.Distribution;

namespace Photometry.Raytracing
{
    /// <summary>
    /// Every member is static, so the class is used without an instance. All callers share the same
    /// table lists, and those lists are the only state it keeps.
    /// </summary>
    public class DINEN13032_2
    {
        /// <summary>
        /// Backing field for SHRs; it stays null until the getter first runs, which fills it once.
        /// </summary>
        private static List<double> _sHRs;

        /// <summary>
        /// Gibt die gültigen Werte für das Verhältnis SHR zurück.
        /// </summary>
        public static List<double> SHRs
        {
            get
            {
                // The null check builds the list only once. Later reads return the same instance,
                // so a caller that adds or removes entries changes what the shr validation in
                // CalcDFL, CalcDFU and CalcUF accepts from then on.
                if (_sHRs == null)
                {
                    // Five allowed ratios, from 1 to 2 in steps of 0.25. Contains compares doubles
                    // by exact value, so shr = 1.3 or 1.0000001 is rejected and the calling method
                    // returns 0.0. The default argument 1.0 equals the first entry.
                    _sHRs = new List<double>();
                    _sHRs.Add(1);
                    _sHRs.Add(1.25);
                    _sHRs.Add(1.5);
                    _sHRs.Add(1.75);
                    _sHRs.Add(2);
                }
                // No copy is made; every read hands out this one list.
                return _sHRs;
            }
        }

        /// <summary>
        /// Backing field for Ks, filled on the first read of that property.
        /// </summary>
        private static List<double> _ks;

        /// <summary>
        /// Gibt die gültigen Werte für den Raumindex k zurück.
        /// </summary>
        public static List<double> Ks
        {
            get
            {
                if (_ks == null)
                {
                    // Ten room index values from 0.6 to 5. Both coefficient tables and both
                    // interreflexion tables have rows for exactly these k values, so a k that
                    // passes this list is found in them by exact equality.
                    _ks = new List<double>();
                    _ks.Add(0.6);
                    _ks.Add(0.8);
                    _ks.Add(1);
                    _ks.Add(1.25);
                    _ks.Add(1.5);
                    _ks.Add(2);
                    _ks.Add(2.5);
                    _ks.Add(3);
                    _ks.Add(4);
                    _ks.Add(5);
                }
                return _ks;
            }
        }

        /// <summary>
        /// Backing field for Rs; each element is a three-entry array that CalcUF reads by index as
        /// RC, RW and RF.
        /// </summary>
        private static List<double[]> _rs;

        /// <summary>
        /// Gibt die gültigen Kombinationen für die Reflektionsgrade RC, RW und RF zurück.
        /// </summary>
        public static List<double[]> Rs
        {
            get
            {
                if (_rs == null)
                {
                    // Eight reflectance triples, each with RF 0.2. CalcUF reads the triple at
                    // index 0 (RC 0.7, RW 0.5, RF 0.2), so inserting a triple before it or
                    // reordering the list changes the reflectances used in every utilization
                    // factor.
                    _rs = new List<double[]>();
                    _rs.Add((new double[] { 0.7, 0.5, 0.2 }));
                    _rs.Add((new double[] { 0.7, 0.3, 0.2 }));
                    _rs.Add((new double[] { 0.7, 0.1, 0.2 }));
                    _rs.Add((new double[] { 0.5, 0.5, 0.2 }));
                    _rs.Add((new double[] { 0.5, 0.3, 0.2 }));
                    _rs.Add((new double[] { 0.5, 0.1, 0.2 }));
                    _rs.Add((new double[] { 0.3, 0.3, 0.2 }));
                    _rs.Add((new double[] { 0.3, 0.1, 0.2 }));
                }
                // Both the list and its inner arrays are shared. Writing to Rs[0][1], for example,
                // would change the RW that every later CalcUF call matches against.
                return _rs;
            }
        }

        /// <summary>
        /// Backing field for InterreflexionValues, the transfer-factor table CalcUF reads when
        /// suspended is false.
        /// </summary>
        private static List<InterreflexionValue> _interreflexionValues;

        /// <summary>
        /// Gibt die Interreflexionswerte für alle Reflektionen zurück.
        /// </summary>
        public static List<InterreflexionValue> InterreflexionValues
        {
            get
            {
                if (_interreflexionValues == null)
                {
                    // Rows are grouped by k in the order of Ks, then by RC 0.8, 0.7, 0.5 and RW
                    // 0.7, 0.5, 0.3, giving nine rows per k and 90 in all; RF is 0.2 in every row.
                    // CalcUF matches all four keys by exact equality, so a k, RC or RW outside
                    // these values finds no row.
                    _interreflexionValues = new List<InterreflexionValue>();
                    // Each row supplies TF_FF, TF_WF and TF_CF. CalcUF multiplies them in that
                    // order by the directly reached downward fraction, the rest of the downward
                    // fraction and the upward fraction.
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.453, TF_WF = 0.392, TF_FF = 1.082 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.341, TF_WF = 0.215, TF_FF = 1.049 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.271, TF_WF = 0.105, TF_FF = 1.029 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.386, TF_WF = 0.373, TF_FF = 1.075 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.293, TF_WF = 0.207, TF_FF = 1.046 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.235, TF_WF = 0.102, TF_FF = 1.027 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.261, TF_WF = 0.338, TF_FF = 1.064 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.203, TF_WF = 0.192, TF_FF = 1.039 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.6, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.165, TF_WF = 0.096, TF_FF = 1.023 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.537, TF_WF = 0.450, TF_FF = 1.096 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.426, TF_WF = 0.256, TF_FF = 1.063 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.352, TF_WF = 0.128, TF_FF = 1.041 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.456, TF_WF = 0.425, TF_FF = 1.087 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.366, TF_WF = 0.245, TF_FF = 1.057 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.305, TF_WF = 0.123, TF_FF = 1.037 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.308, TF_WF = 0.380, TF_FF = 1.071 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.253, TF_WF = 0.224, TF_FF = 1.047 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 0.8, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.214, TF_WF = 0.114, TF_FF = 1.030 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.598, TF_WF = 0.491, TF_FF = 1.107 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.492, TF_WF = 0.288, TF_FF = 1.075 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.418, TF_WF = 0.147, TF_FF = 1.052 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.508, TF_WF = 0.462, TF_FF = 1.096 });
                    // With k = 1 this is the row CalcUF reaches through Rs[0]. Its factors 1.067,
                    // 0.274 and 0.423 are the ones used in the worked example at the final sum of
                    // CalcUF.
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.423, TF_WF = 0.274, TF_FF = 1.067 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.362, TF_WF = 0.141, TF_FF = 1.047 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.343, TF_WF = 0.409, TF_FF = 1.076 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.291, TF_WF = 0.248, TF_FF = 1.053 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.253, TF_WF = 0.129, TF_FF = 1.036 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.654, TF_WF = 0.530, TF_FF = 1.118 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.556, TF_WF = 0.320, TF_FF = 1.087 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.484, TF_WF = 0.166, TF_FF = 1.064 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.556, TF_WF = 0.497, TF_FF = 1.105 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.477, TF_WF = 0.302, TF_FF = 1.078 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.418, TF_WF = 0.158, TF_FF = 1.057 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.376, TF_WF = 0.435, TF_FF = 1.081 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.328, TF_WF = 0.270, TF_FF = 1.060 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.25, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.292, TF_WF = 0.143, TF_FF = 1.043 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.695, TF_WF = 0.558, TF_FF = 1.127 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.605, TF_WF = 0.344, TF_FF = 1.097 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.536, TF_WF = 0.181, TF_FF = 1.075 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.591, TF_WF = 0.522, TF_FF = 1.112 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.519, TF_WF = 0.324, TF_FF = 1.086 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.463, TF_WF = 0.172, TF_FF = 1.066 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.400, TF_WF = 0.455, TF_FF = 1.085 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.356, TF_WF = 0.287, TF_FF = 1.065 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 1.5, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.322, TF_WF = 0.154, TF_FF = 1.049 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.752, TF_WF = 0.597, TF_FF = 1.139 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.674, TF_WF = 0.378, TF_FF = 1.113 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.612, TF_WF = 0.204, TF_FF = 1.092 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.639, TF_WF = 0.556, TF_FF = 1.122 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.578, TF_WF = 0.355, TF_FF = 1.099 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.527, TF_WF = 0.193, TF_FF = 1.081 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.433, TF_WF = 0.481, TF_FF = 1.090 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.396, TF_WF = 0.311, TF_FF = 1.073 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.366, TF_WF = 0.171, TF_FF = 1.059 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.788, TF_WF = 0.623, TF_FF = 1.147 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.720, TF_WF = 0.402, TF_FF = 1.124 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.665, TF_WF = 0.220, TF_FF = 1.105 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.671, TF_WF = 0.579, TF_FF = 1.128 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.617, TF_WF = 0.376, TF_FF = 1.108 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.572, TF_WF = 0.207, TF_FF = 1.092 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.454, TF_WF = 0.498, TF_FF = 1.094 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.423, TF_WF = 0.327, TF_FF = 1.079 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 2.5, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.396, TF_WF = 0.182, TF_FF = 1.066 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.813, TF_WF = 0.641, TF_FF = 1.153 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.753, TF_WF = 0.420, TF_FF = 1.133 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.703, TF_WF = 0.232, TF_FF = 1.115 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.692, TF_WF = 0.595, TF_FF = 1.133 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.645, TF_WF = 0.392, TF_FF = 1.115 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.605, TF_WF = 0.218, TF_FF = 1.100 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.470, TF_WF = 0.510, TF_FF = 1.096 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.442, TF_WF = 0.339, TF_FF = 1.083 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 3, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.418, TF_WF = 0.190, TF_FF = 1.071 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.846, TF_WF = 0.664, TF_FF = 1.162 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.798, TF_WF = 0.443, TF_FF = 1.145 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.756, TF_WF = 0.249, TF_FF = 1.130 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.721, TF_WF = 0.616, TF_FF = 1.140 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.683, TF_WF = 0.413, TF_FF = 1.125 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.649, TF_WF = 0.233, TF_FF = 1.112 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.489, TF_WF = 0.526, TF_FF = 1.099 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.467, TF_WF = 0.355, TF_FF = 1.089 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 4, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.447, TF_WF = 0.202, TF_FF = 1.079 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.866, TF_WF = 0.679, TF_FF = 1.167 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.826, TF_WF = 0.459, TF_FF = 1.152 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.790, TF_WF = 0.261, TF_FF = 1.140 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.738, TF_WF = 0.629, TF_FF = 1.144 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.707, TF_WF = 0.426, TF_FF = 1.132 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.7, RW = 0.3, RF = 0.2, TF_CF = 0.678, TF_WF = 0.243, TF_FF = 1.121 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.502, TF_WF = 0.536, TF_FF = 1.102 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.483, TF_WF = 0.365, TF_FF = 1.093 });
                    _interreflexionValues.Add(new InterreflexionValue { k = 5, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.466, TF_WF = 0.210, TF_FF = 1.084 });
                }
                return _interreflexionValues;
            }
        }

        /// <summary>
        /// Backing field for InterreflexionValuesSuspended, read by CalcUF only when suspended is
        /// true.
        /// </summary>
        private static List<InterreflexionValueSuspended> _interreflexionValuesSuspended;

        /// <summary>
        /// Gibt die Interreflexionswerte für suspendierte Leuchten für alle Reflektionen zurück.
        /// </summary>
        public static List<InterreflexionValueSuspended> InterreflexionValuesSuspended
        {
            get
            {
                if (_interreflexionValuesSuspended == null)
                {
                    // Same key layout as InterreflexionValues: k first, then RC, then RW, with RF
                    // 0.2 in every row. Each row adds TF_SF, which CalcUF multiplies by the upward
                    // fraction left over after DFU. A lookup returns the earliest row in list
                    // order whose four keys match, so row order decides which factors are used.
                    _interreflexionValuesSuspended = new List<InterreflexionValueSuspended>();
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.356, TF_SF = 0.266, TF_WF = 0.354, TF_FF = 1.070 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.252, TF_SF = 0.127, TF_WF = 0.191, TF_FF = 1.039 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.193, TF_SF = 0.055, TF_WF = 0.093, TF_FF = 1.022 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.302, TF_SF = 0.246, TF_WF = 0.343, TF_FF = 1.066 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.217, TF_SF = 0.119, TF_WF = 0.187, TF_FF = 1.037 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.167, TF_SF = 0.052, TF_WF = 0.092, TF_FF = 1.020 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.204, TF_SF = 0.210, TF_WF = 0.323, TF_FF = 1.059 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.150, TF_SF = 0.104, TF_WF = 0.180, TF_FF = 1.034 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.6, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.118, TF_SF = 0.046, TF_WF = 0.089, TF_FF = 1.018 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.445, TF_SF = 0.335, TF_WF = 0.410, TF_FF = 1.082 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.335, TF_SF = 0.172, TF_WF = 0.229, TF_FF = 1.050 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.267, TF_SF = 0.079, TF_WF = 0.113, TF_FF = 1.030 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.377, TF_SF = 0.309, TF_WF = 0.394, TF_FF = 1.076 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.288, TF_SF = 0.161, TF_WF = 0.222, TF_FF = 1.047 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.232, TF_SF = 0.074, TF_WF = 0.111, TF_FF = 1.028 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.254, TF_SF = 0.262, TF_WF = 0.364, TF_FF = 1.065 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.199, TF_SF = 0.139, TF_WF = 0.210, TF_FF = 1.040 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 0.8, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.162, TF_SF = 0.065, TF_WF = 0.106, TF_FF = 1.023 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.513, TF_SF = 0.388, TF_WF = 0.452, TF_FF = 1.093 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.403, TF_SF = 0.210, TF_WF = 0.259, TF_FF = 1.060 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.331, TF_SF = 0.100, TF_WF = 0.130, TF_FF = 1.038 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.435, TF_SF = 0.358, TF_WF = 0.432, TF_FF = 1.085 });
                    // For k = 1 this is the first row matching Rs[0] (RC 0.7, RW 0.5, RF 0.2), so
                    // a suspended CalcUF with k = 1 takes TF_FF 1.055, TF_WF 0.250, TF_CF 0.346
                    // and TF_SF 0.196 from it.
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.346, TF_SF = 0.196, TF_WF = 0.250, TF_FF = 1.055 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.287, TF_SF = 0.094, TF_WF = 0.126, TF_FF = 1.035 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.293, TF_SF = 0.302, TF_WF = 0.394, TF_FF = 1.071 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.238, TF_SF = 0.169, TF_WF = 0.233, TF_FF = 1.046 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.0, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.201, TF_SF = 0.082, TF_WF = 0.119, TF_FF = 1.028 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.578, TF_SF = 0.439, TF_WF = 0.492, TF_FF = 1.104 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.471, TF_SF = 0.249, TF_WF = 0.289, TF_FF = 1.071 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.398, TF_SF = 0.122, TF_WF = 0.148, TF_FF = 1.049 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.490, TF_SF = 0.405, TF_WF = 0.467, TF_FF = 1.094 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.404, TF_SF = 0.231, TF_WF = 0.277, TF_FF = 1.065 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.344, TF_SF = 0.115, TF_WF = 0.143, TF_FF = 1.044 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.331, TF_SF = 0.340, TF_WF = 0.421, TF_FF = 1.076 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.278, TF_SF = 0.198, TF_WF = 0.255, TF_FF = 1.052 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.25, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.240, TF_SF = 0.100, TF_WF = 0.133, TF_FF = 1.034 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.626, TF_SF = 0.478, TF_WF = 0.523, TF_FF = 1.113 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.525, TF_SF = 0.279, TF_WF = 0.314, TF_FF = 1.081 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.452, TF_SF = 0.141, TF_WF = 0.162, TF_FF = 1.058 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.532, TF_SF = 0.440, TF_WF = 0.494, TF_FF = 1.101 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.450, TF_SF = 0.259, TF_WF = 0.299, TF_FF = 1.073 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.391, TF_SF = 0.132, TF_WF = 0.156, TF_FF = 1.052 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.359, TF_SF = 0.370, TF_WF = 0.441, TF_FF = 1.080 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.31, TF_SF = 0.222, TF_WF = 0.272, TF_FF = 1.057 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 1.5, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.273, TF_SF = 0.114, TF_WF = 0.144, TF_FF = 1.040 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.694, TF_SF = 0.532, TF_WF = 0.566, TF_FF = 1.127 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.604, TF_SF = 0.324, TF_WF = 0.350, TF_FF = 1.097 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.536, TF_SF = 0.169, TF_WF = 0.185, TF_FF = 1.075 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.590, TF_SF = 0.490, TF_WF = 0.532, TF_FF = 1.112 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.518, TF_SF = 0.300, TF_WF = 0.332, TF_FF = 1.086 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.462, TF_SF = 0.158, TF_WF = 0.177, TF_FF = 1.066 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.399, TF_SF = 0.411, TF_WF = 0.469, TF_FF = 1.085 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.356, TF_SF = 0.256, TF_WF = 0.297, TF_FF = 1.065 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.0, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.321, TF_SF = 0.136, TF_WF = 0.160, TF_FF = 1.049 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.739, TF_SF = 0.568, TF_WF = 0.596, TF_FF = 1.136 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.659, TF_SF = 0.355, TF_WF = 0.376, TF_FF = 1.110 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.595, TF_SF = 0.189, TF_WF = 0.202, TF_FF = 1.089 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.629, TF_SF = 0.523, TF_WF = 0.558, TF_FF = 1.120 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.565, TF_SF = 0.329, TF_WF = 0.355, TF_FF = 1.096 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.513, TF_SF = 0.176, TF_WF = 0.192, TF_FF = 1.078 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.425, TF_SF = 0.438, TF_WF = 0.488, TF_FF = 1.089 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.387, TF_SF = 0.280, TF_WF = 0.315, TF_FF = 1.071 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 2.5, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.356, TF_SF = 0.151, TF_WF = 0.172, TF_FF = 1.057 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.771, TF_SF = 0.594, TF_WF = 0.617, TF_FF = 1.144 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.699, TF_SF = 0.378, TF_WF = 0.396, TF_FF = 1.119 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.640, TF_SF = 0.205, TF_WF = 0.215, TF_FF = 1.099 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.656, TF_SF = 0.546, TF_WF = 0.576, TF_FF = 1.125 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.599, TF_SF = 0.350, TF_WF = 0.372, TF_FF = 1.104 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.551, TF_SF = 0.190, TF_WF = 0.204, TF_FF = 1.087 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.444, TF_SF = 0.458, TF_WF = 0.501, TF_FF = 1.092 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.410, TF_SF = 0.297, TF_WF = 0.328, TF_FF = 1.076 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 3.0, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.382, TF_SF = 0.163, TF_WF = 0.181, TF_FF = 1.063 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.813, TF_SF = 0.628, TF_WF = 0.645, TF_FF = 1.153 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.753, TF_SF = 0.410, TF_WF = 0.423, TF_FF = 1.133 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.703, TF_SF = 0.226, TF_WF = 0.234, TF_FF = 1.115 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.692, TF_SF = 0.577, TF_WF = 0.601, TF_FF = 1.133 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.645, TF_SF = 0.379, TF_WF = 0.396, TF_FF = 1.115 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.605, TF_SF = 0.210, TF_WF = 0.220, TF_FF = 1.100 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.469, TF_SF = 0.484, TF_WF = 0.519, TF_FF = 1.096 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.442, TF_SF = 0.321, TF_WF = 0.345, TF_FF = 1.083 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 4.0, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.418, TF_SF = 0.179, TF_WF = 0.194, TF_FF = 1.071 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.8, RW = 0.7, RF = 0.2, TF_CF = 0.839, TF_SF = 0.649, TF_WF = 0.663, TF_FF = 1.160 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.8, RW = 0.5, RF = 0.2, TF_CF = 0.789, TF_SF = 0.431, TF_WF = 0.441, TF_FF = 1.142 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.8, RW = 0.3, RF = 0.2, TF_CF = 0.745, TF_SF = 0.241, TF_WF = 0.247, TF_FF = 1.127 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.7, RW = 0.7, RF = 0.2, TF_CF = 0.715, TF_SF = 0.597, TF_WF = 0.616, TF_FF = 1.138 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.675, TF_SF = 0.398, TF_WF = 0.412, TF_FF = 1.123 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.7, RW = 0.5, RF = 0.2, TF_CF = 0.640, TF_SF = 0.224, TF_WF = 0.232, TF_FF = 1.110 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.5, RW = 0.7, RF = 0.2, TF_CF = 0.485, TF_SF = 0.501, TF_WF = 0.530, TF_FF = 1.099 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.5, RW = 0.5, RF = 0.2, TF_CF = 0.462, TF_SF = 0.336, TF_WF = 0.357, TF_FF = 1.088 });
                    _interreflexionValuesSuspended.Add(new InterreflexionValueSuspended { k = 5.0, RC = 0.5, RW = 0.3, RF = 0.2, TF_CF = 0.441, TF_SF = 0.190, TF_WF = 0.202, TF_FF = 1.078 });
                }
                return _interreflexionValuesSuspended;
            }
        }

        /// <summary>
        /// Backing field for GeometricMultiplicators, the coefficient table CalcDFL reads.
        /// </summary>
        private static List<GeometricMultiplicator> _geometricMultiplicators;

        /// <summary>
        /// Gibt die Geometriefaktoren für die direktes zu indirektem Verhältnisse zurück.
        /// </summary>
        public static List<GeometricMultiplicator> GeometricMultiplicators
        {
            get
            {
                if (_geometricMultiplicators == null)
                {
                    // One row for each of the 50 pairs of the ten k values and five SHR values,
                    // grouped by SHR and ordered by k inside each group. CalcDFL needs exactly one
                    // row per pair, so a second row for an existing pair would fail its Count()
                    // check and make the result 0.
                    _geometricMultiplicators = new List<GeometricMultiplicator>();
                    // Coefficients are whole numbers and may be negative. CalcDFL divides each
                    // weighted term by 1000, so GML1 = 943 weighs FCL1 by 0.943 and GML2 = -317
                    // subtracts 0.317 of FCL2.
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.6, SHR = 1, GML1 = 943, GML2 = -317, GML3 = 145, GML4 = -27 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.8, SHR = 1, GML1 = 752, GML2 = -33, GML3 = 81, GML4 = -16 });
                    // This row drives the CalcDFL worked example: with k 1 and SHR 1 the weights
                    // are 0.636, 0.121, 0.088 and -0.015 once divided by 1000.
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1, SHR = 1, GML1 = 636, GML2 = 121, GML3 = 88, GML4 = -15 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.25, SHR = 1, GML1 = 510, GML2 = 238, GML3 = 131, GML4 = -16 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.5, SHR = 1, GML1 = 429, GML2 = 275, GML3 = 202, GML4 = -18 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2, SHR = 1, GML1 = 354, GML2 = 248, GML3 = 350, GML4 = -15 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2.5, SHR = 1, GML1 = 286, GML2 = 190, GML3 = 470, GML4 = -3 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 3, SHR = 1, GML1 = 158, GML2 = 118, GML3 = 563, GML4 = 136 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 4, SHR = 1, GML1 = 236, GML2 = -6, GML3 = 684, GML4 = 60 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 5, SHR = 1, GML1 = 231, GML2 = -99, GML3 = 748, GML4 = 107 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.6, SHR = 1.25, GML1 = 1013, GML2 = -338, GML3 = 144, GML4 = -26 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.8, SHR = 1.25, GML1 = 893, GML2 = -112, GML3 = 102, GML4 = -19 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1, SHR = 1.25, GML1 = 692, GML2 = 151, GML3 = 65, GML4 = -11 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.25, SHR = 1.25, GML1 = 569, GML2 = 256, GML3 = 119, GML4 = -14 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.5, SHR = 1.25, GML1 = 498, GML2 = 274, GML3 = 197, GML4 = -17 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2, SHR = 1.25, GML1 = 355, GML2 = 284, GML3 = 337, GML4 = -13 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2.5, SHR = 1.25, GML1 = 317, GML2 = 184, GML3 = 471, GML4 = -2 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 3, SHR = 1.25, GML1 = 268, GML2 = 132, GML3 = 563, GML4 = 16 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 4, SHR = 1.25, GML1 = 242, GML2 = 5, GML3 = 685, GML4 = 61 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 5, SHR = 1.25, GML1 = 234, GML2 = -91, GML3 = 751, GML4 = 108 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.6, SHR = 1.5, GML1 = 1070, GML2 = -340, GML3 = 133, GML4 = -24 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.8, SHR = 1.5, GML1 = 934, GML2 = -45, GML3 = 58, GML4 = -11 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1, SHR = 1.5, GML1 = 774, GML2 = 168, GML3 = 38, GML4 = -6 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.25, SHR = 1.5, GML1 = 591, GML2 = 342, GML3 = 62, GML4 = -4 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.5, SHR = 1.5, GML1 = 435, GML2 = 420, GML3 = 141, GML4 = -9 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2, SHR = 1.5, GML1 = 353, GML2 = 334, GML3 = 316, GML4 = -9 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2.5, SHR = 1.5, GML1 = 293, GML2 = 254, GML3 = 447, GML4 = 2 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 3, SHR = 1.5, GML1 = 279, GML2 = 161, GML3 = 541, GML4 = 20 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 4, SHR = 1.5, GML1 = 236, GML2 = 26, GML3 = 679, GML4 = 53 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 5, SHR = 1.5, GML1 = 231, GML2 = -76, GML3 = 746, GML4 = 109 });
                    // For k 0.6 and 0.8 at SHR 1.75 and 2, all four coefficients are NaN. These
                    // pairs still pass the Ks and SHRs checks, so CalcDFL returns NaN for them,
                    // and CalcUF returns NaN as well because NaN carries through every product and
                    // sum.
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.6, SHR = 1.75, GML1 = double.NaN, GML2 = double.NaN, GML3 = double.NaN, GML4 = double.NaN });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.8, SHR = 1.75, GML1 = double.NaN, GML2 = double.NaN, GML3 = double.NaN, GML4 = double.NaN });
                    // From k 1 upward the SHR 1.75 rows are finite, so NaN appears only for k 0.6
                    // and 0.8 at the two largest ratios.
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1, SHR = 1.75, GML1 = 717, GML2 = 316, GML3 = -29, GML4 = 5 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.25, SHR = 1.75, GML1 = 529, GML2 = 480, GML3 = 3, GML4 = 5 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.5, SHR = 1.75, GML1 = 413, GML2 = 494, GML3 = 101, GML4 = -2 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2, SHR = 1.75, GML1 = 331, GML2 = 386, GML3 = 292, GML4 = -6 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2.5, SHR = 1.75, GML1 = 249, GML2 = 313, GML3 = 436, GML4 = 3 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 3, SHR = 1.75, GML1 = 238, GML2 = 209, GML3 = 538, GML4 = 21 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 4, SHR = 1.75, GML1 = 229, GML2 = 54, GML3 = 664, GML4 = 65 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 5, SHR = 1.75, GML1 = 219, GML2 = -51, GML3 = 737, GML4 = 112 });
                    // The same NaN case as the SHR 1.75 rows for k 0.6 and 0.8.
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.6, SHR = 2, GML1 = double.NaN, GML2 = double.NaN, GML3 = double.NaN, GML4 = double.NaN });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 0.8, SHR = 2, GML1 = double.NaN, GML2 = double.NaN, GML3 = double.NaN, GML4 = double.NaN });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1, SHR = 2, GML1 = 644, GML2 = 441, GML3 = -80, GML4 = 12 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.25, SHR = 2, GML1 = 459, GML2 = 588, GML3 = -32, GML4 = 9 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 1.5, SHR = 2, GML1 = 319, GML2 = 657, GML3 = 37, GML4 = 6 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2, SHR = 2, GML1 = 217, GML2 = 529, GML3 = 266, GML4 = -4 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 2.5, SHR = 2, GML1 = 206, GML2 = 407, GML3 = 390, GML4 = 10 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 3, SHR = 2, GML1 = 176, GML2 = 319, GML3 = 491, GML4 = 28 });
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 4, SHR = 2, GML1 = 192, GML2 = 100, GML3 = 658, GML4 = 67 });
                    // Last row: for k 5 and SHR 2 the weights after division are 0.204, -0.015,
                    // 0.718 and 0.114, so a larger FCL2 slightly lowers DFL here.
                    _geometricMultiplicators.Add(new GeometricMultiplicator { k = 5, SHR = 2, GML1 = 204, GML2 = -15, GML3 = 718, GML4 = 114 });
                }
                return _geometricMultiplicators;
            }
        }

        /// <summary>
        /// Backing field for GeometricMultiplicatorsSuspended, the coefficient table CalcDFU reads.
        /// </summary>
        private static List<GeometricMultiplicatorSuspended> _geometricMultiplicatorsSuspended;

        /// <summary>
        /// Gibt die Geometriefaktoren für die direktes zu indirektem Verhältnisse einer supendierten Leuchte zurück.
        /// </summary>
        public static List<GeometricMultiplicatorSuspended> GeometricMultiplicatorsSuspended
        {
            get
            {
                if (_geometricMultiplicatorsSuspended == null)
                {
                    // Same 50-row layout as GeometricMultiplicators, with GMU1 to GMU4 weighting
                    // FCU1 to FCU4 in CalcDFU. The values are again whole numbers divided by 1000
                    // at use. k 0.6 and 0.8 at SHR 1.75 and 2 hold NaN, which makes CalcDFU, and
                    // so a suspended CalcUF, return NaN.
                    _geometricMultiplicatorsSuspended = new List<GeometricMultiplicatorSuspended>();
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.6, SHR = 1, GMU1 = 124, GMU2 = 753, GMU3 = 130, GMU4 = 3 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.8, SHR = 1, GMU1 = 176, GMU2 = 463, GMU3 = 363, GMU4 = 7 });
                    // This row drives the CalcDFU worked example: with k 1 and SHR 1 the weights
                    // are 0.136, 0.373, 0.475 and 0.030 after division.
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1, SHR = 1, GMU1 = 136, GMU2 = 373, GMU3 = 475, GMU4 = 30 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.25, SHR = 1, GMU1 = 148, GMU2 = 199, GMU3 = 610, GMU4 = 57 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.5, SHR = 1, GMU1 = 134, GMU2 = 125, GMU3 = 666, GMU4 = 93 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2, SHR = 1, GMU1 = 102, GMU2 = 9, GMU3 = 749, GMU4 = 158 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2.5, SHR = 1, GMU1 = 138, GMU2 = -97, GMU3 = 765, GMU4 = 219 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 3, SHR = 1, GMU1 = 148, GMU2 = -157, GMU3 = 764, GMU4 = 271 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 4, SHR = 1, GMU1 = 156, GMU2 = -222, GMU3 = 738, GMU4 = 355 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 5, SHR = 1, GMU1 = 152, GMU2 = -247, GMU3 = 702, GMU4 = 420 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.6, SHR = 1.25, GMU1 = 28, GMU2 = 826, GMU3 = 152, GMU4 = -4 });
                    // A coefficient can be negative or zero; here GMU1 = -8 makes FCU1 lower DFU
                    // by 0.008 of its value, and GMU4 = 0 ignores FCU4.
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.8, SHR = 1.25, GMU1 = -8, GMU2 = 645, GMU3 = 360, GMU4 = 0 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1, SHR = 1.25, GMU1 = 28, GMU2 = 416, GMU3 = 541, GMU4 = 18 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.25, SHR = 1.25, GMU1 = 23, GMU2 = 276, GMU3 = 656, GMU4 = 50 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.5, SHR = 1.25, GMU1 = 28, GMU2 = 170, GMU3 = 726, GMU4 = 83 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2, SHR = 1.25, GMU1 = 77, GMU2 = -12, GMU3 = 797, GMU4 = 153 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2.5, SHR = 1.25, GMU1 = 99, GMU2 = -87, GMU3 = 792, GMU4 = 215 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 3, SHR = 1.25, GMU1 = 118, GMU2 = -166, GMU3 = 801, GMU4 = 269 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 4, SHR = 1.25, GMU1 = 133, GMU2 = -230, GMU3 = 767, GMU4 = 355 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 5, SHR = 1.25, GMU1 = 138, GMU2 = -256, GMU3 = 723, GMU4 = 421 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.6, SHR = 1.5, GMU1 = -36, GMU2 = 840, GMU3 = 205, GMU4 = -16 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.8, SHR = 1.5, GMU1 = -94, GMU2 = 633, GMU3 = 464, GMU4 = -17 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1, SHR = 1.5, GMU1 = -71, GMU2 = 422, GMU3 = 639, GMU4 = -1 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.25, SHR = 1.5, GMU1 = -26, GMU2 = 217, GMU3 = 774, GMU4 = 32 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.5, SHR = 1.5, GMU1 = 23, GMU2 = 66, GMU3 = 841, GMU4 = 76 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2, SHR = 1.5, GMU1 = 61, GMU2 = -59, GMU3 = 863, GMU4 = 147 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2.5, SHR = 1.5, GMU1 = 91, GMU2 = -144, GMU3 = 860, GMU4 = 211 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 3, SHR = 1.5, GMU1 = 103, GMU2 = -187, GMU3 = 842, GMU4 = 262 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 4, SHR = 1.5, GMU1 = 128, GMU2 = -253, GMU3 = 796, GMU4 = 354 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 5, SHR = 1.5, GMU1 = 133, GMU2 = -273, GMU3 = 745, GMU4 = 420 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.6, SHR = 1.75, GMU1 = double.NaN, GMU2 = double.NaN, GMU3 = double.NaN, GMU4 = double.NaN });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.8, SHR = 1.75, GMU1 = double.NaN, GMU2 = double.NaN, GMU3 = double.NaN, GMU4 = double.NaN });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1, SHR = 1.75, GMU1 = -73, GMU2 = 322, GMU3 = 750, GMU4 = -10 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.25, SHR = 1.75, GMU1 = -19, GMU2 = 119, GMU3 = 873, GMU4 = 25 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.5, SHR = 1.75, GMU1 = 23, GMU2 = 15, GMU3 = 898, GMU4 = 69 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2, SHR = 1.75, GMU1 = 63, GMU2 = -95, GMU3 = 900, GMU4 = 144 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2.5, SHR = 1.75, GMU1 = 100, GMU2 = -195, GMU3 = 901, GMU4 = 213 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 3, SHR = 1.75, GMU1 = 113, GMU2 = -236, GMU3 = 877, GMU4 = 266 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 4, SHR = 1.75, GMU1 = 127, GMU2 = -273, GMU3 = 819, GMU4 = 351 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 5, SHR = 1.75, GMU1 = 134, GMU2 = -295, GMU3 = 766, GMU4 = 420 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.6, SHR = 2, GMU1 = double.NaN, GMU2 = double.NaN, GMU3 = double.NaN, GMU4 = double.NaN });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 0.8, SHR = 2, GMU1 = double.NaN, GMU2 = double.NaN, GMU3 = double.NaN, GMU4 = double.NaN });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1, SHR = 2, GMU1 = -56, GMU2 = 245, GMU3 = 815, GMU4 = -13 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.25, SHR = 2, GMU1 = -3, GMU2 = 46, GMU3 = 932, GMU4 = 25 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 1.5, SHR = 2, GMU1 = 43, GMU2 = -91, GMU3 = 990, GMU4 = 66 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2, SHR = 2, GMU1 = 92, GMU2 = -208, GMU3 = 981, GMU4 = 151 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 2.5, SHR = 2, GMU1 = 108, GMU2 = -254, GMU3 = 856, GMU4 = 209 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 3, SHR = 2, GMU1 = 127, GMU2 = -301, GMU3 = 933, GMU4 = 264 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 4, SHR = 2, GMU1 = 137, GMU2 = -315, GMU3 = 849, GMU4 = 355 });
                    _geometricMultiplicatorsSuspended.Add(new GeometricMultiplicatorSuspended { k = 5, SHR = 2, GMU1 = 137, GMU2 = -315, GMU3 = 786, GMU4 = 417 });
                }
                return _geometricMultiplicatorsSuspended;
            }
        }

        /// <summary>
        /// Calculate IIuminance on work plane using DIN EN 13032-2
        /// </summary>
        public static double CalcDFL(IntensityDistribution distribution, double k, double shr = 1.0)
        {
            // shr must equal one of the five listed ratios exactly. Anything else, such as 1.1,
            // returns 0.0 before the distribution is read, so values between table entries are not
            // interpolated.
            if (!SHRs.Contains(shr)) return 0.0;
            // The same exact-match rule applies to k. Checking here ensures that inputs arriving
            // through this overload always find their single table row below.
            if (!Ks.Contains(k)) return 0.0;

            // The six-argument overload does not check k or shr itself. Calling it directly with
            // an unlisted pair reaches its no-match branch instead of this early 0.0.
            return CalcDFL(distribution.FCL1, distribution.FCL2, distribution.FCL3, distribution.FCL4, k, shr);
        }

        /// <summary>
        /// Calculate Illuminance on work plane using DIN EN 13032-2
        /// </summary>
        /// <param name="FCL1">Fraction of direct downward flux in FCL1</param>
        /// <param name="FCL2">Fraction of direct downward flux in FCL2</param>
        /// <param name="FCL3">Fraction of direct downward flux in FCL3</param>
        /// <param name="FCL4">Fraction of direct downward flux in FCL4</param>
        /// <param name="k">Room Index k</param>
        /// <param name="shr">RoomHeight Fraction. Default: 1.0</param>
        public static double CalcDFL(double FCL1, double FCL2, double FCL3, double FCL4, double k, double shr)
        {
            // The coefficients start at 0. If the lookup below does not find exactly one row they
            // stay 0, and the method returns 0 whatever the FCL values are.
            double gml1 = 0;
            double gml2 = 0;
            double gml3 = 0;
            double gml4 = 0;
            // Both keys are filtered by exact double equality. A value produced by arithmetic,
            // such as 0.1 * 6 instead of 0.6, can differ in the last bit and then match no row.
            var gmLs = GeometricMultiplicators.Cast<GeometricMultiplicator>().Where(gm => gm.k == k && gm.SHR == shr);

            // Exactly one match is required. Because Where is evaluated lazily, Count() and
            // First() each run the filter again over the list. Every listed pair has one row, so
            // this holds for any k and shr that passed the Ks and SHRs checks.
            if (gmLs != null && gmLs.Count() == 1)
            {
                var gmL = gmLs.First();
                gml1 = gmL.GML1;
                gml2 = gmL.GML2;
                gml3 = gmL.GML3;
                gml4 = gmL.GML4;
            }
            else
            {
                // Debugger.Break signals a breakpoint to an attached debugger. When execution
                // continues, the coefficients are still 0 and the sum below comes out 0.
                System.Diagnostics.Debugger.Break();
            }

            // Each FCL value is divided by 1000 before its coefficient is applied. Example for k
            // 1, shr 1 (636, 121, 88, -15) with FCL1..4 = 500, 200, 100, 50: 318 + 24.2 + 8.8 -
            // 0.75 = 350.25. NaN coefficients make the whole sum NaN.
            var DFL = FCL1 / 1000 * gml1 + FCL2 / 1000 * gml2 + FCL3 / 1000 * gml3 + FCL4 / 1000 * gml4;
            return DFL;
        }

        /// <summary>
        /// Calculate IIuminance on work plane using DIN EN 13032-2 for suspended luminaries
        /// </summary>
        public static double CalcDFU(IntensityDistribution distribution, double k, double shr = 1.0)
        {
            if (!SHRs.Contains(shr)) return 0.0;
            // These are the same exact-match checks as in CalcDFL. An unlisted shr or k returns
            // 0.0 without reading the FCU values.
            if (!Ks.Contains(k)) return 0.0;

            // Like the CalcDFL overload, the six-argument form performs no k or shr validation of
            // its own.
            return CalcDFU(distribution.FCU1, distribution.FCU2, distribution.FCU3, distribution.FCU4, k, shr);
        }

        /// <summary>
        /// Calculate Illuminance on work plane using DIN EN 13032-2 for suspended luminaries
        /// </summary>
        /// <param name="FCU1">Fraction of direct downward flux in FCU1</param>
        /// <param name="FCU2">Fraction of direct downward flux in FCU2</param>
        /// <param name="FCU3">Fraction of direct downward flux in FCU3</param>
        /// <param name="FCU4">Fraction of direct downward flux in FCU4</param>
        /// <param name="k">Room Index k</param>
        /// <param name="shr">RoomHeight Fraction. Default: 1.0</param>
        public static double CalcDFU(double FCU1, double FCU2, double FCU3, double FCU4, double k, double shr)
        {
            // The weights start at 0. If the lookup does not yield exactly one row they stay 0 and
            // DFU comes out 0.
            double gmu1 = 0;
            double gmu2 = 0;
            double gmu3 = 0;
            double gmu4 = 0;
            // Same exact equality on k and shr as in CalcDFL, but against the suspended
            // coefficient table.
            var gmUs = GeometricMultiplicatorsSuspended.Cast<GeometricMultiplicatorSuspended>().Where(gm => gm.k == k && gm.SHR == shr);

            // Every listed pair has exactly one row. Only an unlisted k or shr passed straight to
            // this overload ends up in the else branch.
            if (gmUs != null && gmUs.Count() == 1)
            {
                var gmU = gmUs.First();
                gmu1 = gmU.GMU1;
                gmu2 = gmU.GMU2;
                gmu3 = gmU.GMU3;
                gmu4 = gmU.GMU4;
            }
            else
            {
                // After the breakpoint signal, execution carries on with zero weights.
                System.Diagnostics.Debugger.Break();
            }

            // This multiplies before dividing by 1000, where CalcDFL divides first; both orders
            // give the same value up to rounding. Example for k 1, shr 1 (136, 373, 475, 30) with
            // FCU1..4 = 100, 50, 20, 10: 13.6 + 18.65 + 9.5 + 0.3 = 42.05.
            var DFU = FCU1 * gmu1 / 1000 + FCU2 * gmu2 / 1000 + FCU3 * gmu3 / 1000 + FCU4 * gmu4 / 1000;
            return DFU;
        }

        /// <summary>
        /// Calculate Utilization Factor using DIN EN 13032-2
        /// </summary>
        /// <param name="suspended">Is luminary suspended and should indirecct upward light be included for calculation? Default: false</param>
        public static double CalcUF(IntensityDistribution distribution, double k, double shr = 1.0, bool suspended = false)
        {
            if (!SHRs.Contains(shr)) return 0.0;
            // An unlisted shr or k returns 0.0 before any flux is read, the same value the
            // coefficient lookups yield on a miss.
            if (!Ks.Contains(k)) return 0.0;
            double UF = 0.0;
            // Every fraction is taken of the lamp flux, as a utilization factor is.
            double fuL = distribution.UpwardFlux / distribution.LampFlux;
            // With 200 upward, 800 downward and a LampFlux of 1000, fuL is 0.2 and fdL is 0.8.
            double fdL = distribution.DownwardFlux / distribution.LampFlux;
            // These four fractions are weighted by TF_FF, TF_WF, TF_CF and TF_SF. fiLf stays 0
            // unless suspended is true, which drops the TF_SF term from the sum for the plain
            // case.
            double fdLf = 0.0;
            double fRn = 0.0;
            double fuLf = 0.0;
            double fiLf = 0.0;
            // CalcDFL repeats the Ks and SHRs checks this method has already passed, so here it
            // always reaches its table lookup.
            double DFL = CalcDFL(distribution, k, shr);
            // DFL is in lumens, as the FCL values are; divided by the lamp flux it is the fraction.
            fdLf = DFL / distribution.LampFlux;
            // fRn is the downward share not covered by fdLf. With fdL 0.8 and DFL 350.25 against a
            // LampFlux of 1000, it is 0.8 - 0.35025 = 0.44975. Being a difference, it turns
            // negative when DFL exceeds DownwardFlux.
            fRn = fdL - fdLf;
            // Without suspension the whole upward share is carried as fuLf and later weighted by
            // TF_CF.
            fuLf = fuL;
            if (suspended)
            {
                // The suspended path splits the upward share. DFU over LampFlux becomes fuLf, and
                // the rest of the upward share becomes fiLf.
                var DFU = CalcDFU(distribution, k, shr);
                fdLf = DFL / distribution.LampFlux;
                fuLf = DFU / distribution.LampFlux;
                fRn = fdL - fdLf;
                // With fuL 0.2 and DFU 42.05 against 1000, fuLf is 0.04205 and fiLf is 0.2 -
                // 0.04205 = 0.15795.
                fiLf = fuL - fuLf;
            }
            // Reflectances come from Rs[0] (RC 0.7, RW 0.5, RF 0.2) on every call, whatever the
            // distribution or arguments.
            var reflections = Rs[0];
            var RC = reflections[0];
            var RW = reflections[1];
            var RF = reflections[2];
            // TF_SF starts at 0.0 because only the suspended branch assigns it. The other three
            // are assigned in both branches, which satisfies definite assignment.
            double TF_FF, TF_WF, TF_SF = 0.0, TF_CF;
            // The branch chooses the table. InterreflexionValues has no TF_SF column, so the plain
            // case reads three factors and the suspended case reads four.
            if (!suspended)
            {
                // This matches k and all three reflectances exactly. k has passed the Ks check,
                // and every k in Ks has a row with RC 0.7, RW 0.5, RF 0.2, so a row is found for
                // the Rs[0] triple.
                var interreflexionValues = InterreflexionValues.Cast<InterreflexionValue>().Where(iv => iv.k == k && iv.RC == RC && iv.RW == RW && iv.RF == RF);
                if (interreflexionValues == null || interreflexionValues.Count() == 0)
                {
                    System.Diagnostics.Debugger.Break();
                }
                // First() takes the earliest matching row. On an empty sequence it throws
                // InvalidOperationException, and the debugger break above does not prevent that.
                var interreflexionValue = interreflexionValues.First();
                TF_FF = interreflexionValue.TF_FF;
                TF_WF = interreflexionValue.TF_WF;
                TF_CF = interreflexionValue.TF_CF;
            }
            else
            {
                // Same four-key exact match against the suspended table. With k from Ks and the
                // Rs[0] triple, a row with RC 0.7, RW 0.5, RF 0.2 exists for each k.
                var interreflexionValues = InterreflexionValuesSuspended.Cast<InterreflexionValueSuspended>().Where(ivs => ivs.k == k && ivs.RC == RC && ivs.RW == RW && ivs.RF == RF);
                if (interreflexionValues == null || interreflexionValues.Count() == 0)
                {
                    System.Diagnostics.Debugger.Break();
                }
                // As in the plain branch, the earliest matching row in list order wins, and an
                // empty match makes First() throw.
                var interreflexionValue = interreflexionValues.First();
                TF_FF = interreflexionValue.TF_FF;
                TF_WF = interreflexionValue.TF_WF;
                TF_CF = interreflexionValue.TF_CF;
                // TF_SF is read only here and multiplies fiLf, the upward share left over after
                // DFU.
                TF_SF = interreflexionValue.TF_SF;
            }

            // Plain case for k 1, LampFlux 1000, 800 down, 200 up and DFL 350.25, with factors
            // 1.067, 0.274 and 0.423: 0.35025*1.067 + 0.44975*0.274 + 0.2*0.423 ≈ 0.3737 + 0.1232
            // + 0.0846 = 0.5815. The last term is 0 * 0 here.
            UF = fdLf * TF_FF + fRn * TF_WF + fuLf * TF_CF + fiLf * TF_SF;
            // Suspended case with the same inputs plus DFU 42.05 and factors 1.055, 0.250, 0.346
            // and 0.196: 0.35025*1.055 + 0.44975*0.250 + 0.04205*0.346 + 0.15795*0.196 ≈ 0.3695 +
            // 0.1124 + 0.0145 + 0.0310 = 0.5275.
            return UF;
        }
    }
}
