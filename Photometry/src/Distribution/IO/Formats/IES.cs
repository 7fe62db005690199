/*
 * Reads and writes IES LM-63 photometric text and turns it into an IntensityDistribution and back.
 * ReadFileAsync decodes the stream as ANSI and passes the text to the base ReadString, which picks
 * a subclass parser from the identifier line. IES1995.ReadString splits the keyword lines from the
 * numeric lines at the TILT line. It then parses the lamp, electrical, angle and candela data into
 * azimuth and polar angle lists and a candela matrix. Writing runs the other way: the subclass
 * WriteString builds bracketed keyword lines and hands them to the protected WriteString, which
 * adds TILT=NONE and the numeric blocks. _identifierread carries the identifier from a read to the
 * next write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Globalization;
using PU = Photometry.Utilities;

using PD = Photometry.Distribution;
using PDI = Photometry.Distribution.IO;
using System.Threading.Tasks;

namespace Photometry.Distribution.IO.Formats
{
    /// <summary>Base class for working with IES and IESNA files.</summary>
    public abstract class IES : IIntensityFile
    {
        /// <summary>
        /// Shared by every instance. SupportedExtensions returns this same list rather than a copy,
        /// so a change made through the property reaches all instances.
        /// </summary>
        private static List<string> _supportedExtensions = new List<string>() { "ies" };
        /// <summary>
        /// Separators used to split angle lines into numbers. The read path splits with
        /// StringSplitOptions.None, so runs of separators produce empty entries, which are passed
        /// on to ParseDoubles.
        /// </summary>
        public static string[] iesdelimiters = { ";", " ", "\r", "\n", "\t" };
        /// <summary>
        /// Lines are split and joined only on CRLF, and written output ends with one. A lone CR or
        /// LF stays inside a line as ordinary text.
        /// </summary>
        public static string[] ieslinedelimiters = { "\r\n" };
        /// <summary>
        /// IES1995.ReadString searches for this text. Everything up to the CRLF after it counts as
        /// keyword text, and the numeric data start just past that CRLF.
        /// </summary>
        public const string tiltsequence = "TILT=";
        public const string tiltnone = "TILT=NONE";
        public const string tiltinclude = "TILT=INCLUDE";
        /// <summary>
        /// WriteString cuts each keyword line to this many characters. Since "[LUMINAIRE] " takes
        /// 12 characters, a LUMINAIRE value keeps at most 70 of its own.
        /// </summary>
        public const int maxkeywordlinelength = 82;
        /// <summary>
        /// WrapLine starts a new line before a value would make the current line longer than this.
        /// </summary>
        public const int maxotherlinelength = 132;

        private string _name;

        /// <summary>
        /// Identifier line of the file read, written again in its place; null until a file is
        /// read.
        /// </summary>
        private string _identifierread;

        /// <summary>
        /// The identifier written when no file has been read into the instance; IES1995 returns the
        /// 1995 line.
        /// </summary>
        public abstract string IdentifierLine { get; }

        /// <summary>
        /// ReadString sets this from the Test keyword. ReadFileAsync then replaces it with the file
        /// name without extension, so only a direct ReadString call keeps the Test value.
        /// </summary>
        public string Name { get => _name; set => _name = value; }

        private string _filename;
        
        /// <summary>
        /// Name of file
        /// </summary>
        public string Filename { get => _filename; private set => _filename = value; }

        /// <summary>
        /// .ies
        /// </summary>
        public List<string> SupportedExtensions
        {
            get
            {
                return _supportedExtensions;
            }
        }

        private IntensityDistribution _intensityDistribution;
        /// <summary>
        /// Set by IES1995.ReadString for types A, B and C. The protected WriteString reads its
        /// System, angle lists, LampFlux and DIntensities. If none is set, IES1995.WriteString
        /// returns an empty string and WriteFileAsync writes nothing.
        /// </summary>
        public IntensityDistribution IntensityDistribution
        {
            get => _intensityDistribution;
            set => _intensityDistribution = value;
        }

        /// <summary>
        /// Reads IES data from file.
        /// </summary>
        /// <param name="filename">Intensity file name</param>
        /// <param name="stream">IO.Stream reference</param>
        /// <returns>True if file read otherwise false</returns>
        public async Task<bool> ReadFileAsync(string filename, Stream stream)
        {
            bool readsuccess = false;

            try
            {
                // The whole stream is read into one string in ANSI encoding before any parsing. An
                // exception here or below is caught and turns into false.
                var stringIES = await PU.IIntensityFileHelper.GetStreamStringAsync(stream, PU.EncodingHelper.ANSIEncoding);
                // This binds to IES.ReadString rather than a subclass's new ReadString, because
                // the call is made inside the base type. The identifier switch then forwards to
                // the matching parser.
                readsuccess = ReadString(stringIES);
                // Filename and Name are set once ReadString returns, whether it reported true or
                // false; only an exception skips them.
                Filename = filename;
                Name = Path.GetFileNameWithoutExtension(filename);
            }
            catch (Exception Ex)
            {
                string errMessage = Ex.Message;

                readsuccess = false;
            }

            return readsuccess;
        }

        /// <summary>
        /// Reads IES data from all content in string form.
        /// </summary>
        /// <param name="allines">IES data</param>
        /// <returns>True if file read otherwise false</returns>
        public bool ReadString(string allines)
        {
            bool readsuccess = false;
            try
            {
                // The first line, up to the first CRLF, selects the format version; with no CRLF
                // IndexOf returns -1, Substring throws and the result is false.
                // Both versions share the layout, so the registered class reads either with its
                // own parser and reports that parser's result.
                switch (_identifierread = allines.Substring(0, allines.IndexOf(ieslinedelimiters[0])))
                {
                    case "IESNA:LM-63-1995":
                    case "IESNA:LM-63-2002":
                        // IES2002 is tested before the cast to IES1995. For an instance of neither
                        // type the cast throws, and the catch makes the result false.
                        if (this is IES2002 IES02)
                        {
                            readsuccess = IES02.ReadString(allines);
                            Name = IES02.Test;
                            break;
                        }
                        IES1995 IES95 = (IES1995)this;
                        readsuccess = IES95.ReadString(allines);
                        Name = IES95.Test;
                        break;
                    // These identifiers are not read.
                    case "IESNA91":
                        break;
                    case "IESNA:LM-63-1991":
                        break;
                    // Any other first line leaves the result false. _identifierread still holds
                    // that text, and a later write puts it back as the identifier.
                    default:
                        break;
                }
            }
            catch (Exception Ex)
            {
                string errMessage = Ex.Message;
                readsuccess = false;
            }

            return readsuccess;
        }


        /// <summary>
        /// Writes IES data to file stream.
        /// </summary>
        /// <param name="filename">Intensity file name</param>
        /// <param name="stream">IO.Stream reference</param>
        /// <returns>True if file writing was successful, otherwise false</returns>
        public async Task<bool> WriteFileAsync(string filename, Stream stream)
        {
            bool writesuccess = false;

            try
            {
                // Calls the subclass override. An override that fails by returning an empty
                // string, as IES1995 does, skips the write and yields false.
                string stringIES = WriteString();

                if (!string.IsNullOrEmpty(stringIES))
                {
                    // The result is whatever the helper reports. The text is encoded as ANSI, the
                    // same encoding ReadFileAsync decodes with.
                    writesuccess = await PU.IIntensityFileHelper.SetStreamStringAsync(stringIES, stream, PU.EncodingHelper.ANSIEncoding);
                }
            }
            catch (Exception Ex)
            {
                string errMessage = Ex.Message;

                writesuccess = false;
            }

            return writesuccess;
        }

        /// <summary>
        /// Returns IES data which can be saved to file as a string.
        /// </summary>
        /// <returns>IES data string</returns>
        public abstract string WriteString();

        /// <summary>
        /// Joins the identifier line (the one read, else this class's), the keyword lines, TILT=NONE
        /// and the lines the readers take after it: lamp line, electrical line, vertical angles,
        /// horizontal angles and one candela row per stored horizontal angle of the distribution,
        /// all with CRLF. Type C planes without symmetry end with 360, a repeat of plane 0.
        /// </summary>
        protected string WriteString(List<string> keywordlines)
        {
            // A read identifier wins over IdentifierLine. So an IES1995 instance that read a 2002
            // file writes the 2002 identifier back.
            List<string> lines = new List<string>() { _identifierread ?? IdentifierLine };
            // Longer lines are cut, not wrapped, and the text past the limit is lost.
            lines.AddRange(keywordlines.Select(line => line.Substring(0, Math.Min(line.Length, maxkeywordlinelength))));
            // Only TILT=NONE is written, with no tilt data block, so the lamp line follows it
            // directly.
            lines.Add(tiltnone);
            PD.IntensityDistribution distribution = IntensityDistribution;
            // AAlphaSystem maps to type A and BBetaSystem to type B. Any other system, including
            // the LVSystem built for type C on read, is written as type C.
            PhotometryParameters.PhotometricTypes type = distribution.System is PD.Systems.AAlphaSystem ? PhotometryParameters.PhotometricTypes.A
                : distribution.System is PD.Systems.BBetaSystem ? PhotometryParameters.PhotometricTypes.B : PhotometryParameters.PhotometricTypes.C;
            // ToList makes a copy of the stored angles, so adding the closing plane below leaves
            // the distribution unchanged.
            List<double> hangles = distribution.AzimuthAngles.Angles.ToList();
            // A type C set without symmetry is stored without its closing plane, because
            // DropRepeatedPlane removes it on read. So first + 360 is added back; for example 0,
            // 90, 180, 270 becomes 0, 90, 180, 270, 360.
            if (type == PhotometryParameters.PhotometricTypes.C && distribution.AzimuthAngles.Symmetry == Symmetries.NoSymmetry)
            {
                hangles.Add(hangles[0] + 360);
            }
            // The lamp line gives one lamp whose lumens are the whole LampFlux, candela multiplier
            // 1, the polar and horizontal counts, the type, units type 2, and zero width, length
            // and height. Candela values read through CandelaValues already include the file's
            // multiplier, so 1 leaves them unchanged. On reading back, SetLampFlux gives 1 ×
            // LampFlux. Invariant formatting keeps a decimal point in every culture.
            lines.Add(FormattableString.Invariant($"1 {distribution.LampFlux} 1 {distribution.PolarAngles.Count} {hangles.Count} {(int)type} 2 0 0 0"));
            // The electrical line holds ballast factor 1, a next field of 1, and input watts 0.
            lines.Add("1 1 0");
            lines.AddRange(WrapLine(distribution.PolarAngles.Angles));
            // The horizontal list includes any added closing plane, so it matches the horizontal
            // count on the lamp line.
            lines.AddRange(WrapLine(hangles));
            foreach (double angle in hangles)
            {
                // Each angle finds its row by angle modulo 360 in FullAngles, so the added closing
                // plane reuses the first plane's row. For example, with a first angle of 15 the
                // added 375 maps back to 15.
                int row = distribution.AzimuthAngles.FullAngles.IndexOf(angle % 360);
                // One candela row per horizontal angle, in polar angle order; a row may wrap onto
                // several lines. With 37 polar angles, each row holds 37 values.
                lines.AddRange(WrapLine(Enumerable.Range(0, distribution.PolarAngles.Count).Select(p => distribution.DIntensities[row, p])));
            }
            // The lines are joined with CRLF and one more CRLF is added, so the text ends on a
            // complete line.
            return string.Join(ieslinedelimiters[0], lines) + ieslinedelimiters[0];
        }

        /// <summary>
        /// Values separated by blanks, in lines of at most maxotherlinelength characters.
        /// </summary>
        private static List<string> WrapLine(IEnumerable<double> values)
        {
            // The list starts with one empty line, so an empty value sequence still yields one
            // empty line rather than none.
            List<string> lines = new List<string>() { "" };
            // Invariant formatting means a comma never appears as the decimal separator.
            foreach (string value in values.Select(v => v.ToString(CultureInfo.InvariantCulture)))
            {
                // The +1 counts the separating blank. With five-character values, a line holds 22
                // of them in 131 characters, and the 23rd starts a new line.
                if (lines.Last().Length + value.Length + 1 > maxotherlinelength)
                {
                    lines.Add("");
                }
                // A blank goes only between values, never at the start of a line.
                lines[lines.Count - 1] += (lines.Last().Length > 0 ? " " : "") + value;
            }
            return lines;
        }

        /// <summary>
        /// Drops a horizontal angle of first + 360 and its candela row: it repeats the first.
        /// </summary>
        protected static double[] DropRepeatedPlane(double[] hangles)
        {
            // The test uses exact equality and needs at least two angles. For example, 0, 90, 180,
            // 270, 360 returns 0 to 270. The fifth candela row is dropped later, because
            // CandelaValues reads only hangles.Length rows.
            if (hangles.Length > 1 && hangles.Last() == hangles.First() + 360)
            {
                return hangles.Take(hangles.Length - 1).ToArray();
            }
            return hangles;
        }

        /// <summary>
        /// Type A and B horizontal angles 0 to 90 belong to a laterally symmetric luminaire: they
        /// are mirrored to -90 to 90, and the candela rows with them.
        /// </summary>
        protected static double[] MirrorLateralPlanes(double[] hangles, ref double[,] candelavalues)
        {
            // Only a set that starts at exactly 0 and ends at exactly 90 is mirrored. Any other
            // set, such as one already running from -90 to 90, comes back unchanged along with its
            // candela values.
            if (hangles.First() != 0 || hangles.Last() != 90)
            {
                return hangles;
            }
            // The number of values per candela row, used to rebuild the rows after flattening.
            int verticalcount = candelavalues.GetLength(1);
            // The mirrored rows come first, followed by the original rows without their first
            // verticalcount values, which are the 0° row. This way 0° appears once, as it does in
            // the angle list.
            candelavalues = PU.Arrays.Expand(PU.Arrays.Merge(PU.Arrays.Flatten(PU.Arrays.Mirror(candelavalues, 0)), PU.Arrays.Flatten(candelavalues).Skip(verticalcount).ToArray()), verticalcount);
            // For 0, 45, 90 this gives -90, -45, 0, 45, 90: the angles after 0 are reversed and
            // negated, then the originals follow.
            return hangles.Skip(1).Reverse().Select(angle => -angle).Concat(hangles).ToArray();
        }

        /// <summary>
        /// Candela values of the horizontal angles kept, times the candela multiplier.
        /// </summary>
        protected static double[,] CandelaValues(string[] lines, int horizontalcount, int verticalcount, LampParameters lampparams)
        {
            // Index 4 is where the candela lines begin, after the lamp, electrical, vertical and
            // horizontal lines. Only the first horizontalcount × verticalcount numbers are kept,
            // so trailing values such as a dropped 360 row are ignored. For example, 4 planes of
            // 37 polar angles take 148 values.
            double[] values = IESHelper.ParseDoubles(lines, 4).Take(horizontalcount * verticalcount).ToArray();
            // Builds rows of verticalcount values, one row per horizontal angle, and multiplies
            // every value by the lamp-line multiplier. A multiplier of 0.5 turns 200 cd into 100
            // cd.
            return PU.Arrays.ArrayMultiply(PU.Arrays.Expand(values, verticalcount), (double)lampparams.CandelaMultiplier);
        }

        /// <summary>
        /// The lamp flux is the number of lamps times the lumens per lamp; -1 lumens (absolute
        /// photometry) keeps the measured flux.
        /// </summary>
        protected static void SetLampFlux(PD.IntensityDistribution distribution, LampParameters lampparams)
        {
            // For example, 2 lamps of 1500 lm give 3000. Lumens of 0 or -1 leave LampFlux as the
            // distribution already had it, and a null distribution is skipped.
            if (distribution != null && lampparams.Lumens > 0)
            {
                distribution.LampFlux = lampparams.NumberOfLamps * (double)lampparams.Lumens;
            }
        }
    }

    /// <summary>IESHandler for working with IES format files.</summary>
    public class IES1995 : IES
    {
        private LuminousOpening _luminousopening;
        private string _test;
        private string _testlab;
        private string _testdate;
        private string _nearfield;
        private string _manufacturer;
        private string _luminairecatalognumber;
        private string _luminairecatalogdescription;
        private string _lampcatalognumber;
        private string _lampdescription;
        private string _ballastdescription;
        private string _ballastcatalognumber;
        /// <summary>
        /// WriteString leaves out a zero value, so a zero category is not written.
        /// </summary>
        private int _maintenancecategory;
        private string _distribution;
        private string _flasharea;
        private string _colorconstant;
        private string _lampposition;
        /// <summary>
        /// Left out of written output while it equals default(DateTime).
        /// </summary>
        private DateTime _issuedate;
        private string _other;
        private string _search;
        private string _more;

        public LuminousOpening LuminousOpening
        {
            get
            {
                return _luminousopening;
            }
            set
            {
                if (_luminousopening != value)
                {
                    _luminousopening = value;

                    switch (_luminousopening)
                    {
                        case LuminousOpening.Point: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.Rectangular: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.RectangularwithLuminousSides: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.Circular: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.Ellipse: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.VerticalCylinder: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.VerticalEllipsoidalCylinder: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.Sphere: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.EllipsoidalSpheroid: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.HorizontalCylinderalongPhotometricHorizontal: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.HorizontalEllipsoidalCylinderAlongPhotometricHorizontal: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.HorizontalCylinderPerpendiculartoPhotometricHorizontal: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.HorizontalEllipsoidalCylinderPerpendiculartoPhotometricHorizontal: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.VerticalCircleFacingPhotometricHorizontal: System.Diagnostics.Debugger.Break(); break;
                        case LuminousOpening.VerticalEllipseFacingPhotometricHorizontal: System.Diagnostics.Debugger.Break(); break;
                        default: System.Diagnostics.Debugger.Break(); break;
                    }
                }
            }
        }

        /// <summary>
        /// The base WriteString writes this only when no identifier line has been read into the
        /// instance.
        /// </summary>
        public override string IdentifierLine
        {
            get
            {
                return "IESNA:LM-63-1995";
            }
        }

        /// <summary>
        /// Property implementations for all IES 1995 key words.
        /// </summary>
        [IESKeywordAttribute("TEST", IESKeywordContain.Required, "Test report number")]
        public string Test { get => _test; set => _test = value; }
        [IESKeywordAttribute("TESTLAB", IESKeywordContain.Required, "Photometric testing laboratory")]
        public string Testlab { get => _testlab; set => _testlab = value; }
        [IESKeywordAttribute("TESTDATE", IESKeywordContain.Optional, "Date that the photometric report was generated")]
        public string TestDate { get => _testdate; set => _testdate = value; }
        [IESKeywordAttribute("NEARFIELD", IESKeywordContain.Optional, "This indicates that the report was tested using near field photometry. D1 = Distance from photometric center to horizontal surface to which luminaire is mounted. D2 = Distance from photometric center to vertical surface along the 0 degree plane. D3 = Distance from photometric center to vertical surface along the 90 degree plane.")]
        public string Nearfield { get => _nearfield; set => _nearfield = value; }
        [IESKeywordAttribute("MANUFAC", IESKeywordContain.Required, "Manufacturer of luminaire")]
        public string Manufacturer { get => _manufacturer; set => _manufacturer = value; }
        [IESKeywordAttribute("LUMCAT", IESKeywordContain.Optional, "Luminaire catalog number")]
        public string LuminaireCatalogNumber { get => _luminairecatalognumber; set => _luminairecatalognumber = value; }
        [IESKeywordAttribute("LUMINAIRE", IESKeywordContain.Optional, "Luminaire catalog description")]
        public string LuminaireCatalogDescription { get => _luminairecatalogdescription; set => _luminairecatalogdescription = value; }
        [IESKeywordAttribute("LAMPCAT", IESKeywordContain.Optional, "Lamp catalog number")]
        public string LampCatalogNumber { get => _lampcatalognumber; set => _lampcatalognumber = value; }
        [IESKeywordAttribute("LAMP", IESKeywordContain.Optional, "Lamp description (for example: type, wattage, size, etc.)")]
        public string LampDescription { get => _lampdescription; set => _lampdescription = value; }
        [IESKeywordAttribute("BALLAST", IESKeywordContain.Optional, "Ballast description (for example: watts, volts, magnetic or electronic, etc.)")]
        public string BallastDescription { get => _ballastdescription; set => _ballastdescription = value; }
        [IESKeywordAttribute("BALLASTCAT", IESKeywordContain.Optional, "Ballast catalog number")]
        public string BallastCatalogNumber { get => _ballastcatalognumber; set => _ballastcatalognumber = value; }
        /// <summary>
        /// Read through the generic keyword reader as an int.
        /// </summary>
        [IESKeywordAttribute("MAINTCAT", IESKeywordContain.Optional, "A digit (1-6) indicating the IES maintenance category (see reference 1)")]
        public int MaintenanceCategory { get => _maintenancecategory; set => _maintenancecategory = value; }
        [IESKeywordAttribute("DISTRIBUTION", IESKeywordContain.Optional, "General description of the photometric distribution (e.g, Type II, Medium, Direct, SC=1.5)")]
        public string Distribution { get => _distribution; set => _distribution = value; }
        [IESKeywordAttribute("FLASHAREA", IESKeywordContain.Optional, "Light emitting area of the luminaire projected under 76 degrees in square meters. Used in calculation of CIE Discomfort Glare Mark.")]
        public string FlashArea { get => _flasharea; set => _flasharea = value; }
        [IESKeywordAttribute("COLORCONSTANT", IESKeywordContain.Optional, "Used in calculation of CIE glare control")]
        public string ColorConstant { get => _colorconstant; set => _colorconstant = value; }
        [IESKeywordAttribute("LAMPPOSITION", IESKeywordContain.Optional, "Two angles, separated by a space or comma delimiter, that determine lamp position within the luminaire with respect to the photometric angles(see Annex E).")]
        public string LampPosition { get => _lampposition; set => _lampposition = value; }
        /// <summary>
        /// Read as a DateTime and written as month/day/four-digit year without leading zeros.
        /// </summary>
        [IESKeywordAttribute("ISSUEDATE", IESKeywordContain.Required, "Date that the manufactuer issued the IESNA LM-63-2002 file")]
        public DateTime IssueDate { get => _issuedate; set => _issuedate = value; }
        [IESKeywordAttribute("OTHER", IESKeywordContain.Optional, "Other information about this file")]
        public string Other { get => _other; set => _other = value; }
        [IESKeywordAttribute("SEARCH", IESKeywordContain.Optional, "User created search string")]
        public string Search { get => _search; set => _search = value; }
        [IESKeywordAttribute("MORE", IESKeywordContain.Optional, "More information tied to previous keyword")]
        public string More { get => _more; set => _more = value; }

        /// <summary>
        /// Gets 1995 IES property attributes and the associated property info.
        /// </summary>
        /// <returns>SortedDictionary of Attribute Name, PropertyInfo </returns>
        public static SortedDictionary<IESKeyword, System.Reflection.PropertyInfo> GetPropertyAttributes()
        {
            // Keys compare by the ordinal text of their Keyword. Uppercase keywords therefore sort
            // by character code, and two properties with equal keyword text share one key.
            SortedDictionary<IESKeyword, PropertyInfo> dict = new SortedDictionary<IESKeyword, PropertyInfo>(Comparer<IESKeyword>.Create((a, b) => string.CompareOrdinal(a.Keyword, b.Keyword)));

            // Collects every property tagged with IESKeywordAttribute; keyed by IESKeyword in
            // keyword order, which decides the order of lines WriteString produces.
            foreach (System.Reflection.PropertyInfo propInfo in typeof(IES1995).GetRuntimeProperties().ToArray())
            {
                // Reflection covers IES1995 and its base types only, so keyword properties
                // declared only in a subclass are not collected here.
                foreach (IESKeywordAttribute attr in propInfo.GetCustomAttributes(typeof(IESKeywordAttribute), false))
                {
                    IESKeyword keyattr = attr.Keyword;

                    // When two properties carry the same keyword, the first one reflection returns
                    // is kept.
                    if (!dict.ContainsKey(keyattr))
                    {
                        dict.Add(keyattr, propInfo);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Reads IES data from all content in string form.
        /// </summary>
        /// <param name="alllines">IES data string</param>
        /// <returns>True if file read otherwise false</returns>
        public new bool ReadString(string alllines)
        {
            bool readsuccess = false;

            try
            {
                // Looking for keyword data

                int tiltIdx = alllines.IndexOf(tiltsequence);
                // Finds the CRLF that ends the TILT line. A text without TILT= gives tiltIdx -1,
                // this IndexOf throws, and the method returns false.
                int lastkeywordIdx = alllines.IndexOf(ieslinedelimiters[0], tiltIdx);
                // Count() counts the two characters of CRLF through LINQ, so the numeric part
                // starts just past the TILT line.
                int firstNumericIdx = lastkeywordIdx + ieslinedelimiters[0].Count();

                // The keyword text also keeps the identifier and TILT lines, and all of it goes to
                // each keyword lookup.
                string allkeywordlines = alllines.Substring(0, firstNumericIdx);

                // Each lookup passes the property name, such as "Test", rather than the bracketed
                // keyword.
                Test = IESHandler.GetIESKeywordData(allkeywordlines, "Test");
                Testlab = IESHandler.GetIESKeywordData(allkeywordlines, "Testlab");
                TestDate = IESHandler.GetIESKeywordData(allkeywordlines, "TestDate");
                Nearfield = IESHandler.GetIESKeywordData(allkeywordlines, "Nearfield");
                Manufacturer = IESHandler.GetIESKeywordData(allkeywordlines, "Manufacturer");
                LampCatalogNumber = IESHandler.GetIESKeywordData(allkeywordlines, "LampCatalogNumber");
                LampDescription = IESHandler.GetIESKeywordData(allkeywordlines, "LampDescription");
                LuminaireCatalogNumber = IESHandler.GetIESKeywordData(allkeywordlines, "LuminaireCatalogNumber");
                LuminaireCatalogDescription = IESHandler.GetIESKeywordData(allkeywordlines, "LuminaireCatalogDescription");
                BallastDescription = IESHandler.GetIESKeywordData(allkeywordlines, "BallastDescription");
                BallastCatalogNumber = IESHandler.GetIESKeywordData(allkeywordlines, "BallastCatalogNumber");
                // The generic overload returns the value converted to int here, and to DateTime
                // for IssueDate.
                MaintenanceCategory = IESHandler.GetIESKeywordData<int>(allkeywordlines, "MaintenanceCategory");
                Distribution = IESHandler.GetIESKeywordData(allkeywordlines, "Distribution");
                FlashArea = IESHandler.GetIESKeywordData(allkeywordlines, "FlashArea");
                ColorConstant = IESHandler.GetIESKeywordData(allkeywordlines, "ColorConstant");
                LampPosition = IESHandler.GetIESKeywordData(allkeywordlines, "LampPosition");
                IssueDate = IESHandler.GetIESKeywordData<DateTime>(allkeywordlines, "IssueDate");
                Other = IESHandler.GetIESKeywordData(allkeywordlines, "Other");
                Search = IESHandler.GetIESKeywordData(allkeywordlines, "Search");
                More = IESHandler.GetIESKeywordData(allkeywordlines, "More");

                // End Keyword Data
                // Looking at initial lines describing distribution
                //      TILT line
                //      lamp line
                //      photometric line
                //      geometry line
                //      electrical line

                string[] arraylines = alllines.Substring(firstNumericIdx, alllines.Length - firstNumericIdx).Split(ieslinedelimiters, StringSplitOptions.RemoveEmptyEntries);


                // The text from TILT= to the end of its line, for example TILT=NONE.
                string tiltline = alllines.Substring(tiltIdx, lastkeywordIdx - tiltIdx);
                switch (tiltline)
                {
                    case tiltinclude: break;
                    case tiltnone: break;
                    default: break; // Indicates a file to another file in <tilt> filename, temp month etc.
                }

                // Lamp, photometric and geometry parameters all come from the first numeric line.
                // IES lays it out as lamp count, lumens, multiplier, angle counts, type, units and
                // dimensions.
                LampParameters lampparams = new LampParameters(arraylines[0]);
                PhotometryParameters photparams = new PhotometryParameters(arraylines[0]);
                Geometry geomparams = new Geometry(arraylines[0]);

                // A file with one line per group has 4 + H lines: lamp, electrical, vertical
                // angles, horizontal angles, and one candela line per horizontal angle. For
                // example, 5 horizontal angles give 9 lines. Any other count is reflowed by
                // CheckLineLength.
                if (arraylines.Length != (4 + photparams.NumberOfHorizontalAngels))
                {
                    arraylines = IESHelper.CheckLineLength(arraylines); // adjust for line lengths less then 80
                    arraylines = IESHelper.CheckLineLength(arraylines, photparams.NumberOfVerticalAngles, 2); // adjust for lines in more then two lines
                    arraylines = IESHelper.CheckLineLength(arraylines, photparams.NumberOfHorizontalAngels, 3); // adjust for lines in more then two lines


                    arraylines = IESHelper.CheckLineLength(arraylines, photparams.NumberOfVerticalAngles, 4, false); // don't remove spaces for array lines, in other words no splitting by spaces
                }

                // Parsed only after reflowing, since the fixed indices from here on assume one
                // line per group.
                ElectricalParameters electparams = new ElectricalParameters(arraylines[1]);
                var vangles = IESHelper.ParseDoubles(arraylines[2].Split(iesdelimiters, StringSplitOptions.None), 0); // due to C90 and C180 split
                // A closing plane equal to first + 360 is removed here, before the candela values
                // are counted.
                var hangles = DropRepeatedPlane(IESHelper.ParseDoubles(arraylines[3].Split(iesdelimiters, StringSplitOptions.None), 0));

                // verify type A, B, C
                AngleList polarAngles = new AngleList(vangles);

                switch (photparams.PhotometricType)
                {
                    case PhotometryParameters.PhotometricTypes.A:
                        if (polarAngles.Min != -90 && polarAngles.Min != 0) System.Diagnostics.Debugger.Break();
                        if (polarAngles.Max != 90) System.Diagnostics.Debugger.Break();
                        break;
                    case PhotometryParameters.PhotometricTypes.B:
                        if (polarAngles.Min != -90 && polarAngles.Min != 0) System.Diagnostics.Debugger.Break();
                        if (polarAngles.Max != 90) System.Diagnostics.Debugger.Break();
                        break;
                    case PhotometryParameters.PhotometricTypes.C:
                        if (polarAngles.Min != 0 && polarAngles.Min != 90) System.Diagnostics.Debugger.Break();
                        if (polarAngles.Max != 90 && polarAngles.Max != 180) System.Diagnostics.Debugger.Break();
                        break;
                    default:
                        System.Diagnostics.Debugger.Break();
                        break;
                }

                Symmetries planeSymmetry = Symmetries.NoSymmetry;

                // Uses the horizontal count after DropRepeatedPlane, so a repeated plane's candela
                // row is never read. Rows follow horizontal angles and columns follow polar
                // angles.
                double[,] candelavalues = CandelaValues(arraylines, hangles.Length, polarAngles.Count, lampparams); // Candela values for each gamma horizontal angle

                if (photparams.PhotometricType == PhotometryParameters.PhotometricTypes.C)
                {
                    // Symmetry follows from the last horizontal angle, truncated to an int. 0
                    // means a single plane, 90 a quadrant and 180 a half; for example 0, 22.5, …,
                    // 180 gives C0_C180. A last angle of 270, left once a closing 360 is dropped,
                    // falls to default and keeps NoSymmetry.
                    switch ((int)hangles.Last())
                    {
                        case 0:
                            planeSymmetry = Symmetries.Rotational; // Rotational Symmetry
                            break;
                        case 90:
                            planeSymmetry = Symmetries.C0_C180_AND_C90_C270; // C0-180, C90-270, C0-C180 and C90-270 Symmetry
                            break;
                        case 180:
                            planeSymmetry = Symmetries.C0_C180; // C0-C180 Symmetry
                            break;
                        case 360:
                            planeSymmetry = Symmetries.NoSymmetry; // No Symmetry
                            break;
                        default:
                            System.Diagnostics.Debugger.Break();
                            break;
                    }
                }
                else
                {
                    // Types A and B: the horizontal angles, 0 to 90 mirrored to -90 to 90, need no
                    // plane symmetry.
                    System.Diagnostics.Debugger.Break();
                    // Changes both hangles and candelavalues when the angles run from 0 to 90;
                    // otherwise both stay as read.
                    hangles = MirrorLateralPlanes(hangles, ref candelavalues);
                }

                // Built from the final angle list, so for types A and B it holds the mirrored -90
                // to 90 set with NoSymmetry.
                CircularAngleList azimuthAngles = new CircularAngleList(hangles, planeSymmetry, true);

                // An unknown type assigns nothing. IntensityDistribution then keeps its earlier
                // value, and readsuccess still becomes true.
                switch (photparams.PhotometricType)
                {
                    case PhotometryParameters.PhotometricTypes.A:
                        IntensityDistribution = new IntensityDistribution(new PD.Systems.AAlphaSystem(), azimuthAngles, polarAngles, candelavalues);
                        break;
                    case PhotometryParameters.PhotometricTypes.B:
                        IntensityDistribution = new IntensityDistribution(new PD.Systems.BBetaSystem(), azimuthAngles, polarAngles, candelavalues);
                        break;
                    case PhotometryParameters.PhotometricTypes.C:
                        IntensityDistribution = new IntensityDistribution(new PD.Systems.LVSystem(), azimuthAngles, polarAngles, candelavalues);
                        break;
                    default:
                        break;
                }
                // Runs after the distribution is built and replaces its flux when the lamp line
                // gives positive lumens.
                SetLampFlux(IntensityDistribution, lampparams);

                readsuccess = true;
            }
            catch (Exception Ex)
            {
                string errMessage = Ex.Message;
                readsuccess = false;
            }

            return readsuccess;
        }

        /// <summary>
        /// Returns IES data which can be saved to file as a string.
        /// </summary>
        /// <returns>IES data string</returns>
        public override string WriteString()
        {
            string ieswrite = "";

            try
            {
                List<string> proplines = new List<string>();

                // Sorted by keyword, so the output order does not depend on the order in which
                // properties are declared.
                var kvpproperties = GetPropertyAttributes();

                // Keywords without a value (null, 0 or no date) are left out.
                foreach (KeyValuePair<IESKeyword, PropertyInfo> kvp in kvpproperties)
                {
                    object wert = kvp.Value.GetValue(this);

                    // Equals(0) matches only a boxed int zero. An empty string is not null, so it
                    // is written as the keyword with nothing after it.
                    if (wert != null && !wert.Equals(0) && !wert.Equals(default(DateTime)))
                    {
                        proplines.Add(GetIESString(kvp.Key, wert));
                    }
                }

                // Any exception while building the lines, including in the base overload, yields
                // an empty string, which WriteFileAsync treats as failure.
                ieswrite = WriteString(proplines);
            }
            catch (Exception Ex)
            {
                string errMessage = Ex.Message;
                ieswrite = "";
            }

            return ieswrite;
        }

        /// <summary>
        /// Gets IES formated string.
        /// </summary>
        /// <param name="ieskey">IES keyword</param>
        /// <param name="wert">Keyword value</param>
        /// <returns>IES formatted string</returns>
        private string GetIESString(IESKeyword ieskey, object wert)
        {
            string wertstring = "";

            try
            {
                // Dispatches on the full type name, so int? falls to the default ToString branch.
                string typeoffun = wert.GetType().ToString();

                switch (typeoffun)
                {
                    case "System.Int32":
                        wertstring = wert.ToString();
                        break;
                    case "System.Decimal":
                        decimal parsedecimal = (decimal)wert;
                        wertstring = parsedecimal.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "System.Decimal[]":
                        // Each array item goes on its own line, joined by Environment.NewLine. The
                        // trailing newline is trimmed below, so the value can span several lines
                        // within one keyword entry.
                        decimal[] decimalarray = (decimal[])wert;

                        for (int i = 0; i < decimalarray.Length; i++)
                        {
                            wertstring = wertstring + decimalarray[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
                        }
                        break;
                    case "System.Double":
                        double parsedouble = (double)wert;
                        wertstring = parsedouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "System.String":
                        wertstring = (string)wert;
                        break;
                    case "System.DateTime":
                        // Uses the invariant culture, so the machine's culture never changes the
                        // order or separators.
                        wertstring = ((DateTime)wert).ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        System.Diagnostics.Debugger.Break();
                        wertstring = wert.ToString();
                        break;
                }

                // The result is "[KEYWORD] value". TrimEnd removes every trailing CR or LF
                // character, including any that end a string value.
                wertstring = "[" + ieskey.Keyword + "] " + wertstring.TrimEnd(Environment.NewLine.ToCharArray());
            }
            catch (Exception Ex)
            {
                string errMesg = Ex.Message;
            }


            // If an exception occurs before the brackets are added, the partly built value or an
            // empty string is returned.
            return wertstring;
        }
    }
}
