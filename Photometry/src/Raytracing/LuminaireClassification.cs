/*
 * Classifies an intensity distribution into text codes. IESClass and CENCode read nine flux ratios
 * straight from the distribution and print each as a rounded percentage. DIN5040Classification
 * instead builds a small test room and Scene, takes fractions of the fluxes the scene computes,
 * and maps them through the three range tables with FindLetter. The static constructor fills those
 * tables on first use of the class, before any lookup can run.
 */
using Photometry.Distribution;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Photometry.Raytracing
{
    public static class LuminaireClassification
    {
        /// <summary>
        /// Each entry maps a one-character code to a range {lower, upper}; the lookups read only
        /// the upper bound at index 1.
        /// </summary>
        public static Dictionary<String, Decimal[]> PhiU_Letters;
        public static Dictionary<String, Decimal[]> PhiSU_Numbers;
        public static Dictionary<String, Decimal[]> PhiSO_Numbers;    
        
        /// <summary>
        /// Returns the key of the first entry, in enumeration order, whose upper bound is at least
        /// value, or defaultvalue when none is. Because the lower bound is ignored, a table must be
        /// scanned in ascending order of upper bound for its ranges to work.
        /// </summary>
        private static string FindLetter( Decimal value, IEnumerable<KeyValuePair<String, Decimal[]>> dictionary, string defaultvalue)
        {
            string letter = defaultvalue;
            foreach (var pair in dictionary)
            {
                Decimal max = pair.Value[1];
                
                if (value <= max)
                {
                    
                    
                    letter = pair.Key;
                    break;

                }
            }
            return letter;


        }
        /// <summary>
        /// Same scan for a double, with each decimal bound converted to double first; a NaN or
        /// infinite value matches no entry and yields defaultvalue.
        /// </summary>
        private static string FindLetter(double value, IEnumerable<KeyValuePair<String, Decimal[]>> dictionary, string defaultvalue)
        {
            string letter = defaultvalue;
            foreach (var pair in dictionary)
            {
                Decimal vale = pair.Value[1];
                double max = (double)vale;

                if (value <= max)
                {


                    letter = pair.Key;
                    break;

                }
            }
            return letter;


        }
        static LuminaireClassification()
        {
            PhiU_Letters = new Dictionary<string, Decimal[]>
            {
                { "A",new Decimal[]{0.9M    , 1.0M   }},
                { "B",new Decimal[]{ 0.6M   , 0.9M  }},
                { "C",new Decimal[]{ 0.4M   , 0.6M  }},
                { "D",new Decimal[]{ 0.1M   , 0.4M   }},
                {"E",new Decimal[]{0.0M    , 0.1M    }},

            };
            // Entry "0" has the range {0, 0}, so only a fraction of zero or less maps to "0"; 0.35
            // passes "1" (upper 0.3) and stops at "2" (upper 0.4).
            PhiSU_Numbers = new Dictionary<string, Decimal[]>
            {
                {"0",new Decimal[]{0.0M   ,  0.0M}},
                {"1",new Decimal[]{0.0M   , 0.3M}},
                {"2",new Decimal[]{ 0.3M, 0.4M    }},
                {"3",new Decimal[]{ 0.4M, 0.5M    }},
                {"4",new Decimal[]{ 0.5M, 0.6M    }},
                {"5",new Decimal[]{ 0.6M, 0.7M    }},
                {"6",new Decimal[]{ 0.7M, 0.8M    }},
                {"7",new Decimal[]{ 0.8M, 0.9M    }},
                {"8",new Decimal[]{ 0.9M, 1.0M    }},


            };
            PhiSO_Numbers = new Dictionary<string, Decimal[]>
            {
                {"0",new Decimal[]{0.0M, 0.0M}},
                {"1",new Decimal[]{0.0M, 0.5M}},
                {"2",new Decimal[]{ 0.5M, 0.7M    }},
                {"3",new Decimal[]{ 0.7M, 0.9M    }},
                {"4",new Decimal[]{ 0.9M, 1.0M      }}

            };
        }
        /// <summary>
        /// Ratios 0–2 and 5–7 stay zero when FCL4 or FCU4 is not positive, so there is no division
        /// by zero. Each ratio is scaled by 100 and rounded by "F0", so 0.456 prints as "46", and
        /// the nine values are joined with hyphens.
        /// </summary>
        public static string IESClass(IntensityDistribution distribution)
        {
            double[] ratios = new double[9];
            if (distribution.FCL4 > 0)
            {
                ratios[0] = distribution.FCL1 / distribution.FCL4;
                ratios[1] = distribution.FCL2 / distribution.FCL4;
                ratios[2] = distribution.FCL3 / distribution.FCL4;
            }
            ratios[3] = distribution.DownwardFluxFraction;
            ratios[4] = distribution.LightOutputRatio;
            if (distribution.FCU4 > 0)
            {
                ratios[5] = distribution.FCU1 / distribution.FCU4;
                ratios[6] = distribution.FCU2 / distribution.FCU4;
                ratios[7] = distribution.FCU3 / distribution.FCU4;
            }
            ratios[8] = distribution.UpwardFluxFraction;
            string classresult = (100 * ratios[0]).ToString("F0");
            for (int i = 1; i < ratios.Length; i++)
            {
                string addInt = (100 * ratios[i]).ToString("F0");
                classresult = classresult + "-" + addInt;

            }
            return classresult;
        }
        /// <summary>
        /// Same nine ratios as IESClass, but prefixed with "CEN" and separated by spaces.
        /// </summary>
        public static string CENCode(IntensityDistribution distribution)
        {
            double[] ratios = new double[9];
            if (distribution.FCL4 > 0)
            {
                ratios[0] = distribution.FCL1 / distribution.FCL4;
                ratios[1] = distribution.FCL2 / distribution.FCL4;
                ratios[2] = distribution.FCL3 / distribution.FCL4;
            }
            ratios[3] = distribution.DownwardFluxFraction;
            ratios[4] = distribution.LightOutputRatio;
            if (distribution.FCU4 > 0)
            {
                ratios[5] = distribution.FCU1 / distribution.FCU4;
                ratios[6] = distribution.FCU2 / distribution.FCU4;
                ratios[7] = distribution.FCU3 / distribution.FCU4;
            }
            ratios[8] = distribution.UpwardFluxFraction;
            string classresult = "CEN";
            for (int i = 0; i < ratios.Length; i++)
            {
                string addInt = (100 * ratios[i]).ToString("F0");
                classresult = classresult + " " + addInt;

            }
            return classresult;
        }
        public static String DIN5040Classification(IntensityDistribution distribution, bool anbau = true)
        {
            double basis = 2;
            String classification = "";
            // An upward fraction above 0.1 forces anbau to false. That selects the taller room, 3
            // high instead of 2 with basis 2, and adds a computed third digit. Both rooms are 4 by
            // 6.4 in plan.
            if (distribution.UpwardFluxFraction > 0.1)
                anbau = false;
            RectangularRoom room = null;
            if (anbau)
                room = new RectangularRoom(basis * 2, basis * 3.2, basis);
            else
                room = new RectangularRoom(basis * 2, basis * 3.2, basis * 1.5);
            Scene scene = new Scene(room, basis, distribution, 2, 4);
            scene.Interpolation = InterpolationTypes.Linear;
            scene.DivideLuminaires = false;
            double downwardfluxfraction = distribution.DownwardFluxFraction;
            // factor rescales the direct fluxes by TotalFlux / TotalDirectRoomFlux and is capped
            // at 1, so it can only reduce them.
            double factor = scene.TotalFlux / scene.TotalDirectRoomFlux;
            factor = Math.Min(factor, 1.0);
            // Reverse() makes the scan run E, D, C, B, A. A downward fraction of 0.5 passes E
            // (0.1) and D (0.4) and gives "C"; a fraction above 1.0 falls back to "A".
            string phi_u_letter = LuminaireClassification.FindLetter(downwardfluxfraction,
                 PhiU_Letters.Reverse(), "A");
             
            
            string phi_su_number = "0";

            // Leaves "0" when the scene has no downward flux.
            if (scene.DownwardFlux > 0)
            {
                phi_su_number = LuminaireClassification.FindLetter(scene.DirectBottomFlux * factor / scene.DownwardFlux,
                     PhiSU_Numbers, "0");
            }



            
            if (anbau == false)
            {
                // An UpwardFlux of zero makes this quotient infinite or NaN, which falls back to
                // "0".
                string phi_so_number = LuminaireClassification.FindLetter(scene.DirectTopFlux * factor / scene.UpwardFlux, PhiSO_Numbers, "0");
                classification = phi_u_letter + phi_su_number + phi_so_number;


            }
            else
            {
                classification = phi_u_letter + phi_su_number+"0";

            }
            // Every key is one character, so the result has three characters in both branches.
            return classification;
        }
    }
}
