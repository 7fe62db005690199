/*
 * Reads and writes Eulumdat (.ldt) luminaire files. ReadString splits the text into lines and
 * fills the properties from fixed line positions. It then builds an IntensityDistribution from the
 * angles, the symmetry-reduced intensity block and the summed lamp flux. Once
 * IntensityDistribution is set, Symmetry, Mc, Ng, Dc, Dg, the angles, intensities, LOR, DFF and
 * direct ratios read from it instead of their backing fields. WriteString goes the other way:
 * GetPropertyAttributes collects the attributed properties keyed by item, and GetEulumdatString
 * formats each value as one or more lines. Read and write paths catch exceptions and report
 * failure as false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Photometry.Distribution.Systems;
using Photometry.Utilities;

namespace Photometry.Distribution.IO {
    //https://eulumdat.wikispaces.com/

    /// <summary>
    /// Eulumdat files (.ldt) store data about a luminaire's geometry, lamps and intensity distribution.
    /// </summary>
    public class Eulumdat : IIntensityFile, ILuminaireMeasurement, ILuminaire, IGeometry, ILamp, IDirectRatios {
        /// <summary>
        /// The extension is listed without a leading dot and comes from one static list shared by
        /// all instances.
        /// </summary>
        public List<string> SupportedExtensions { get { return _supportedExtensions; } }
        private static List<string> _supportedExtensions = new List<string>() { "ldt" };

        /// <summary>
        /// Each number of a Decimal[] or Double[] value is cut to at most this many characters when
        /// written, e.g. "123.456" becomes "123.45" (Double[] values are rounded first).
        /// </summary>
        private const int i_string_length = 6;

        #region Fields
        /// <summary>
        /// Starts empty so the Name getter can derive the name from Filename on first read.
        /// </summary>
        private string _name = "";
        private string _filename;
        private string _company;
        private string _luminairename;
        private string _luminairenumber;
        private DateTime _date;
        private string _operator;
        private string _measurementprotocolnumber;
        private int _measurementNumber;
        /// <summary>
        /// Temperature defaults to 25 and is never read from or written to the file, since its
        /// property carries no Eulumdat item.
        /// </summary>
        private double _temperature = 25d;
        /// <summary>
        /// Backing value for n; the n getter overwrites it with the Lampdata length, so it is only
        /// authoritative inside ReadString before Lampdata is assigned.
        /// </summary>
        private int _n;
        private LampData[] _lampdata;
        private double[] _directratios;
        /// <summary>
        /// Starts at 3 and is written out unchanged unless a file or a caller sets another type
        /// indicator.
        /// </summary>
        private int _lightsourcetype = 3;
        private double _lightoutputratio;
        private decimal _conversionfactor;
        private decimal _tilt;
        private decimal _downwardfluxfraction;
        private decimal _lengthdiameter;
        private decimal _width;
        private decimal _height;
        private decimal _lengthdiameter_lum;
        private decimal _width_lum;
        /// <summary>
        /// The C90, C180 and C270 heights treat zero as "not given", and their getters then return
        /// this C0 height.
        /// </summary>
        private decimal _height_lumc0;
        private decimal _height_lumc90;
        private decimal _height_lumc180;
        private decimal _height_lumc270;
        private int _symmetry;
        private int _mc;
        /// <summary>
        /// Mc1 and Mc2 are the 1-based first and last C-plane numbers stored in the file, derived
        /// from the symmetry in ReadString.
        /// </summary>
        private int _mc1;
        private int _mc2;
        private int _ng;
        /// <summary>
        /// Number of intensity values the file's intensity block must hold: stored planes times Ng.
        /// </summary>
        private int _intensitycount;
        private double _dc;
        private double _dg;
        private double[] _anglesc;
        private double[] _anglesg;
        /// <summary>
        /// Holds the flat, unscaled cd/1000 lm values as parsed; the Intensities getter ignores it
        /// once a distribution exists.
        /// </summary>
        private double[] _intensities;
        private IntensityDistribution _intensityDistribution;
        #endregion

        #region Getting the correct attributes
        /// <summary>
        /// Maps each Eulumdat item to the property that carries it. Properties are grouped into an
        /// array indexed by ItemNumber, so every ItemNumber must be smaller than the number of
        /// properties declared on Eulumdat, or indexing throws. Only Eulumdat's own declared
        /// properties are scanned, so the attributes on the nested EulumdatLampData are not
        /// included.
        /// </summary>
        public static Dictionary<EulumdatItem, PropertyInfo> GetPropertyAttributes() {
            //Create empty list
            IEnumerable<PropertyInfo> propertylist = typeof(Eulumdat).GetTypeInfo().DeclaredProperties;
            // One slot per declared property; a slot stays null when no property has that item
            // number.
            List<PropertyInfo>[] attblist = new List<PropertyInfo>[propertylist.Count()];
            //Fill list with all attributes
            for (int i = 0; i < propertylist.Count(); i++) {
                PropertyInfo prop = propertylist.ElementAt(i);
                // The attribute is not inherited (false), and a property with several
                // EulumdatItemAttributes lands in several slots.
                foreach (Attribute att in prop.GetCustomAttributes(typeof(EulumdatItemAttribute), false)) {
                    EulumdatItem eulitem = ((EulumdatItemAttribute)att).Item;
                    // Lists are created lazily, so only item numbers actually used get one.
                    if (attblist[eulitem.ItemNumber] == null) {
                        attblist[eulitem.ItemNumber] = new List<PropertyInfo>();
                    }
                    attblist[eulitem.ItemNumber].Add(prop);
                }
            }
            //Filter
            Dictionary<EulumdatItem, PropertyInfo> diclist = new Dictionary<EulumdatItem, PropertyInfo>();
            // Walking the slots in index order adds entries in ascending item-number order;
            // WriteString writes lines in the dictionary's enumeration order.
            foreach (List<PropertyInfo> lst in attblist) {
                if (lst != null && lst.Count > 0) {
                    foreach (PropertyInfo prop in lst) {
                        // Only the property's first attribute becomes its key, so a property filed
                        // under several numbers is added once with that first item.
                        EulumdatItem eulitem = ((EulumdatItemAttribute)prop.GetCustomAttributes(typeof(EulumdatItemAttribute), false).First()).Item;
                        // When two properties carry the same item, the one met first wins and
                        // later ones are dropped.
                        if (!diclist.ContainsKey(eulitem)) {
                            diclist.Add(eulitem, prop);
                        }
                    }
                }
            }
            return diclist;
        }
        #endregion

        #region File operations
        /// <param name="filename">File name</param>
        /// <param name="stream">Data stream</param>
        public async Task<bool> ReadFileAsync(string filename, Stream stream) {
            // Reads the whole stream as ANSI text and hands it to ReadString; the result is true
            // only if parsing succeeded.
            bool s = false;
            try {
                //Read lines
                string s2 = await IIntensityFileHelper.GetStreamStringAsync(stream, EncodingHelper.ANSIEncoding).ConfigureAwait(false);
                // An empty or null text returns false without attempting to parse.
                if (!string.IsNullOrEmpty(s2)) {
                    s = ReadString(s2);
                    if (s) {
                        Filename = filename;//already assigned but for fullfilename
                    }
                }
            } catch (Exception e) { string k = e.Message; s = false; }
            return s;
        }

        /// <summary>
        /// https://eulumdat.wikispaces.com/LDT-Format&section=Preliminary+notes
        /// </summary>
        public bool ReadString(string allines) {
            // Parses a complete .ldt text in fixed line order. Line positions after the lamp sets
            // depend on n, Mc and Ng read earlier, so the order of these steps must not change.
            // Any exception, such as too few lines, makes it return false. The
            // IntensityDistribution is built only at the end.
            bool b = false;
            try {

                // "\r\n" is listed before "\r" and "\n" so a CRLF counts as one break;
                // StringSplitOptions.None keeps empty lines, which keeps every later index aligned
                // with the file's line numbers.
                List<string> lines = allines.Split(ldtsplitter,StringSplitOptions.None).ToList();

                #region Eulumdat
                CultureInfo fileculture = CultureInfo.InvariantCulture;
                //**** Identification Block ******
                //1. First line: Manufacturer
                Company = lines[0];//Continunous! format: "{0}/{1}/{2}-{3}/{4}", manufacturer, luminairerecord, Month, Year, filedesignation);

                //2. Second line: Type indicator 1,2,3
                LightSourceType = Utilities.ParseHelper.FindParse<int>(lines[1], @"\d{1,1}");

                //3.Third line: Symmetry indicator 
                Symmetry = Utilities.ParseHelper.FindParse<int>(lines[2], @"\d{1,1}");

                //4. Fourth line: Mc
                Mc = Utilities.ParseHelper.FindParse<int>(lines[3], @"\d{1,4}");

                //5. Fifth line: Dc
                Dc = Utilities.ParseHelper.FindParse<double>(lines[4], @"\d{1,5}[,.]\d{0,}");

                //6. Sixth line: Ng
                Ng = Utilities.ParseHelper.FindParse<int>(lines[5], @"\d{1,4}");

                //7. Seventh line: Dg
                Dg = Utilities.ParseHelper.FindParse<double>(lines[6], @"\d{1,5}[,.]\d{0,}");

                //8. Eigth line: Measurement report number max. 10 characters
                MeasurementProtocolNumber = lines[7];

                //9. Ninth line: Luminaire name
                LuminaireName = lines[8];

                //10. Tenth line: Luminaire number
                LuminaireNumber = lines[9];

                //11. Eleventh line: File name
                Filename = lines[10];
                Char[] charsToTrim = { ' ', '"' };
                // The file name may be quoted or padded; spaces and double quotes are stripped
                // from both ends.
                Filename = Filename.TrimStart(charsToTrim).TrimEnd(charsToTrim);

                //12. Twelth line: Date/user max. 78 characters
                Operator = lines[11];

                //**** Measurements Block ******
                //13. Thirteenth line: Length/diameter of luminaire (mm)
                LengthDiameter = Utilities.ParseHelper.FindParse<decimal>(lines[12],@"\d*[,.]*\d*");

                //14. Fourteenth line: Width of luminaire b (mm) (b = 0 for circular luminaire)
                Width = Utilities.ParseHelper.FindParse<decimal>(lines[13],@"\d*[,.]*\d*");

                //15.Fifteenth line: Height of luminaire (mm)
                Height = Utilities.ParseHelper.FindParse<decimal>(lines[14],@"\d*[,.]*\d*");

                //16. Sixteenth line: Length/diameter of luminous area (mm)
                LengthDiameter_Lum = Utilities.ParseHelper.FindParse<decimal>(lines[15],@"\d*[,.]*\d*");

                //17. Seventeenth line: Width of luminous area b1 (mm) b1 = 0 for circular luminous area
                // of luminaire
                Width_Lum = Utilities.ParseHelper.FindParse<decimal>(lines[16],@"\d*[,.]*\d*");

                //18. Eighteenth line: Height of luminous area, C0 - plane (mm)
                Height_LumC0 = Utilities.ParseHelper.FindParse<decimal>(lines[17],@"\d*[,.]*\d*");

                //19. Nineteenth line: Height of luminous area C90 - plane (mm
                Height_LumC90 = Utilities.ParseHelper.FindParse<decimal>(lines[18],@"\d*[,.]*\d*");

                //20. Twentieth line: Height of luminous area, C180 - plane (mm)
                Height_LumC180 = Utilities.ParseHelper.FindParse<decimal>(lines[19],@"\d*[,.]*\d*");

                //21. Twenty-first line: Height of luminous area C270 - plane (mm
                Height_LumC270 = Utilities.ParseHelper.FindParse<decimal>(lines[20],@"\d*[,.]*\d*");

                //22. Twenty-second line: Downward Flux Fraction (%)
                DownwardFluxFraction = Utilities.ParseHelper.FindParse<decimal>(lines[21],@"\d*[,.]*\d*",fileculture);

                //23. Twenty-third line: Light Output Ratio Luminaire LORL (%)
                LightOutputRatio = Utilities.ParseHelper.FindParse<double>(lines[22],@"\d*[,.]*\d*",fileculture);

                //24. Twenty-fourth line: Conversion factor for luminous intensities
                ConversionFactor = Utilities.ParseHelper.FindParse<decimal>(lines[23],@"\d*[,.]*\d*",fileculture);

                //25. Twenty-fifth line: Tilt of luminaire during measurement
                Tilt = Utilities.ParseHelper.FindParse<decimal>(lines[24],@"\d*[,.]*\d*");

                //**** LAMPSETS Block ******
                //26. Second part of line 25. The number n of standard sets of lamps which follow
                // this line (each 6 lines)
                //26a) Number of lamps
                //26b) Type of lamputs
                //26c) Total luminous flux of lamps (lumens)
                //26d) Color appearance/color temperature of lamps
                //26e) Color appearance/color temperature of lamps
                //26f) Wattage including ballast (watts)
                int posnext = 25;
                this.n = Utilities.ParseHelper.FindParse<int>(lines[posnext], @"\d*[,.]*\d*");//should set variable _n==0 if nothing is parsed.

                // Index 26 is the first line of the first lamp set (item 26a).
                int pos26a = 26;
                // Lamp sets start right after the count line. Each set occupies six consecutive
                // lines beginning at pos26a + 6 * i. The count is the parsed _n: the n getter
                // counts Lampdata, which holds one default set while nothing is loaded.
                Lampdata = EulumdatLampData.FindParse(lines, pos26a, _n, fileculture);

                //now the lampset should read at the line 25 + 6 * n  (position of the next)
                //**** Direct Ratios Block ******
                // Eine Zeile mit den 10 direct ratios, welche in digitalen Systemen aber seltenst ausgefüllt sind
                // direct ratios of declared room index k = 0,6;0,8;1,0;1,25;1,5; 2,0; 2,5; 3,0;4,0;5,0
                DirectRatios = new double[10];
                // Uses the n getter, which now equals Lampdata.Length. With n = 1, the direct
                // ratios occupy indices 32 to 41.
                int pos2 = pos26a + 6 * n;
                // Exactly ten values are read, one per room index.
                DirectRatios = Utilities.ParseHelper.FindParse<double>(lines, pos2, 10, @"\d*[,.]*\d*",fileculture,false);
                
                //**** Angles & Intensities Block ******
                //Eine Zeile mit den Ang(MC) Angles, wie viele angegeben wurden, weiß der MC
                int pos3 = pos2 + DirectRatios.Length;
                // Continuing the n = 1 example with Mc = 24: pos3 = 42, so the C angles fill
                // indices 42 to 65.
                AnglesC = Utilities.ParseHelper.FindParse<double>(lines, pos3, Mc, @"\d*[,.]*\d*",fileculture,false);

                //eine Reihe mit den Ang(NG) Angles, wie viele angegeben wurden, weiß der NG
                int pos4 = pos3 + Mc;
                // With Ng = 19, the gamma angles fill indices 66 to 84 and the intensities start
                // at pos5 = 85.
                AnglesG = Utilities.ParseHelper.FindParse<double>(lines, pos4, Ng, @"\d*[,.]*\d*",fileculture,false);

                //_intencities is a flat array so the direct clip doesn't work
                //[1] There are 5 special cases of symmetry:
                //[2] isym=0: No symmetry. ALL C-planes 1 to Mc are available.
                switch (Symmetry) {
                    // For Mc = 24 the cases give: 0 → planes 1 to 24; 1 → plane 1 only; 2 → planes
                    // 1 to 13; 3 → planes 19 to 31; 4 → planes 1 to 7. Any other symmetry value
                    // leaves Mc1 and Mc2 unchanged.
                    case 0:
                        Mc1 = 1;
                        Mc2 = Mc;
                        break;
                    //[3] isym=1: Rotational symmetry. Only one C-plane is available.
                    case 1:
                        Mc1 = 1;
                        Mc2 = 1;
                        break;
                    //[4] isym=2: C0 - C180 symmetry.The first C - plane and last C - plane overlapping 180 degree no.Mc / 2 + 1are available.
                    case 2:
                        Mc1 = 1;
                        Mc2 = Mc / 2 + 1;
                        break;
                    //[5] isym=3: C90 - C270 symmetry.The C - plane numbers ( 3 / 4 ) Mc + 1 and ( 3 / 4 ) Mc + 1 + Mc / 2areavailable.
                    case 3:
                        Mc1 = (3 * Mc) / 4 + 1;
                        Mc2 = Mc1 + Mc / 2;
                        break;
                    //[6] isym=4: C0 - C90 symmetry.The first C-plane and last C-plane overlapping 90 degree no.Mc / 4 + 1are available.
                    case 4:
                        Mc1 = 1;
                        Mc2 = Mc / 4 + 1;
                        break;
                }

                // Example: symmetry 2 with Mc = 24 and Ng = 19 gives (13 − 1 + 1) × 19 = 247
                // values; symmetry 3 gives (31 − 19 + 1) × 19 = 247 as well.
                IntensityCount = (Mc2 - Mc1 + 1) * Ng;

                //now we have to find all the Intensities
                //Eine Folge von zeilen, welche die Intesitätswerte zu der C Richtung enthalten
                int pos5 = pos4 + Ng;//position of intencity
                //we know know where intencity starts, but we don't know where exacly it ends (no markers)
                //However we know that we collect (Mc2 - Mc1 + 1) * Ng values

                double Flux = 0;
                // The lamp fluxes are summed because file intensities are given per 1000 lm of
                // total lamp flux.
                for (int i = 0; i < Lampdata.Length; i++) {
                    double fl = Lampdata[i].TotalLuminousFlux;
                    Flux += fl;
                }

                // The intensities run from pos5 onward with no end marker, so exactly
                // IntensityCount values are taken.
                double[] intencities = Utilities.ParseHelper.FindParse<double>(lines, pos5, IntensityCount, @"\d*[,.]*\d*",fileculture,true);

                // The flat parsed values are kept in _intensities, which Expand reads next.
                Intensities = intencities;
                //has Intencities[Ng,IntencityCount] , doesn't matter.
                double[,] ret;
                // The file stores Ng values per C-plane, one plane after another, so Ng is passed
                // to split the flat list into per-plane rows.
                ret = Utilities.Arrays.Expand(_intensities, Ng);

                //Mirroring beyond the symmetry definition
                if (Symmetry == 3) {
                    // For C90–C270 symmetry the stored block is reversed along the plane axis;
                    // Clip applies the same Mirror on write so the two directions match.
                    ret = Utilities.Arrays.Mirror(ret, 0);
                }

                //Scale intensities from kandela 1/1000lm to kandela
                double[,] scaledIntensities = ret.ScaleArray(Flux / 1000);

                // The symmetry is carried by the C-angle list; the Symmetry getter later reads it
                // back from AzimuthAngles.Symmetry.
                CircularAngleList angleC = CircularAngleList.FromFullAngleList(AnglesC, (Symmetries)Symmetry);

                // The file gives LOR in percent; the distribution takes a fraction, e.g. 85
                // becomes 0.85.
                double LORwithoutround = LightOutputRatio / 100d;

                // From here on the Mc, Ng, Dc, Dg, angle, LOR and intensity getters return values
                // derived from this distribution instead of the fields set above.
                this.IntensityDistribution = new IntensityDistribution(new CGammaSystem(),angleC, new AngleList(AnglesG), scaledIntensities, Flux, LORwithoutround, Symmetries.NoSymmetry);
                #endregion
                b = true;
            } catch (Exception e) { string k = e.Message; b = false; }
            return b;
        }

        /// <summary>
        /// Serialises through WriteString and writes the text as ANSI. An empty text returns false
        /// without touching the stream; otherwise the helper's result is returned.
        /// </summary>
        public async Task<bool> WriteFileAsync(string filename, Stream stream) {
            bool ret = false;
            try {
                string stg = WriteString();
                if (!string.IsNullOrEmpty(stg)) {
                    ret = await IIntensityFileHelper.SetStreamStringAsync(stg, stream, EncodingHelper.ANSIEncoding).ConfigureAwait(false);
                }
            } catch (Exception e) { string k = e.Message; ret = false; }
            return ret;
        }

        /// <summary>
        /// Emits one entry per attributed property in GetPropertyAttributes order. Reading each
        /// value runs its getter, so values derived from IntensityDistribution are the ones
        /// written. Any failure returns an empty string.
        /// </summary>
        public string WriteString() {
            string stg = "";
            try {
                StringBuilder sb = new StringBuilder();

                Dictionary<EulumdatItem, PropertyInfo> lst = GetPropertyAttributes();
                foreach (KeyValuePair<EulumdatItem, PropertyInfo> kv in lst) {
                    try {
                        // A failing getter is caught per item, and that item adds no line.
                        object wert = kv.Value.GetValue(this, null);
                        // A null value still writes an empty line, so the items after it keep
                        // their line positions.
                        if (wert != null) {
                            string line = GetEulumdatString(kv.Key, wert);

                            // Only single-line values are cut to the item's limit; arrays and lamp
                            // sets contain newlines and are written in full. Example: a
                            // 90-character Company keeps its first 78 characters.
                            if (kv.Key.MaxCharacters > 0 && !line.Contains(System.Environment.NewLine)) {
                                int minlength = Math.Min(line.Length, kv.Key.MaxCharacters);
                                if (kv.Value.Name != "Filename") {//Filename has a {a,b} scheme in them, so cannot take subsets
                                    line = line.Substring(0, minlength);
                                }
                            }
                            // AppendLine ends each entry with Environment.NewLine, which
                            // ReadString's splitter accepts on any platform.
                            sb.AppendLine(line);
                        } else {
                            sb.AppendLine("");
                        }
                    } catch (Exception e) { string k = e.Message; }
                }
                stg = sb.ToString();
            } catch (Exception e) { string k = e.Message; stg = ""; }
            return stg;
        }

        /// <summary>
        /// Line separators for ReadString; "\r\n" comes first so Split matches a CRLF as one break.
        /// </summary>
        string[] ldtsplitter = new string[] { "\r\n", "\r", "\n" };

        /// <summary>
        /// Formats one property value as text by matching the name of its runtime type, so only
        /// exact type matches reach the special cases and all others use ToString(). Numbers use
        /// the invariant culture, so the decimal separator is a dot. With the default decimalplaces
        /// = 0, lamp values are written with no decimals, e.g. 3250.6 lm becomes "3251".
        /// </summary>
        string GetEulumdatString(EulumdatItem euitem, object wert, int decimalplaces = 0) {
            string stg = "";
            try {
                string gettype = wert.GetType().ToString();
                switch (gettype) {
                    case "System.Int32"://Int32
                        stg = wert.ToString();
                        break;
                    case "System.Decimal"://Decimal
                        decimal dec = (decimal)wert;
                        // Written in full here; the single-line limit is applied later in
                        // WriteString.
                        stg = dec.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "System.Decimal[]":
                        #region System.Decimal[]
                        decimal[] alled = (decimal[])wert;
                        StringBuilder detmp = new StringBuilder();
                        for (int i = 0; i < alled.Length; i++) {
                            string mid = alled[i].ToString(CultureInfo.InvariantCulture);
                            // Each entry is cut, not rounded, to i_string_length characters.
                            detmp.AppendLine(mid.Substring(0, Math.Min(i_string_length, mid.Length)));
                        }
                        stg = detmp.ToString();
                        break;
                    #endregion
                    case "System.Double[]":
                        #region System.Double[]
                        double[] alldou = (double[])wert;
                        StringBuilder dtmp = new StringBuilder();
                        for (int i = 0; i < alldou.Length; i++) {
                            // Rounded to the decimals that fit the field before it is cut, so a
                            // tiny value such as 3.06E-14 is written 0, not as "3.06E-14" cut short.
                            int decimals = Math.Max(0, i_string_length - 2 - (int)Math.Max(0, Math.Floor(Math.Log10(Math.Abs(alldou[i])))));
                            string mid = Math.Round(alldou[i], decimals).ToString(CultureInfo.InvariantCulture);
                            dtmp.Append(mid.Substring(0, Math.Min(i_string_length, mid.Length)));

                            // No newline is added after the last value, so the block does not end
                            // with an empty line.
                            if (i < alldou.Length - 1) {
                                dtmp.AppendLine();
                            }
                        }
                        stg = stg + dtmp.ToString();
                        break;
                    #endregion
                    case "System.Double"://Double
                        double dou = (double)wert;
                        stg = dou.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "System.String":
                        stg = (string)wert;
                        break;
                    // The runtime type name must be exactly LampData[]; an array created as
                    // EulumdatLampData[] reports the nested name with '+' and falls to the default
                    // case.
                    case "Photometry.Distribution.IO.LampData[]":
                        #region Eulumdat.EulumdatLampData[]
                        LampData[] lampdata = (LampData[])wert;
                        for (int i = 0; i < lampdata.Length; i++) {
                            // Each lamp set is written as six lines in the same order
                            // EulumdatLampData.FindParse reads them: count, type, flux, colour,
                            // colour rendering, power.
                            stg = stg + lampdata[i].LampCount.ToString() + Environment.NewLine;
                            stg = stg + lampdata[i].LampType + Environment.NewLine;
                            stg = stg + lampdata[i].TotalLuminousFlux.ToString("f" + decimalplaces.ToString(), CultureInfo.InvariantCulture) + Environment.NewLine;
                            stg = stg + lampdata[i].LightColor.ToString("f" + decimalplaces.ToString(), CultureInfo.InvariantCulture) + Environment.NewLine;
                            stg = stg + lampdata[i].ColorRendering.ToString("f" + decimalplaces.ToString(), CultureInfo.InvariantCulture) + Environment.NewLine;
                            stg = stg + lampdata[i].RealPower.ToString("f" + decimalplaces.ToString(), CultureInfo.InvariantCulture) + Environment.NewLine;
                        }
                        break;
                    #endregion
                    default:
                        stg = wert.ToString();
                        break;
                }

                // Trims every trailing CR and LF character, so lamp sets and other multi-line
                // values do not end in a blank line.
                stg = stg.TrimEnd(Environment.NewLine.ToCharArray());
            } catch (Exception e) { string k = e.Message; }
            return stg;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Derived from Filename without its extension on first read and then cached. A later
        /// Filename change does not update a name that is already set.
        /// </summary>
        public string Name {
            get {
                if (string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(Filename)) {
                    _name = Utilities.FileHelper.GetFilenameWithoutExtension(Filename);
                }
                return _name;
            }
            set { _name = value; }
        }

        /// <summary>
        /// The 8-character limit is not enforced on write, because WriteString skips cutting for
        /// Filename.
        /// </summary>
        [EulumdatItemAttribute(11, "File name", 8)]
        public string Filename {
            get { return _filename; }
            set { _filename = value; }
        }

        [EulumdatItemAttribute(1, "Company identification/data bank/version/format identification max.", 78)]
        public string Company {
            get { return _company; }
            set { _company = value; }
        }

        [EulumdatItemAttribute(9, "Luminaire name", 78)]
        public string LuminaireName {
            get { return _luminairename; }
            set { _luminairename = value; }
        }

        [EulumdatItemAttribute(10, "Luminaire number", 78)]
        public string LuminaireNumber {
            get { return _luminairenumber; }
            set { _luminairenumber = value; }
        }

        /// <summary>
        /// default(DateTime) means no date was found; Operator then writes its text unprefixed.
        /// </summary>
        public DateTime Date {
            get { return _date; }
            set { _date = value; }
        }

        [EulumdatItemAttribute(12, "Date/user", 78)]
        public string Operator {
            // A parsed date is written in front of the user text in the fixed format dd.MM.yyyy
            // HH:mm:ss. With no parsed date the user text is written as it was read.
            get { return Date == default(DateTime) ? _operator : Date.ToString("dd.MM.yyyy HH:mm:ss") + " " + _operator; }
            // Keeps the raw text, then, if a date is found, stores it in Date and removes the
            // matched date text from the stored user text. Example: a date followed by " lab"
            // leaves _operator as "lab". When no date is found, Date keeps whatever value it had
            // before.
            set {
                _operator = value;
                string datetext = "";
                DateTime? date = Utilities.ParseHelper.FindDateTime(value, out datetext);
                if (date.HasValue) {
                    try {
                        Date = date.Value;
                        int start = value.IndexOf(datetext);
                        int length = datetext.Length;
                        _operator = value.Remove(start, length).TrimStart(' ').TrimEnd(' ');
                    } catch (Exception e) { string k = e.Message; }
                }
            }
        }

        [EulumdatItemAttribute(8, "Measurement report number", 78)]
        public string MeasurementProtocolNumber {
            get { return _measurementprotocolnumber; }
            set { _measurementprotocolnumber = value; }
        }

        public int MeasurementNumber {
            get { return _measurementNumber; }
            set { _measurementNumber = value; }
        }

        public double Temperature {
            get { return _temperature; }
            set { _temperature = value; }
        }

        /// <summary>
        /// Sums the flux of every lamp set. Lampdata never returns null, so 0 results only from an
        /// empty lamp array.
        /// </summary>
        public double TotalLuminousFlux {
            get {
                if (Lampdata != null && Lampdata.Length != 0) {
                    double flux = 0d;
                    foreach (LampData lamp in Lampdata) {
                        flux += lamp.TotalLuminousFlux;
                    }
                    return flux;
                }
                return 0d;
            }
        }

        [EulumdatItemAttribute(26, "Number n of standard sets of lamps (optional, also extendable on company-specific basis)", 4)]
        public int n {
            // Always mirrors the Lampdata count, so a value set here is replaced on the next read.
            get {
                if (Lampdata != null) {
                    _n = Lampdata.Length;
                }
                return _n;
            }
            set { _n = value; }
        }

        [EulumdatItemAttribute("26a", "Lampdata")]
        public LampData[] Lampdata {
            // When no lamps were set, creates one default set: 1000 lm and 10 W, or the
            // distribution's total flux once one exists. The default is cached, so later reads
            // return the same array.
            get {
                if (_lampdata == null) {
                    _lampdata = new LampData[] { new LampData() { TotalLuminousFlux = 1000d, LampType = "", RealPower = 10d } };
                    if (this.IntensityDistribution != null) {
                        _lampdata[0].TotalLuminousFlux = this.IntensityDistribution.TotalFlux;
                    }
                }
                return _lampdata;
            }
            set {
                _lampdata = value;
                // When the distribution's light output ratio is exactly 1, every lamp count is
                // made negative. For example 2 becomes −2, and −2 stays −2.
                if (_lampdata != null && this.IntensityDistribution != null) {
                    for (int i = 0; i < _lampdata.Length; i++) {
                        if (this.IntensityDistribution.LightOutputRatio == 1d) {
                            _lampdata[i].LampCount = -1 * Math.Abs(_lampdata[i].LampCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed at ten, one ratio for each room index from 0.6 to 5.
        /// </summary>
        public int DirectRatioCount {
            get { return 10; }
        }

        [EulumdatItemAttribute(27, "Direct ratios DR for room indices k = 0.6 ... 5 (for determination of luminaire numbers according to utilization factor method)", 70)]
        public double[] DirectRatios {
            // With a distribution, missing or all-zero ratios are computed once with SHR = 1 and
            // cached. Without one, the stored array is returned as is and may be null, which
            // WriteString writes as an empty line.
            get {
                if (this.IntensityDistribution != null) {
                    if (_directratios == null || _directratios.Sum() == 0d) {
                        _directratios = ComputeDirectRatiosQLumEdit(1d);
                    }
                    return _directratios;
                }
                return _directratios;
            }
            set { _directratios = value; }
        }

        [EulumdatItemAttribute(2, "Type indicator Ityp", 1)]
        public int LightSourceType {
            get { return _lightsourcetype; }
            set { _lightsourcetype = value; }
        }

        [EulumdatItemAttribute(23, "Light output ratio luminaire LORL (%)", 4)]
        public double LightOutputRatio {
            // The file uses percent and the distribution uses a fraction, e.g. 0.8 is reported as
            // 80. The setter updates both sides.
            get {
                if (this.IntensityDistribution != null) {
                    return this.IntensityDistribution.LightOutputRatio * 100d;
                }
                return _lightoutputratio;
            }
            set {
                if (this.IntensityDistribution != null) {
                    this.IntensityDistribution.LightOutputRatio = value / 100d;
                }
                _lightoutputratio = value;
            }
        }

        [EulumdatItemAttribute(24, "Conversion factor for luminous intensities (depending on measurement)", 6)]
        public decimal ConversionFactor {
            // Zero is treated as unset once a distribution exists, and is then reported as 1.
            get {
                if (_conversionfactor == 0m && this.IntensityDistribution != null) {
                    return 1m;
                }
                return _conversionfactor;
            }
            set { _conversionfactor = value; }
        }

        [EulumdatItemAttribute(25, "Tilt of luminaire during measurement (road lighting luminaires)", 6)]
        public decimal Tilt {
            get { return _tilt; }
            set { _tilt = value; }
        }

        [EulumdatItemAttribute(22, "Downward flux fraction DFF (%)", 4)]
        public decimal DownwardFluxFraction {
            // A zero value falls back to the distribution's downward fraction in percent, e.g. 0.6
            // gives 60.
            get {
                if (_downwardfluxfraction == 0m && this.IntensityDistribution != null) {
                    return (decimal)this.IntensityDistribution.DownwardFluxFraction * 100m;
                }
                return _downwardfluxfraction;
            }
            set { _downwardfluxfraction = value; }
        }

        [EulumdatItemAttribute(13, "Length/diameter of luminaire (mm)", 4)]
        public decimal LengthDiameter {
            get { return _lengthdiameter; }
            set { _lengthdiameter = value; }
        }

        [EulumdatItemAttribute(14, "Width of luminaire b (mm) (b = 0 for circular luminaire)", 4)]
        public decimal Width {
            get { return _width; }
            set { _width = value; }
        }

        [EulumdatItemAttribute(15, "Height of luminaire (mm)", 4)]
        public decimal Height {
            get { return _height; }
            set { _height = value; }
        }

        [EulumdatItemAttribute(16, "Length/diameter of luminous area (mm)", 4)]
        public decimal LengthDiameter_Lum {
            get { return _lengthdiameter_lum; }
            set { _lengthdiameter_lum = value; }
        }

        [EulumdatItemAttribute(17, "Width of luminous area b1 (mm) (b1 = 0 for circular luminous area of luminaire)", 4)]
        public decimal Width_Lum {
            get { return _width_lum; }
            set { _width_lum = value; }
        }

        [EulumdatItemAttribute(18, "Height of luminous area C0-plane (mm)", 4)]
        public decimal Height_LumC0 {
            get { return _height_lumc0; }
            set { _height_lumc0 = value; }
        }

        [EulumdatItemAttribute(19, "Height of luminous area C90-plane (mm)", 4)]
        public decimal Height_LumC90 {
            get {
                // Zero means not given; the C0 height is used instead. The C180 and C270 getters
                // below follow the same rule.
                if (_height_lumc90 != 0m) {
                    return _height_lumc90;
                }
                return _height_lumc0;
            }
            set { _height_lumc90 = value; }
        }

        [EulumdatItemAttribute(20, "Height of luminous area C180-plane (mm)", 4)]
        public decimal Height_LumC180 {
            get {
                if (_height_lumc180 != 0m) {
                    return _height_lumc180;
                }
                return _height_lumc0;
            }
            set { _height_lumc180 = value; }
        }

        [EulumdatItemAttribute(21, "Height of luminous area C270-plane (mm)", 4)]
        public decimal Height_LumC270 {
            get {
                if (_height_lumc270 != 0m) {
                    return _height_lumc270;
                }
                return _height_lumc0;
            }
            set { _height_lumc270 = value; }
        }

        [EulumdatItemAttribute(3, "Symmetry indicator Isym", 1)]
        public int Symmetry {
            // The setter is private, so only ReadString sets the stored value; with a
            // distribution, the symmetry of its C-angle list wins.
            get {
                if (this.IntensityDistribution != null) {
                    return (int)this.IntensityDistribution.AzimuthAngles.Symmetry;
                }
                return _symmetry;
            }
            private set { _symmetry = value; }
        }

        [EulumdatItemAttribute(4, "Number Mc of C-planes between 0 and 360 degrees (usually 24 for interior, 36 for road lighting luminaires)", 3)]
        public int Mc {
            // Returns the plane count of the full 0–360° circle, not the count of stored planes;
            // ReadString derives the stored range from it through Mc1 and Mc2.
            get {
                if (this.IntensityDistribution != null) {
                    return this.IntensityDistribution.AzimuthAngles.FullCount;
                }
                return _mc;
            }
            private set { _mc = value; }
        }

        /// <summary>
        /// Mc1, Mc2 and IntensityCount have no Eulumdat item, so WriteString never writes them.
        /// </summary>
        public int Mc1 {
            get { return _mc1; }
            private set { _mc1 = value; }
        }

        public int Mc2 {
            get { return _mc2; }
            private set { _mc2 = value; }
        }

        [EulumdatItemAttribute(6, "Number Ng of luminous intensities in each C-plane (usually 19 or 37)", 3)]
        public int Ng {
            get {
                if (this.IntensityDistribution != null) {
                    return this.IntensityDistribution.PolarAngles.Count;
                }
                return _ng;
            }
            private set { _ng = value; }
        }

        public int IntensityCount {
            get { return _intensitycount; }
            set { _intensitycount = value; }
        }

        [EulumdatItemAttribute(5, "Distance Dc between C-planes (Dc = 0 for non-equidistantly available C-planes)", 5)]
        public double Dc {
            // The step is written only for equidistant angles; otherwise 0 is written, as item 5
            // requires. Dg below follows the same rule.
            get {
                if (this.IntensityDistribution != null) {
                    if (this.IntensityDistribution.AzimuthAngles.Equidistant) {
                        return this.IntensityDistribution.AzimuthAngles.StepSize;
                    }
                    return 0d;
                }
                return _dc;
            }
            private set { _dc = value; }
        }

        [EulumdatItemAttribute(7, "Distance Dg between luminous intensities per C-plane (Dg = 0 for non-equidistantly available luminous intensities in C-planes)", 5)]
        public double Dg {
            get {
                if (this.IntensityDistribution != null) {
                    if (this.IntensityDistribution.PolarAngles.Equidistant) {
                        return this.IntensityDistribution.PolarAngles.StepSize;
                    }
                    return 0d;
                }
                return _dg;
            }
            private set { _dg = value; }
        }

        [EulumdatItemAttribute(28, "Angles C (beginning with 0 degrees)", 6)]
        public double[] AnglesC {
            get {
                if (this.IntensityDistribution != null) {
                    // Returns all C angles around the circle, which matches Mc from FullCount.
                    return this.IntensityDistribution.AzimuthAngles.FullAngles.ToArray();
                }
                return _anglesc;
            }
            private set { _anglesc = value; }
        }

        [EulumdatItemAttribute(29, "Angles G (beginning with 0 degrees)", 6)]
        public double[] AnglesG {
            get {
                if (this.IntensityDistribution != null) {
                    return this.IntensityDistribution.PolarAngles.ToArray();
                }
                return _anglesg;
            }
            private set { _anglesg = value; }
        }

        [EulumdatItemAttribute(30, "Luminous intensity distribution (candela / 1000 lumens). ", 6)]
        public double[] Intensities {
            get {
                if (this.IntensityDistribution != null) {
                    // The full intensity grid is cut back to the planes the symmetry requires and
                    // then flattened for writing, in cd/1000 lm of the lamp flux as the reader
                    // expects.
                    return Utilities.Arrays.Flatten(Clip(this.IntensityDistribution.DIntensities.ScaleArray(1000d / TotalLuminousFlux), (Symmetries)Symmetry));
                }
                return _intensities;
            }
            set { _intensities = value; }
        }

        /// <summary>
        /// Assigning this switches the derived getters from their backing fields to the
        /// distribution.
        /// </summary>
        public IntensityDistribution IntensityDistribution {
            get { return _intensityDistribution; }
            set { _intensityDistribution = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Cuts the full plane-by-gamma grid down to the planes each symmetry stores, the reverse
        /// of what ReadString expands. With 24 planes: Rotational keeps plane 0, C0_C180 keeps
        /// planes 0 to 12, C90_C270 takes planes 6 to 18 and mirrors them, and C0_C180_AND_C90_C270
        /// keeps planes 0 to 6. A symmetry with no case returns null.
        /// </summary>
        private double[,] Clip(double[,] unsymmetric_intensities, Symmetries symmetry) {
            double[,] clipped = null;
            switch (symmetry) {
                case Symmetries.NoSymmetry:
                    clipped = unsymmetric_intensities;
                    break;
                case Symmetries.Rotational:
                    clipped = GetColumns(unsymmetric_intensities, 0, 1);
                    break;
                case Symmetries.C0_C180:
                    clipped = GetColumns(unsymmetric_intensities, 0, unsymmetric_intensities.GetLength(0) / 2 + 1);
                    break;
                case Symmetries.C90_C270:
                    // Planes C90 to C270, written from C270 on as the reader mirrors them back.
                    clipped = GetColumns(unsymmetric_intensities, unsymmetric_intensities.GetLength(0) / 4, unsymmetric_intensities.GetLength(0) / 2 + 1).Mirror(0);
                    break;
                case Symmetries.C0_C180_AND_C90_C270:
                    clipped = GetColumns(unsymmetric_intensities, 0, unsymmetric_intensities.GetLength(0) / 4 + 1);
                    break;
            }
            return clipped;
        }

        /// <summary>
        /// Copies `length` consecutive planes starting at `index`, keeping every gamma value. If
        /// the range runs past the source, copying stops at the exception and the remaining rows
        /// stay 0.
        /// </summary>
        private double[,] GetColumns(double[,] source, int index, int length) {
            double[,] columns = new double[length, source.GetLength(1)];
            try {
                for (int i = 0; i < length; i++) {
                    for (int j = 0; j < source.GetLength(1); j++) {
                        columns[i, j] = source[index + i, j];
                    }
                }
            } catch (Exception e) { string k = e.Message; }
            return columns;
        }

        /// <summary>
        /// Returns ten zeros, one for each room index listed in k.
        /// </summary>
        private double[] CalcDirectRatios() {
            //k Index 1 2 3 4 5 6 7 8 9 10
            //direct ratios of declared room index k=0,6; 0,8; 1,0; 1; 1,5; 2,0; 2,5; 3,0; 4,0; 5,0
            double[] k = new double[] { 0.6, 0.8, 1.0, 1.25, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0 };
            double[] DR = new double[k.Length];
            return DR;
        }

        /// <summary>
        /// From QLumEdit
        /// </summary>
        /// <param name="SHR">Luminous intensity distribution curve class (1) or (1.25)</param>
        public double[] ComputeDirectRatiosQLumEdit(double SHR) {
            double[] DIndMat5660 = new double[] { 943, 752, 636, 510, 429, 354, 286, 258, 236, 231 };
            double[] DIndMat6060 = new double[] { -317, -33, 121, 238, 275, 248, 190, 118, -6, -99 };
            double[] DIndMat4060 = new double[] { 145, 81, 88, 131, 202, 350, 470, 563, 684, 748 };
            double[] DIndMat2060 = new double[] { -27, -16, -15, -16, -18, -15, -3, 16, 60, 107 };
            double[] DirMat5663 = new double[] { 1013, 893, 692, 569, 498, 355, 317, 268, 242, 234 };
            double[] DirMat6063 = new double[] { -338, -112, 151, 256, 274, 284, 184, 132, 5, -91 };
            double[] DirMat4063 = new double[] { 144, 102, 65, 119, 197, 337, 471, 563, 685, 751 };
            double[] DirMat2063 = new double[] { -26, -19, -11, -14, -17, -13, -2, 16, 61, 108 };
            double[] DirMat5654 = new double[] { 1070, 934, 774, 591, 435, 353, 293, 279, 236, 231 };
            double[] DirMat6054 = new double[] { -340, -45, 168, 342, 420, 334, 254, 161, -26, -76 };
            double[] DirMat4054 = new double[] { 133, 58, 38, 62, 141, 316, 447, 541, 679, 746 };
            double[] DirMat2054 = new double[] { -24, -11, -6, -4, -9, -9, 2, 20, 62, 109 };
            double[] Direct = new double[10];
            double DFL1, DFL2, DFL3, DFD;
            double TotDF;
            // All three FCL values are divided by this total flux, so a zero total gives infinite
            // or NaN ratios.
            TotDF = IntensityDistribution.TotalFlux;
            if ((IntensityDistribution.DownwardFluxFraction) > 1)
            {
                DFL1 = 100 * IntensityDistribution.FCL1 / TotDF;
                DFL2 = 100 * IntensityDistribution.FCL2 / TotDF;
                DFL3 = 100 * IntensityDistribution.FCL3 / TotDF;
            } else
            {
                DFL1 = 100 * (IntensityDistribution.FCL1) / TotDF;
                DFL2 = 100 * (IntensityDistribution.FCL2) / TotDF;
                DFL3 = 100 * (IntensityDistribution.FCL3) / TotDF;
            }
            // Converts the downward fraction to percent to match the scale of DFL1 to DFL3.
            DFD = 100d * IntensityDistribution.DownwardFluxFraction;


            double DimI = 0;

            if (SHR == 1) {
                for (int i = 0; i < 10; i++) {
                    // Example for i = 0: with DFL1 = 50, DFL2 = 20, DFL3 = 10 and DFD = 80, the
                    // sum is 47150 − 6340 + 1450 − 2160 = 40100, giving 0.401.
                    DimI = DFL1 * DIndMat5660[i] + DFL2 * DIndMat6060[i] + DFL3 * DIndMat4060[i] + DFD * DIndMat2060[i];
                    DimI = DimI / 100000;
                    Direct[i] = DimI;
                }
            } else if (SHR == 1.25) {
                for (int i = 0; i < 10; i++) {
                    DimI = DFL1 * DirMat5663[i] + DFL2 * DirMat6063[i] + DFL3 * DirMat4063[i] + DFD * DirMat2063[i];
                    DimI = DimI / 100000;
                    Direct[i] = DimI;
                }

            } else  //modules.LuminousIntensity.DistributionClass==1.5
              {
                for (int i = 0; i < 10; i++) {
                    DimI = DFL1 * DirMat5654[i] + DFL2 * DirMat6054[i] + DFL3 * DirMat4054[i] + DFD * DirMat2054[i];
                    DimI = DimI / 100000;
                    Direct[i] = DimI;
                }
            }

            return Direct;
        }

        #endregion

        /// <summary>
        /// Redeclares LampData members with `new` only to attach item numbers and field widths;
        /// every value is stored in the base LampData. PowerConsumption is another name for
        /// RealPower.
        /// </summary>
        public class EulumdatLampData : LampData {
            [EulumdatItemAttribute("26a", "Number of lamps", 4)]
            public new int LampCount {
                get { return base.LampCount; }
                set { base.LampCount = value; }
            }

            [EulumdatItemAttribute("26b", "Type of lamps", 24)]
            public new string LampType {
                get { return base.LampType; }
                set { base.LampType = value; }
            }

            [EulumdatItemAttribute("26c", "Total luminous flux of lamps (lumens)", 12)]
            public new double TotalLuminousFlux {
                get { return base.TotalLuminousFlux; }
                set { base.TotalLuminousFlux = value; }
            }

            [EulumdatItemAttribute("26d", "Color appearance / color temperature of lamps", 16)]
            public new double LightColor {
                get { return base.LightColor; }
                set { base.LightColor = value; }
            }

            [EulumdatItemAttribute("26e", "Color rendering group / color rendering index", 6)]
            public new double ColorRendering {
                get { return base.ColorRendering; }
                set { base.ColorRendering = value; }
            }

            [EulumdatItemAttribute("26f", "Wattage including ballast (watts)", 8)]
            public double PowerConsumption {
                get { return RealPower; }
                set { RealPower = value; }
            }

            /// <summary>
            /// Reads `count` lamp sets of six lines each, starting at pos26a. It builds plain
            /// LampData objects, not EulumdatLampData. A count of 0 gives an empty array; a
            /// negative count throws before the try, so ReadString returns false.
            /// </summary>
            internal static LampData[] FindParse(List<string> lines, int pos26a, int count, CultureInfo fileculture) {
                LampData[] lamps = new LampData[count];
                try {
                    for (int i = 0; i < count; i++) {
                        int pos = pos26a + i * 6;
                        lamps[i] = new LampData();
                        // Only digits are matched for the lamp count.
                        lamps[i].LampCount = Utilities.ParseHelper.FindParse<int>(lines[pos], @"\d+", fileculture);
                        // The lamp type is taken as the raw line, untrimmed.
                        lamps[i].LampType = lines[pos + 1];
                        lamps[i].TotalLuminousFlux = Utilities.ParseHelper.FindParse<double>(lines[pos + 2], @"\d*[,.]*\d*", fileculture);
                        lamps[i].LightColor = Utilities.ParseHelper.FindParse<double>(lines[pos + 3], @"\d*[,.]*\d*", fileculture);
                        lamps[i].ColorRendering = Utilities.ParseHelper.FindParse<double>(lines[pos + 4], @"\d*[,.]*\d*", fileculture);
                        lamps[i].RealPower = Utilities.ParseHelper.FindParse<double>(lines[pos + 5], @"\d*[,.]*\d*", fileculture);
                    }
                } catch (Exception e) { string k = e.Message; }
                return lamps;
            }
        }
    }
}
