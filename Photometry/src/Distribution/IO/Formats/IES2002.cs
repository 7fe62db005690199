/*
 * Reads and writes the keyword header and the numeric block of an LM-63-2002 photometric text.
 * Each header keyword is a property tagged with IESKeywordAttribute. GetPropertyAttributes
 * collects those tags by reflection, and WriteString walks them to print the header back.
 * ReadString fills the properties through IESHandler lookups keyed by property name, cuts the text
 * after the tilt line into lines, regroups them with IESHelper when the count is off, parses them,
 * and builds IntensityDistribution in the coordinate system of the photometric type.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Photometry;
using Photometry.Distribution;
using Photometry.Distribution.IO;
using Photometry.Distribution.IO.Formats;
using Photometry.Distribution.Systems;
using Photometry.Utilities;

namespace Photometry.Distribution.IO.Formats
{
    /// <summary>
    /// The reader finds keywords through the property-name strings in ReadString, and the writer
    /// finds them by reflection, so a new keyword needs both a tagged property and its own
    /// assignment in ReadString.
    /// </summary>
    public class IES2002 : IES
    {
        //Keywords
        #region Mandatory Keywords

        [IESKeywordAttribute ("TEST", IESKeywordContain.Required, "Test report number")]
        public string Test
        {
            get { return _test; }
            set { _test = value; }
        }
        /// <summary>
        /// Null means the keyword is absent: the reader stores null when it is missing, and
        /// WriteString leaves null properties out. The other string keywords follow the same rule.
        /// </summary>
        private string _test = null;

        [IESKeywordAttribute ("TESTLAB", IESKeywordContain.Required, "Photometric testing laboratory")]
        public string Testlab { get { return _testlab; } set { _testlab = value; } }
        private string _testlab = null;

        [IESKeywordAttribute("TESTDATE", IESKeywordContain.Optional, "Date that the photometric report was generated")]
        public string TestDate { get { return _testdate; } set { _testdate = value; } }
        private string _testdate = null;

        [IESKeywordAttribute ("NEARFIELD", IESKeywordContain.Optional,
             "This indicates that the report was tested using near field photometry. " +
             "D1 = Distance from photometric center to horizontal surface to which luminaire is mounted. " +
             "D2 = Distance from photometric center to vertical surface along the 0 degree plane. " +
             "D3 = Distance from photometric center to vertical surface along the 90 degree plane.")]
        public string Nearfield { get { return _nearfield; } set { _nearfield = value; } }
        private string _nearfield = null;

        [IESKeywordAttribute ("MANUFAC", IESKeywordContain.Required, "Manufacturer of luminaire")]
        public string Manufacturer { get { return _manufacturer; } set { _manufacturer = value; } }
        private string _manufacturer = null;

        [IESKeywordAttribute ("LUMCAT", IESKeywordContain.Optional, "Luminaire catalog number")]
        public string LuminaireCatalogNumber { get { return _luminairecatalognumber; } set { _luminairecatalognumber = value; } }
        private string _luminairecatalognumber = null;

        [IESKeywordAttribute ("LUMINAIRE", IESKeywordContain.Optional, "Luminaire catalog description")]
        public string LuminaireCatalogDescription { get { return _luminairecatalogdescription; } set { _luminairecatalogdescription = value; } }
        private string _luminairecatalogdescription = null;

        [IESKeywordAttribute ("LAMPCAT", IESKeywordContain.Optional, "Lamp catalog number")]
        public string LampCatalogNumber { get { return _lampcatalognumber; } set { _lampcatalognumber = value; } }
        private string _lampcatalognumber = null;

        [IESKeywordAttribute ("LAMP", IESKeywordContain.Optional, "Lamp description (for example: type, wattage, size, etc.)")]
        public string LampDescription { get { return _lampdescription; } set { _lampdescription = value; } }
        private string _lampdescription = null;
 
        [IESKeywordAttribute("BALLAST", IESKeywordContain.Optional, "Ballast description (for example: watts, volts, magnetic or electronic, etc.)")]
        public string BallastDescription { get { return _ballastdescription; } set { _ballastdescription = value; } }
        private string _ballastdescription = null;

        [IESKeywordAttribute("BALLASTCAT", IESKeywordContain.Optional, "Ballast catalog number")]
        public string BallastCatalogNumber { get { return _ballastcatalognumber; } set { _ballastcatalognumber = value; } }
        private string _ballastcatalognumber = null;

        [IESKeywordAttribute("MAINTCAT", IESKeywordContain.Optional, "A digit (1-6) indicating the IES maintenance category (see reference 1)")]
        public int MaintenanceCategory { get { return _maintenancecategory; } set { _maintenancecategory = value; } }
        /// <summary>
        /// Zero stands for no category: the reader yields 0 when the keyword is missing or not an
        /// integer, and WriteString skips a value equal to int 0.
        /// </summary>
        private int _maintenancecategory = 0;

        [IESKeywordAttribute("DISTRIBUTION", IESKeywordContain.Optional, "General description of the photometric distribution (e.g, Type II, Medium, Direct, SC=1.5)")]
        public string Distribution { get { return _distribution; } set { _distribution = value; } }
        private string _distribution = null;

        [IESKeywordAttribute("FLASHAREA", IESKeywordContain.Optional, 
            "Light emitting area of the luminaire projected under 76 degrees in square meters. Used in calculation of CIE Discomfort Glare Mark.")]
        public string FlashArea { get { return _flasharea; } set { _flasharea = value; } }
        private string _flasharea = null;

        [IESKeywordAttribute("COLORCONSTANT", IESKeywordContain.Optional, "Used in calculation of CIE glare control")]
        public string ColorConstant { get { return _colorconstant; } set { _colorconstant = value; } }
        private string _colorconstant = null;

        [IESKeywordAttribute("LAMPPOSITION", IESKeywordContain.Optional,
             "Two angles, separated by a space or comma delimiter, that determine lamp position within the luminaire with respect to the photometric angles" +
             "(see Annex E).")]
        public string LampPosition { get { return _lampposition; } set { _lampposition = value; } }
        private string _lampposition = null;

        [IESKeywordAttribute("ISSUEDATE", IESKeywordContain.Required,
             "Date that the manufactuer issued the IESNA LM-63-2002 file")]
        public DateTime IssueDate { get { return _issuedate; } set { _issuedate = value; } }
        /// <summary>
        /// Stays at default(DateTime) when the keyword is missing or its text matches none of the
        /// accepted date formats, and WriteString omits that default.
        /// </summary>
        private DateTime _issuedate;

        [IESKeywordAttribute("OTHER", IESKeywordContain.Optional, "Other information about this file")]
        public string Other { get { return _other; } set { _other = value; } }
        private string _other = null;

        [IESKeywordAttribute("SEARCH", IESKeywordContain.Optional, "User created search string")]
        public string Search { get { return _search; } set { _search = value; } }
        private string _search = null;

        [IESKeywordAttribute("MORE", IESKeywordContain.Optional, "More information tied to previous keyword")]
        public string More { get { return _more; } set { _more = value; } }
        private string _more = null;


        #endregion

        //FIELDs

        #region Optional Keyword Fields

        private LuminousOpening _luminousopening = 0;
        /// <summary>
        /// Luminous opening in section 5 of LM-63-2002
        /// </summary>
        public LuminousOpening LuminousOpening
        {
            set
            {
                // The value is stored only when it differs from the current one, so assigning the
                // same value again does nothing.
                if (_luminousopening != value)
                {
                    _luminousopening = value;

                    switch (_luminousopening)
                    {
                        case LuminousOpening.Point:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.Rectangular:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.RectangularwithLuminousSides:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.Circular:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.Ellipse:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.VerticalCylinder:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.VerticalEllipsoidalCylinder:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.Sphere:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.EllipsoidalSpheroid:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.HorizontalCylinderalongPhotometricHorizontal:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.HorizontalEllipsoidalCylinderAlongPhotometricHorizontal:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.HorizontalCylinderPerpendiculartoPhotometricHorizontal:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.HorizontalEllipsoidalCylinderPerpendiculartoPhotometricHorizontal:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.VerticalCircleFacingPhotometricHorizontal:
                            {
                                Debugger.Break();

                                break;
                            }
                        case LuminousOpening.VerticalEllipseFacingPhotometricHorizontal:
                            {
                                Debugger.Break();

                                break;
                            }

                        default:
                            Debugger.Break();
                            break;
                    }
                }
            }
            get
            {
                return _luminousopening;
            }
        }

        #endregion

        public override string IdentifierLine
        {
            get
            {
                return "IESNA:LM-63-2002";
            }
        }

        /// <summary>
        /// Maps each IESKeyword tag on IES2002's properties to the property carrying it.
        /// WriteString iterates this map, so its ordinal keyword order is the output order: BALLAST
        /// precedes BALLASTCAT because a prefix sorts first.
        /// </summary>
        public static SortedDictionary<IESKeyword, PropertyInfo> GetPropertyAttributes()
        {
            // Keys are ordered and matched by Keyword text, so separate IESKeyword instances with
            // the same text count as one key. IESKeyword defines no comparison of its own.
            var allproperties = new SortedDictionary<IESKeyword, PropertyInfo>(Comparer<IESKeyword>.Create((a, b) => string.CompareOrdinal(a.Keyword, b.Keyword)));
            PropertyInfo[] arrpropertyinfo = (typeof(IES2002)).GetRuntimeProperties().ToArray();
            foreach (var itproperty in arrpropertyinfo)
            {
                var cas = itproperty.GetCustomAttributes(typeof(IESKeywordAttribute), false);
                foreach (var ca in cas)
                {
                    IESKeyword ieskeyword = ((IESKeywordAttribute)ca).Keyword;
                    // When a keyword is already mapped, its first property is kept and any later
                    // property with the same text is ignored.
                    if (!allproperties.ContainsKey(ieskeyword))
                    {
                        allproperties.Add(ieskeyword, itproperty);
                    }
                }
            }
            return allproperties;
        }

        /// <summary>
        /// Returns true only when every step ran without an exception. On failure, properties
        /// already assigned keep their new values and nothing is rolled back. The new modifier
        /// hides the base ReadString, so a call made through an IES-typed reference runs the base
        /// method instead.
        /// </summary>
        public new bool ReadString(string alllines)
        {
            bool readsuccess = false;
            try
            {
                // The header ends at the first line delimiter after the tilt sequence. If the tilt
                // sequence is missing, IndexOf gives -1, the next search throws
                // ArgumentOutOfRangeException, and the method returns false.
                int tiltindex = alllines.IndexOf(tiltsequence);
                int controlcharindex = alllines.IndexOf(ieslinedelimiters[0], tiltindex);
                // Skips the line delimiter found after TILT.
                int indexofrestlines = controlcharindex + ieslinedelimiters[0].Length;

                // The header keeps the tilt line and its delimiter, because IESHandler uses the
                // tilt sequence to end the value of the last keyword.
                string headerstring = alllines.Substring(0, indexofrestlines);
                // The second argument is the C# property name, not the keyword. IESHandler reads
                // the keyword from that property's attribute, so renaming a property without
                // changing this string leaves it null or 0.
                Test = IESHandler.GetIESKeywordData(headerstring, "Test");
                Testlab = IESHandler.GetIESKeywordData(headerstring, "Testlab");
                TestDate = IESHandler.GetIESKeywordData(headerstring, "TestDate");
                Nearfield = IESHandler.GetIESKeywordData(headerstring, "Nearfield");
                Manufacturer = IESHandler.GetIESKeywordData(headerstring, "Manufacturer");
                LampCatalogNumber = IESHandler.GetIESKeywordData(headerstring, "LampCatalogNumber");
                LampDescription = IESHandler.GetIESKeywordData(headerstring, "LampDescription");
                LuminaireCatalogNumber = IESHandler.GetIESKeywordData(headerstring, "LuminaireCatalogNumber");
                LuminaireCatalogDescription = IESHandler.GetIESKeywordData(headerstring, "LuminaireCatalogDescription");
                BallastDescription = IESHandler.GetIESKeywordData(headerstring, "BallastDescription");
                BallastCatalogNumber = IESHandler.GetIESKeywordData(headerstring, "BallastCatalogNumber");
                MaintenanceCategory = IESHandler.GetIESKeywordData<int>(headerstring, "MaintenanceCategory");

                Distribution = IESHandler.GetIESKeywordData(headerstring, "Distribution");
                FlashArea = IESHandler.GetIESKeywordData(headerstring, "FlashArea");
                ColorConstant = IESHandler.GetIESKeywordData(headerstring, "ColorConstant");
                LampPosition = IESHandler.GetIESKeywordData(headerstring, "LampPosition");
                IssueDate = IESHandler.GetIESKeywordData<DateTime>(headerstring, "IssueDate");
                Other = IESHandler.GetIESKeywordData(headerstring, "Other");
                Search = IESHandler.GetIESKeywordData(headerstring, "Search");
                More = IESHandler.GetIESKeywordData(headerstring, "More");

                // The rest is split on every line delimiter with empty entries removed, so blank
                // lines vanish and index 0 is the first data line after the tilt line.
                string[] restlines = alllines.Substring(indexofrestlines, alllines.Length - indexofrestlines)
                    .Split(ieslinedelimiters, StringSplitOptions.RemoveEmptyEntries);
                // The tilt line runs from the tilt sequence up to its delimiter, not including it.
                // The switch only compares that text with tiltinclude and tiltnone, and no branch
                // changes restlines.
                string tiltline = alllines.Substring(tiltindex, controlcharindex - tiltindex);
                switch (tiltline)
                {
                    case tiltinclude:
                        {
                            Debugger.Break();
                            break;
                        }
                    case tiltnone:
                        {
                            break;
                        }
                    default:
                        {
                            Debugger.Break();
                            break;
                        }
                }

                // Lamp, photometric and geometry values share one line: LampParameters reads
                // values 0 to 2, PhotometryParameters reads values 3 to 6, and Geometry is built
                // from the same text.
                var restline = restlines[0];
                var lampparameters = new LampParameters(restline);
                var photomparameters = new PhotometryParameters(restline);
                var geometry = new Geometry(restline);

                // A well-formed block has one line each for lamp values, electrical values,
                // vertical angles and horizontal angles, then one candela line per horizontal
                // angle. For example, 5 horizontal angles expect 4 + 5 = 9 lines, and any other
                // count triggers regrouping.
                if (restlines.Length != 4 + photomparameters.NumberOfHorizontalAngels)
                {
                    // The one-argument overload copies the lines unchanged. The following calls
                    // merge wrapped lines: index 2 until it holds the vertical angle count, index
                    // 3 until it holds the horizontal angle count, and from index 4 on each
                    // candela line until it holds one value per vertical angle.
                    restlines = IESHelper.CheckLineLength(restlines);
                    restlines = IESHelper.CheckLineLength(restlines, photomparameters.NumberOfVerticalAngles, 2);
                    restlines = IESHelper.CheckLineLength(restlines, photomparameters.NumberOfHorizontalAngels, 3);
                    restlines = IESHelper.CheckLineLength(restlines, photomparameters.NumberOfVerticalAngles, 4, false);
                }
                var electricalparameters = new ElectricalParameters(restlines[1]);


                // StringSplitOptions.None keeps empty tokens, but ParseDoubles splits each token
                // again and drops empty ones, so runs of delimiters add no angles.
                var ver = new AngleList(IESHelper.ParseDoubles(restlines[2].Split(iesdelimiters, StringSplitOptions.None), 0));
                var hor = DropRepeatedPlane(IESHelper.ParseDoubles(restlines[3].Split(iesdelimiters, StringSplitOptions.None), 0));

                // These range checks only pause an attached debugger, and out-of-range angles are
                // still used. Type C expects vertical angles starting at 0 or 90 and ending at 90
                // or 180. Types A and B expect a start of -90 or 0 and an end of 90.
                switch (photomparameters.PhotometricType)
                {
                    case PhotometryParameters.PhotometricTypes.A:
                        if (ver.Min != -90.0d && ver.Min != 0.0d) Debugger.Break();
                        if (ver.Max != 90.0d) Debugger.Break();
                        break;
                    case PhotometryParameters.PhotometricTypes.B:
                        if (ver.Min != -90.0d && ver.Min != 0.0d) Debugger.Break();
                        if (ver.Max != 90.0d) Debugger.Break();
                        break;
                    case PhotometryParameters.PhotometricTypes.C:
                        if (ver.Min != 0.0d && ver.Min != 90.0d) Debugger.Break();
                        if (ver.Max != 90.0d && ver.Max != 180.0d) Debugger.Break();
                        break;
                    default:
                        Debugger.Break();
                        break;
                }

                var symmetric = Symmetries.NoSymmetry;

                // The horizontal count is the one left after DropRepeatedPlane and before the type
                // A and B mirroring below.
                double[,] intensities = CandelaValues(restlines, hor.Length, ver.Count, lampparameters); //convert potential decimals to double

                if (photomparameters.PhotometricType == PhotometryParameters.PhotometricTypes.C)
                {
                    // For type C, the last horizontal angle, truncated to an integer, selects the
                    // symmetry. For example, angles 0, 22.5, 45, 67.5, 90 end at 90 and give
                    // C0_C180_AND_C90_C270, while a last angle of 270, or 89.9 truncated to 89,
                    // keeps NoSymmetry.
                    switch ((int)hor.Last())
                    {
                        case 0:
                            symmetric = Symmetries.Rotational;
                            break;
                        case 90:
                            symmetric = Symmetries.C0_C180_AND_C90_C270;
                            break;
                        case 180:
                            symmetric = Symmetries.C0_C180;
                            break;
                        case 360:
                            symmetric = Symmetries.NoSymmetry;
                            break;
                        default: Debugger.Break(); break;
                    }
                }
                else
                {
                    // Types A and B: the horizontal angles, 0 to 90 mirrored to -90 to 90, need
                    // no plane symmetry.
                    Debugger.Break();
                    // Both the angle list and the intensity array are replaced, which is why
                    // intensities is passed by ref.
                    hor = MirrorLateralPlanes(hor, ref intensities);
                }

                // For types A and B, symmetric is still NoSymmetry, since only the type C branch
                // changes it.
                var horangellist = new CircularAngleList(hor, symmetric, true);

                // A type outside A, B and C, such as 0 from an unreadable field, matches no case,
                // and IntensityDistribution keeps whatever it held before this call.
                switch (photomparameters.PhotometricType)
                {

                    case PhotometryParameters.PhotometricTypes.C:
                        IntensityDistribution = new IntensityDistribution(new LVSystem(), horangellist, ver, intensities);
                        break;
                    case PhotometryParameters.PhotometricTypes.B:
                        IntensityDistribution = new IntensityDistribution(new BBetaSystem(), horangellist, ver, intensities);
                        break;
                    case PhotometryParameters.PhotometricTypes.A:
                        IntensityDistribution = new IntensityDistribution(new AAlphaSystem(), horangellist, ver, intensities);
                        break;
                }
                SetLampFlux(IntensityDistribution, lampparameters);



                readsuccess = true;
            }
            catch (Exception exc)
            {
                // Any exception, such as an index past the last line, ends reading here with
                // false. The message goes no further than this local.
                string errMessage = exc.Message;
                readsuccess = false;
            }
            return readsuccess;
        }
        /// <summary>
        /// Writes one "[KEY] value" line per keyword with a value (not null, 0 or no date), in
        /// dictionary order, then the data lines. Returns an empty string if anything throws.
        /// </summary>
        public override string WriteString()
        {
            string ieswrite = "";
            try
            {
                List<string> strings = new List<string>();
                foreach (var itprop in GetPropertyAttributes())
                {
                    object wert = itprop.Value.GetValue(this);
                    // wert.Equals(0) is true only for a boxed int 0, so a decimal or double zero
                    // is still written. An empty string passes and is written as the bracketed
                    // keyword followed by a space.
                    if (wert != null && !wert.Equals(0) && !wert.Equals(default(DateTime)))
                    {
                        strings.Add(GetIESString(itprop.Key, wert));
                    }
                }

                ieswrite = WriteString(strings);

            }
            catch (Exception exc)
            {
                string errMessage = exc.Message;
                // Any exception, including one from a property getter, yields an empty result
                // rather than partial text.
                ieswrite = "";
            }

            return ieswrite;
        }

        private string GetIESString(IESKeyword ieskey, object wert)
        {
            // If formatting throws, the catch leaves this value as it stood, which is empty or
            // lacks the bracketed keyword.
            string stringvalue = "";
            try
            {
                // The runtime type's full name selects the format. Decimals, doubles and dates use
                // the invariant culture, so output does not depend on machine settings.
                string typeasstring = wert.GetType().ToString();

                switch (typeasstring)
                {
                    case "System.Int32":
                        stringvalue = ((Int32)wert).ToString();
                        break;
                    case "System.Decimal":
                        var decval = (decimal)wert;
                        stringvalue = decval.ToString(CultureInfo.InvariantCulture);
                        break;
                    // A decimal array becomes one value per line, and the TrimEnd below removes
                    // the final newline.
                    case "System.Decimal[]":
                        var decvalarr = (decimal[])wert;
                        for (int i = 0; i < decvalarr.Length; i++)
                        {
                            stringvalue += decvalarr[i].ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
                        }
                        break;
                    case "System.Double":
                        stringvalue = ((double)wert).ToString(CultureInfo.InvariantCulture);
                        break;
                    case "System.String":
                        stringvalue = ((string)wert);
                        break;
                    case "System.DateTime":
                        // Dates are written month first without leading zeros, which is the first
                        // format GetIESKeywordData tries, so a written date reads back to the same
                        // day.
                        stringvalue = ((DateTime)wert).ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                        break;

                    default:
                        Debugger.Break();
                        stringvalue = wert.ToString();
                        break;
                }
                // For example, keyword MAINTCAT with int 4 gives "[MAINTCAT] 4". TrimEnd strips
                // every trailing CR and LF, including those ending a string value.
                stringvalue = "[" + ieskey.Keyword + "] " + stringvalue.TrimEnd(Environment.NewLine.ToCharArray());
            }
            catch (Exception exc)
            {
                string errMessage = exc.Message;
            }

            return stringvalue;
        }






    }
}
