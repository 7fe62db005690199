/*
 * Converts between the text of an ATF photometry file and an intensity distribution, plus the
 * measurement, lamp, electrical and dimension data that travels with it. ReadString splits the
 * text into lines and parses them into a tree of ATFSection objects. It then pulls the Angles,
 * ValuesInCd, Sample and Lamp sections into the properties and builds the IntensityDistribution.
 * WriteString emits those sections again in the same order, and the async stream methods wrap both
 * with ANSI encoding. Every public read and write method catches its own exceptions and reports
 * failure as false or an empty string.
 */
using Photometry.Distribution.IO;
using Photometry.Distribution.Operators;
using Photometry.Distribution.Systems;
using Photometry.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Photometry.Distribution.IO
{
    /// <summary>
    /// Class to read and write atf-files.
    /// </summary>
    public class ATF : IIntensityFile, ILuminaireMeasurement, ILuminaire, IGeometry, ILamp, IElectricalData
    {
        /// <summary>
        /// One static list shared by all instances; the property hands out this same list object,
        /// so a caller that changes it changes it for every instance.
        /// </summary>
        private static List<string> _supportedExtensions = new List<string> { "atf" };
        public List<string> SupportedExtensions { get { return _supportedExtensions; } }

        string _name = "";
        public string Name
        {
            get
            {
                // The name is derived once from Filename and cached in _name; changing Filename
                // afterwards does not refresh it.
                if (string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(Filename))
                    _name = FileHelper.GetFilenameWithoutExtension(Filename);

                return _name;
            }
            // Assignments are discarded, so Name can only come from Filename.
            set { }
        }

        string _filename;
        /// <summary>
        /// The file name which is set when reading or writing
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        IntensityDistribution _intensityDistribution;
        /// <summary>
        /// The intensity distribution as read from the file.
        /// </summary>
        public IntensityDistribution IntensityDistribution
        {
            get { return _intensityDistribution; }
            set { _intensityDistribution = value; }
        }

        decimal _testDistance;
        /// <summary>
        /// Test distance
        /// </summary>
        public decimal TestDistance
        {
            get { return _testDistance; }
            set { _testDistance = value; }
        }

        int _testHeadNumber;
        /// <summary>
        /// Test head number
        /// </summary>
        public int TestHeadNumber
        {
            get { return _testHeadNumber; }
            set { _testHeadNumber = value; }
        }

        int _symmetry;
        /// <summary>
        /// Symmetry
        /// </summary>
        public int Symmetry
        {
            get { return _symmetry; }
            set { _symmetry = value; }
        }

        decimal _lampTemperature;
        public decimal LampTemperature
        {
            get { return _lampTemperature; }
            set { _lampTemperature = value; }
        }

        DateTime _date;
        /// <summary>
        /// Date as read from the photometry file
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        string _measurementprotocolnumber;
        public string MeasurementProtocolNumber
        {
            get { return _measurementprotocolnumber; }
            set { _measurementprotocolnumber = value; }
        }

        int _measurementNumber;
        /// <summary>
        /// Measurement Number as gotten from the photometry file
        /// </summary>
        public int MeasurementNumber
        {
            get { return _measurementNumber; }
            set { _measurementNumber = value; }
        }

        string _operator = "";
        /// <summary>
        /// Gets or sets the operator of the luminaire measurement
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Defaults to 25 and is neither read from nor written to the file.
        /// </summary>
        double _temperature = 25;
        /// <summary>
        /// Gets or sets the test temperature
        /// </summary>
        public double Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }

        string _company;
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        string _luminairename;
        public string LuminaireName
        {
            get { return _luminairename; }
            set { _luminairename = value; }
        }

        string _luminairenumber;
        public string LuminaireNumber
        {
            get { return _luminairenumber; }
            set { _luminairenumber = value; }
        }

        double _frequency;
        public double Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        double _current;
        public double Current
        {
            get { return _current; }
            set { _current = value; }
        }

        double _voltage;
        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        double _complexPower;
        public double ComplexPower
        {
            get { return _complexPower; }
            set { _complexPower = value; }
        }

        double _realPower;
        public double RealPower
        {
            get { return _realPower; }
            set { _realPower = value; }
        }

        double _reactivePower;
        public double ReactivePower
        {
            get { return _reactivePower; }
            set { _reactivePower = value; }
        }

        double _powerFactor;
        public double PowerFactor
        {
            get { return _powerFactor; }
            set { _powerFactor = value; }
        }

        decimal _lengthDiameter;
        public decimal LengthDiameter
        {
            get { return _lengthDiameter; }
            set { _lengthDiameter = value; }
        }

        decimal _width;
        public decimal Width
        {
            get { return _width; }
            set { _width = value; }
        }

        decimal _height;
        public decimal Height
        {
            get { return _height; }
            set { _height = value; }
        }

        decimal _lengthDiameter_Lum;
        public decimal LengthDiameter_Lum
        {
            get { return _lengthDiameter_Lum; }
            set { _lengthDiameter_Lum = value; }
        }

        decimal _width_Lum;
        public decimal Width_Lum
        {
            get { return _width_Lum; }
            set { _width_Lum = value; }
        }

        decimal _height_LumC0;
        public decimal Height_LumC0
        {
            get { return _height_LumC0; }
            set { _height_LumC0 = value; }
        }

        decimal _height_LumC90;
        public decimal Height_LumC90
        {
            get { return _height_LumC90; }
            set { _height_LumC90 = value; }
        }

        decimal _height_LumC180;
        public decimal Height_LumC180
        {
            get { return _height_LumC180; }
            set { _height_LumC180 = value; }
        }

        decimal _height_LumC270;
        public decimal Height_LumC270
        {
            get { return _height_LumC270; }
            set { _height_LumC270 = value; }
        }

        /// <summary>
        /// Null until a Lamp section is read; it then holds one entry per LampNLamps, which may be
        /// zero.
        /// </summary>
        LampData[] _lampdata;
        public LampData[] Lampdata
        {
            get { return _lampdata; }
            set { _lampdata = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ATF()
        {
        }

        /// <summary>
        /// Constructor that can read an intensity distribution from a stream.
        /// </summary>
        public ATF(string filename, Stream stream)
        {
            // Blocks on the async read, and Filename is only set when the read succeeds.
            if (ReadFileAsync(filename, stream).Result)
                Filename = filename;
        }

        /// <summary>
        /// Constructor that can read an intensity distribution from a string.
        /// </summary>
        public ATF(string atfstring)
        {
            // The bool from ReadString is dropped, so a failed parse leaves a partly filled object
            // with no signal to the caller.
            ReadString(atfstring);
        }

        /// <summary>
        /// Reads an intensity distribution from the contents of an atf-file.
        /// </summary>
        /// <param name="allines">Contents of the file</param>
        /// <returns>Returns true when succesfull</returns>
        public bool ReadString(string allines)
        {
            bool success = false;

            try
            {

                // The "\r\n" separator lets Windows line ends split cleanly, but a lone "\r" does
                // not split. Empty lines are kept so indices stay aligned with the text.
                string[] lines = allines.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.None);

                // Root of the section tree; FindSection below searches under it by section name.
                ATFSection section = new ATFSection();
                section.Name = "Main";

                // Every line index is handed to the section reader. An exception on one line is
                // swallowed so one bad line does not stop the rest from being read.
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];

                    try
                    {
                        section.ReadATFSection(lines, i);
                    }
                    catch (Exception err)
                    {
                        string s = err.Message;
                        // ignore error
                    }
                }

                // Angles section
                ATFSection anglessection = section.FindSection("Angles").First();
                // A missing Angles section or H key throws here, and the outer catch turns that
                // into a false result.
                CircularAngleList ptaH = new CircularAngleList(Arrays.ConvertAll<object, double>(anglessection.ArrayKVPs["H"], o => Convert.ToDouble(o)), true);
                // Polar (V) angles are kept as a plain, non-circular list.
                AngleList ptaV = new AngleList(Arrays.ConvertAll<object, double>(anglessection.ArrayKVPs["V"], o => Convert.ToDouble(o)));

                // Values section
                double[,] values = Arrays.Expand(Arrays.ConvertAll<object, double>(section.FindSection("ValuesInCd").First().ArrayKVPs["ValuesInCd"], o => (double)Convert.ToDouble(o)).ToArray(), ptaH.Count);
                // WriteString emits values with H varying fastest within each V. The flat list is
                // therefore cut by the H count and transposed, so the result is indexed [azimuth,
                // polar] like DIntensities.
                values = Arrays.Transpose(values);

                // Sample section: LOR ratio and symmetry
                var samplesection = section.FindSection("Sample").FirstOrDefault();
                // Defaults used when the Sample section or its keys are absent: a light output
                // ratio of 1 and no symmetry.
                double lorratio = 1;
                Symmetries symmetry = Symmetries.NoSymmetry;

                // The Sample section is optional; without it the angles stay as read and the
                // Sample-derived properties keep their previous values.
                if (samplesection != null)
                {
                    if (samplesection.SingleKVPs.ContainsKey("Sym"))
                    {
                        // The stored value must be a boxed decimal for this cast, and any other
                        // boxed type throws and fails the whole read. Codes outside 0 to 4 keep
                        // NoSymmetry, but the H list is still rebuilt.
                        switch ((int)(decimal)samplesection.SingleKVPs["Sym"])
                        {
                            case 0: // no symmetry
                                symmetry = Symmetries.NoSymmetry;
                                break;
                            case 1: // C0/C180
                                symmetry = Symmetries.C0_C180;
                                break;
                            case 2: // C90/C270
                                symmetry = Symmetries.C90_C270;
                                break;
                            case 3: // C0/C180 and C90/C270
                                symmetry = Symmetries.C0_C180_AND_C90_C270;
                                break;
                            case 4: // Rotational
                                symmetry = Symmetries.Rotational;
                                break;
                        }

                        // The H list is rebuilt with the declared symmetry, so that the planes
                        // stored in the file are expanded to the full circle.
                        ptaH = new CircularAngleList(ptaH.Angles.ToArray(), symmetry, true);
                    }

                    // FindKey returns 0 if the value cannot be converted, which overrides the
                    // default of 1.
                    if (samplesection.SingleKVPs.ContainsKey("LORatio"))
                    {
                        lorratio = FindKey<double>(samplesection.SingleKVPs, "LORatio", false);
                    }
                }

                // As with the Sample section, a missing Lamp section gives null.
                var lampsection = section.FindSection("Lamp").FirstOrDefault();

                // Sum of the per-lamp fluxes, handed to the distribution as its total flux; it
                // stays 0 when there is no Lamp section.
                double totalflux = 0;

                if (lampsection != null)
                {
                    RealPower = this.FindKey<double>(lampsection.SingleKVPs, "LampPower");
                    Frequency = this.FindKey<double>(lampsection.SingleKVPs, "LampFrequency");
                    PowerFactor = this.FindKey<double>(lampsection.SingleKVPs, "LampPowerFactor");
                    Voltage = this.FindKey<double>(lampsection.SingleKVPs, "LampVoltage1");
                    Current = this.FindKey<double>(lampsection.SingleKVPs, "LampCurrent1");

                    if (lampsection.SingleKVPs.ContainsKey("LampWatt1"))
                        ComplexPower = Convert.ToDouble(lampsection.SingleKVPs["LampWatt1"]);

                    // A missing or unconvertible LampNLamps gives 0, so the array is empty and the
                    // loop below does not run.
                    int nLamps = (int)this.FindKey<decimal>(lampsection.SingleKVPs, "LampNLamps");

                    // read lamp data
                    Lampdata = new LampData[nLamps];

                    for (int i = 0; i < Lampdata.Length; i++)
                    {
                        int index = i + 1;

                        Lampdata[i] = new LampData();

                        Lampdata[i].LampType = FindKey(lampsection.SingleKVPs, "LampType");
                        Lampdata[i].LightColor = 0;
                        // Lamp keys carry a 1-based suffix, so lamp i reads LampFlux(i+1); for two
                        // lamps of 1000 and 1200 lm, totalflux becomes 2200.
                        Lampdata[i].TotalLuminousFlux = this.FindKey<double>(lampsection.SingleKVPs, "LampFlux" + index.ToString());
                        totalflux += Lampdata[i].TotalLuminousFlux;
                        Lampdata[i].Current = this.FindKey<double>(lampsection.SingleKVPs, "LampCurrent" + index.ToString());
                        Lampdata[i].Voltage = this.FindKey<double>(lampsection.SingleKVPs, "LampVoltage" + index.ToString());
                        // LampTemperature is a single property, so each pass overwrites it and the
                        // last lamp's value is kept.
                        LampTemperature = this.FindKey<decimal>(lampsection.SingleKVPs, "LampTemperature" + index.ToString());
                        Lampdata[i].RealPower = this.FindKey<double>(lampsection.SingleKVPs, "LampPower" + index.ToString());
                        Lampdata[i].Frequency = this.FindKey<double>(lampsection.SingleKVPs, "LampFrequency" + index.ToString());
                        // A present LampDc key with any text other than "AC" marks the lamp as DC,
                        // which is stored as frequency 0. WriteString turns frequency 0 back into
                        // "DC".
                        if (lampsection.SingleKVPs.ContainsKey("LampDc" + index.ToString()) && !(lampsection.SingleKVPs["LampDc" + index.ToString()].ToString() == "AC"))
                            Lampdata[i].Frequency = 0;
                    }
                }

                //
                // create the intensity distribution
                //
                if (IntensityDistribution == null)
                {
                    // The distribution is only built when none is set yet, so reading into an
                    // instance that already has one keeps the old distribution. It is built
                    // unsymmetric first, and the declared symmetry is applied as a separate step.
                    IntensityDistribution = new IntensityDistribution(new CGammaSystem(), ptaH, ptaV, values, totalflux, lorratio, Symmetries.NoSymmetry);

                    var symm = IntensityDistribution.Symmetry;

                    // Symmetrize is only called for a real symmetry, and it replaces the
                    // distribution object with its result.
                    if (symmetry != Symmetries.NoSymmetry)
                        IntensityDistribution = SymmetryOperators.Symmetrize(IntensityDistribution, symmetry);
                }

                // For a single lamp, missing per-lamp figures are filled from the file-level Lamp
                // values.
                if (Lampdata != null && Lampdata.Length == 1)
                {
                    if (Lampdata[0].RealPower == 0)
                        Lampdata[0].RealPower = RealPower;

                    if (Lampdata[0].ComplexPower == 0)
                    {
                        // Apparent power is derived from real power and power factor, e.g. 36 W at
                        // 0.9 gives 40. A power factor of 0 yields infinity, or NaN for 0/0,
                        // instead of an exception.
                        if (ComplexPower == 0)
                            ComplexPower = RealPower / PowerFactor;

                        Lampdata[0].ComplexPower = ComplexPower;
                    }

                    // With no lamp flux in the file, the lamp takes the distribution's total flux.
                    if (Lampdata[0].TotalLuminousFlux == 0 && IntensityDistribution != null)
                        Lampdata[0].TotalLuminousFlux = IntensityDistribution.TotalFlux;
                }

                if (samplesection != null)
                {
                    // other data
                    LuminaireName = FindKey(samplesection.SingleKVPs, "TestName");
                    // The string FindKey returns "" for a missing key, so these properties are
                    // never null after a read with a Sample section.
                    MeasurementProtocolNumber = FindKey(samplesection.SingleKVPs, "TestReport");
                    // Missing numeric keys come back as 0 through FindKey's default.
                    MeasurementNumber = (int)FindKey<decimal>(samplesection.SingleKVPs, "TestMeasNo", false);
                    // A missing or unparsable TestDate leaves DateTime.MinValue.
                    Date = FindKey<DateTime>(samplesection.SingleKVPs, "TestDate", false);
                    LuminaireNumber = FindKey(samplesection.SingleKVPs, "TestNumber").ToString();
                    // FindKey<string> gives null for a missing key, and this is turned into "".
                    Operator = (FindKey<string>(samplesection.SingleKVPs, "TestOperator", false) ?? "").ToString();
                    TestDistance = FindKey<decimal>(samplesection.SingleKVPs, "TestDistance", false);
                    TestHeadNumber = (int)FindKey<decimal>(samplesection.SingleKVPs, "TestHeadnr", false);
                   
                    // measurement conditions
                    LengthDiameter = FindKey<decimal>(samplesection.SingleKVPs, "DimensionDiameter", false);
                    // Diameter wins; length is only read when diameter is absent or 0.
                    if (LengthDiameter == 0M)
                        LengthDiameter = FindKey<decimal>(samplesection.SingleKVPs, "DimensionLength", false);

                    Width = FindKey<decimal>(samplesection.SingleKVPs, "DimensionWidth", false);
                    Height = FindKey<decimal>(samplesection.SingleKVPs, "DimensionHeight", false);

                    // luminaire dimensions
                    LengthDiameter_Lum = FindKey<decimal>(samplesection.SingleKVPs, "DimensionLumDiameter", false);
                    if (LengthDiameter_Lum == 0M)
                        LengthDiameter_Lum = FindKey<decimal>(samplesection.SingleKVPs, "DimensionLumLength", false);

                    Width_Lum = FindKey<decimal>(samplesection.SingleKVPs, "DimensionLumWidth", false);

                    // All four plane heights are reset first, so values from an earlier read do
                    // not survive when the file has no height.
                    Height_LumC0 = 0M;
                    Height_LumC90 = 0M;
                    Height_LumC180 = 0M;
                    Height_LumC270 = 0M;

                    // The file carries one luminaire height, which is copied to all four C planes
                    // when it is non-zero.
                    Height_LumC0 = FindKey<decimal>(samplesection.SingleKVPs, "DimensionLumHeight", false);
                    // now use the same height for all c-planes
                    if (Height_LumC0 != 0M)
                    {
                        Height_LumC90 = Height_LumC0;
                        Height_LumC180 = Height_LumC0;
                        Height_LumC270 = Height_LumC0;
                    }
                }


                success = true;

            }
            catch (Exception e)
            {
                string s = e.Message;
                // Any exception, including a missing Angles or ValuesInCd section, makes the read
                // fail. Properties assigned before the failure keep their new values.
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Asynchronously reads an intensity distribution from a atf-file.
        /// </summary>
        /// <param name="filename">Full name of the file</param>
        /// <returns>Returns true when succesfull</returns>
        public async Task<bool> ReadFileAsync(string filename, Stream stream)
        {
            bool success = false;

            try
            {
                // The stream is decoded as ANSI. An empty result is treated as a failed read
                // without calling ReadString.
                string filestring = await IIntensityFileHelper.GetStreamStringAsync(stream, EncodingHelper.ANSIEncoding);

                if (!string.IsNullOrEmpty(filestring))
                {
                    success = ReadString(filestring);

                    if (success)
                        Filename = filename;
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Writes the intensity distribution to a atf-file: the sections and keys ReadString takes,
        /// in its order, with the planes the distribution stores for its symmetry.
        /// </summary>
        public string WriteString()
        {
            string atfstring = "";

            try
            {
                StringBuilder sb = new StringBuilder();
                // Only the azimuth planes the distribution stores are written, not the full
                // circle. On reading, the Sym key expands them back out.
                CircularAngleList h = IntensityDistribution.AzimuthAngles;
                sb.AppendLine("[Begin Angles]");
                sb.AppendLine("H=");
                // Text formats with the invariant culture, so decimals always use a point and
                // ReadString can parse them back.
                h.Angles.ForEach(a => sb.AppendLine(Text(a)));
                sb.AppendLine("V=");
                IntensityDistribution.PolarAngles.Angles.ForEach(a => sb.AppendLine(Text(a)));
                sb.AppendLine("[End Angles]");
                sb.AppendLine("{Begin ValuesInCd}");
                // Values are emitted polar angle by polar angle, with the azimuth varying fastest.
                // The row index is looked up by each stored angle's position in FullAngles.
                for (int v = 0; v < IntensityDistribution.PolarAngles.Count; v++)
                    h.Angles.ForEach(a => sb.AppendLine(Text(IntensityDistribution.DIntensities[h.FullAngles.IndexOf(a), v])));
                sb.AppendLine("{End ValuesInCd}");

                sb.AppendLine("[Begin Sample]");
                // The array is indexed by the integer value of the Symmetries enum and gives the
                // Sym code ReadString expects. For example, enum value 1 is written as 4, which
                // ReadString maps to Rotational.
                int[] sym = { 0, 4, 1, 2, 3 };
                ATFSection.AppendKey(sb, "Sym", sym[(int)IntensityDistribution.Symmetry]);
                ATFSection.AppendKey(sb, "LORatio", IntensityDistribution.LightOutputRatio);
                ATFSection.AppendKey(sb, "TestName", LuminaireName);
                ATFSection.AppendKey(sb, "TestReport", MeasurementProtocolNumber);
                ATFSection.AppendKey(sb, "TestMeasNo", MeasurementNumber);
                // A fixed ISO-style date in the invariant culture, so the output does not depend
                // on the machine's locale.
                ATFSection.AppendKey(sb, "TestDate", Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                ATFSection.AppendKey(sb, "TestNumber", LuminaireNumber);
                ATFSection.AppendKey(sb, "TestOperator", Operator);
                ATFSection.AppendKey(sb, "TestDistance", TestDistance);
                ATFSection.AppendKey(sb, "TestHeadnr", TestHeadNumber);
                // The length key is always written, never the diameter one. On reading, a diameter
                // of 0 falls back to this length.
                ATFSection.AppendKey(sb, "DimensionLength", LengthDiameter);
                ATFSection.AppendKey(sb, "DimensionWidth", Width);
                ATFSection.AppendKey(sb, "DimensionHeight", Height);
                ATFSection.AppendKey(sb, "DimensionLumLength", LengthDiameter_Lum);
                ATFSection.AppendKey(sb, "DimensionLumWidth", Width_Lum);
                // Only the C0 height is written, since ReadString copies a single height to all
                // four planes.
                ATFSection.AppendKey(sb, "DimensionLumHeight", Height_LumC0);
                sb.AppendLine("[End Sample]");

                // Without lamp data the Lamp section is still written, with LampNLamps 0 and no
                // per-lamp keys.
                LampData[] lamps = Lampdata ?? new LampData[0];
                sb.AppendLine("[Begin Lamp]");
                ATFSection.AppendKey(sb, "LampPower", RealPower);
                ATFSection.AppendKey(sb, "LampFrequency", Frequency);
                ATFSection.AppendKey(sb, "LampPowerFactor", PowerFactor);
                ATFSection.AppendKey(sb, "LampWatt1", ComplexPower);
                ATFSection.AppendKey(sb, "LampNLamps", lamps.Length);
                // Only one LampType is written, taken from the first lamp, or null when there are
                // no lamps.
                ATFSection.AppendKey(sb, "LampType", lamps.Select(l => l.LampType).FirstOrDefault());
                for (int i = 0; i < lamps.Length; i++)
                {
                    string index = (i + 1).ToString();
                    ATFSection.AppendKey(sb, "LampFlux" + index, lamps[i].TotalLuminousFlux);
                    // Lamp 1 uses the file-level Current and Voltage, mirroring ReadString, which
                    // fills those from LampCurrent1 and LampVoltage1.
                    ATFSection.AppendKey(sb, "LampCurrent" + index, i == 0 ? Current : lamps[i].Current);
                    ATFSection.AppendKey(sb, "LampVoltage" + index, i == 0 ? Voltage : lamps[i].Voltage);
                    ATFSection.AppendKey(sb, "LampTemperature" + index, LampTemperature);
                    ATFSection.AppendKey(sb, "LampPower" + index, lamps[i].RealPower);
                    ATFSection.AppendKey(sb, "LampFrequency" + index, lamps[i].Frequency);
                    // Frequency 0 is written as "DC" and anything else as "AC", matching the
                    // LampDc test in ReadString.
                    ATFSection.AppendKey(sb, "LampDc" + index, lamps[i].Frequency == 0 ? "DC" : "AC");
                }
                sb.AppendLine("[End Lamp]");
                atfstring = sb.ToString();
            }
            catch (Exception e)
            {
                string s = e.Message;
                // A null IntensityDistribution or any other exception gives an empty string, which
                // WriteFileAsync treats as a failure.
                atfstring = "";
            }

            return atfstring;
        }

        static string Text(double value)
        {
            // Invariant culture keeps the decimal separator a point regardless of the current
            // culture.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Asynchronously writes an intensity distribution to a stream.
        /// </summary>
        /// <returns>Returns true when succesfull</returns>
        public async Task<bool> WriteFileAsync(string filename, Stream stream)
        {
            bool success = false;

            try
            {
                // All formatting happens in memory first, so the stream is only written once the
                // whole text has been built.
                string filestring = WriteString();

                // An empty string keeps the stream untouched and the method returns false.
                if (!string.IsNullOrEmpty(filestring))
                    success = await IIntensityFileHelper.SetStreamStringAsync(filestring, stream, EncodingHelper.ANSIEncoding);
            }
            catch (Exception e)
            {
                string s = e.Message;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Converts a section value to T with invariant culture. A missing key or a failed
        /// conversion both return default(T), e.g. 0 for numbers, null for strings and
        /// DateTime.MinValue for dates. The showmessage flag has no effect.
        /// </summary>
        T FindKey<T>(Dictionary<string, object> kvps, string key, bool showmessage = false)
        {
            T value = default(T);

            Type type = typeof(T);

            if (!kvps.ContainsKey(key))
            {
                if (showmessage) { }
            }
            else
            {
                try
                {
                    // ChangeType needs the stored value to be convertible to T; an exception is
                    // swallowed and the default is kept.
                    value = (T)Convert.ChangeType(kvps[key], type, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    string s = e.Message;
                }
            }

            return value;
        }

        /// <summary>
        /// String variant that returns "" for a missing key instead of null, and otherwise the
        /// value's ToString. Its showmessage flag also has no effect.
        /// </summary>
        string FindKey(Dictionary<string, object> kvps, string key, bool showmessage = true)
        {
            string value = "";

            if (!kvps.ContainsKey(key))
            {
                if (showmessage) { }
            }
            else
            {
                try
                {
                    // Any stored object is rendered by its own ToString, so numeric values come
                    // back in that type's default format.
                    value = kvps[key].ToString();
                }
                catch (Exception e)
                {
                    string s = e.Message;
                }
            }

            return value;
        }
    }
}
