/*
 * Converts between a Lamp section of key=value text and this object's lamp, set-value, correction
 * and burn-in properties plus one LampData instance. ReadFileAsync decodes the stream and calls
 * ReadString, which collects sections through ATFSection and then pulls keys out with the two
 * FindKey helpers. WriteString emits the same keys, and WriteFileAsync sends that text to a
 * stream. Electrical values land both on this object and, when non-zero or through a fallback, on
 * LampData, so the two can hold different numbers. Lamp index 1 carries electrical, correction and
 * burn-in data; index 2 carries only correction and burn-in data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;

using Photometry.Utilities;

namespace Photometry.Distribution.IO.Formats
{
    /// <summary>
    /// Reads and writes lamp electrical and burn-in values in the Lamp section; it carries no
    /// intensity data of its own.
    /// </summary>
    public class LLF : IIntensityFile 
    {
        #region Declarations
        /// <summary>
        /// Static and handed out as-is by SupportedExtensions, so every instance and every caller
        /// shares this one list object.
        /// </summary>
        private static List<string> _supportedExtensions = new List<string>(){"llf"};

        private string _lampName;
        private string _lamp1Name;
        private String _lampRefID;

        private String _lampGoup;
        private String _lampSocket;
        private String _lampNumber;

        private double _setVoltage;
        private double _setCurrent;
        private String _lampSetValue1;
        private bool _correctFlux;
        private double _LifeTime;
        private double _burninPeriod;
        private Decimal _temperature;
        private double _burninTolerance;
        private double _burninTolTime;

        private bool _correctFlux2;
        private double _LifeTime2;
        private double _burninPeriod2;
        private Decimal _temperature2;
        private double _burninTolerance2;
        private double _burninTolTime2;

        //Custom
        private String _name = "";
        private String _filename;

        private double _frequency;
        private double _current;
        private double _voltage;
        private double _complexPower;
        private double _realPower;
        private double _reactivePower;
        private double _powerFactor;

        /// <summary>
        /// Replaced by a new LampData each time ReadString finds a Lamp section. It may still be
        /// null before the first read, which WriteString handles by writing from a fresh LampData
        /// instead.
        /// </summary>
        LampData _lampData;

        #endregion

        #region Public
        //Section LAMP
        public String LampName { get { return _lampName; } set { _lampName = value; } }
        public String Lamp1Name { get { return _lamp1Name; } set { _lamp1Name = value; } }
        public String LampRefID { get { return _lampRefID; } set { _lampRefID = value; } }
        //Section TESTCOND
        public String LampGoup { get { return _lampGoup; } set { _lampGoup = value; } }
        public String LampSocket { get { return _lampSocket; } set { _lampSocket = value; } }
        public String LampNumber { get { return _lampNumber; } set { _lampNumber = value; } }
        //Section INTENSITY /LDC
        public IntensityDistribution IntensityDistribution { get { return null; } set { } }

        /// <summary>
        /// Reads the whole stream as UTF-8 through IIntensityFileHelper and hands the text to
        /// ReadString. Filename is set only when parsing succeeds; an empty stream or any exception
        /// returns false and keeps the earlier Filename.
        /// </summary>
        public async Task<bool> ReadFileAsync(string filename, Stream stream)
        {
            bool rv = false;
            try
            {
                string allines = await IIntensityFileHelper.GetStreamStringAsync(stream, Encoding.UTF8);

                if (!string.IsNullOrEmpty(allines))
                {
                    rv = ReadString(allines);
                    if(rv)
                    {
                        this.Filename = filename;
                    }
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// Works in two passes: every line index is first offered to one Main ATFSection, then the
        /// key-value pairs of its Lamp subsection are mapped onto properties. An exception outside
        /// the per-line loop returns false, possibly after some properties were already
        /// overwritten.
        /// </summary>
        public bool ReadString(String allines)
        {
            bool rv = false;
            try
            {
                // Because "\r\n" is matched as a whole, CRLF lines come out without a trailing
                // carriage return. StringSplitOptions.None keeps blank lines, so indices stay
                // aligned with the text.
                string[] alllines = allines.Split(new String[] { "\n", "\r\n" }, StringSplitOptions.None);

                ATFSection llfMainSection = new ATFSection();
                llfMainSection.Name = "Main";

                // ReadATFSection is called with every line index in turn. An exception on one
                // index is swallowed, so the remaining indices are still offered to the section.
                for (int linenumber = 0; linenumber < alllines.Length; linenumber++)
                {
                    String line = alllines[linenumber];
                    try
                    {
                        //check for subsections
                        llfMainSection.ReadATFSection(alllines, linenumber);
                    }
                    catch (Exception ex)
                    {
                        //IGNORE
                        String s = ex.Message;
                    }
                }

                //LAMP
                ATFSection llfLAMPSection = llfMainSection.FindSection("Lamp").FirstOrDefault();
                // Only the first section named Lamp is used. When there is none, no property
                // changes and ReadString still returns true.
                if (llfLAMPSection != null)
                {
                    // A new LampData on each read, so its values never carry over from an earlier
                    // read. Most properties of this object are reassigned below as well, a missing
                    // key giving 0 or an empty string.
                    LampData = new LampData();
                    this.LampName=FindKey(llfLAMPSection.SingleKVPs, "LampName");
                    this.LampRefID = FindKey(llfLAMPSection.SingleKVPs, "LampRefID");
                    LampData.LampType = FindKey(llfLAMPSection.SingleKVPs, "LampType");
                    this.LampGoup = FindKey(llfLAMPSection.SingleKVPs, "LampGoup");
                    this.LampSocket = FindKey(llfLAMPSection.SingleKVPs, "LampSocket");

                    // The unindexed LampPower goes into RealPower; the per-lamp LampPower1 is read
                    // further down and can fall back to this value.
                    this.RealPower = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampPower");
                    // Read as Decimal and then cast, so a stored 1.000000 gives 1 and any fraction
                    // is truncated. A missing key gives 0, which disables every nLamps == 1
                    // fallback below.
                    int nLamps = (int)FindKey<Decimal>(llfLAMPSection.SingleKVPs, "LampNLamps");

                    // Keys are built by appending n, so "LampCurrent" + 1 becomes LampCurrent1.
                    // Electrical values are read for index 1 only.
                    int n = 1;
                    this.LampNumber = FindKey(llfLAMPSection.SingleKVPs, "LampNumber" + n);
                    this.Lamp1Name = FindKey(llfLAMPSection.SingleKVPs, "LampLampName" + n);
                    this.LampSetValue1 = FindKey(llfLAMPSection.SingleKVPs, "LampSetValue" + n);
                    this.Current = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampCurrent" + n);
                    // Copied into LampData only when non-zero, so a missing or zero value leaves
                    // the new LampData's own value in place; the same holds for Voltage and
                    // ComplexPower.
                    if (this.Current != 0) { LampData.Current = this.Current; }
                    this.Voltage = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampVoltage" + n);
                    if (this.Voltage != 0) { LampData.Voltage = this.Voltage; }
                    this.ComplexPower = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampWatt" + n);
                    if (this.ComplexPower != 0) { LampData.ComplexPower = this.ComplexPower; }
                    this.SetCurrent = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampSetCurrent" + n);
                    this.SetVoltage = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampSetVoltage" + n);
                    LampData.TotalLuminousFlux = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampFlux" + n, false);
                    if (LampData.TotalLuminousFlux == 0 && nLamps == 1 && IntensityDistribution != null)
                    {
                        LampData.TotalLuminousFlux = IntensityDistribution.TotalFlux;
                    }

                    // Only the exact text OFF turns correction off. ON, any other text, or a
                    // missing key (read as an empty string) all give true.
                    if (FindKey(llfLAMPSection.SingleKVPs, "LampCorrectFlux" + n) == "OFF")
                    {
                        this.CorrectFlux = false;
                    }
                    else
                    {
                        this.CorrectFlux = true;
                    }

                    this.LifeTime = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampLifeTime" + n);
                    this.BurninPeriod = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampBurninPeriod" + n);
                    this.Temperature = FindKey<Decimal>(llfLAMPSection.SingleKVPs, "LampTemperature" + n);
                    this.BurninTolerance = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampBurninTolerance" + n);
                    this.BurninTolTime = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampBurninTolTime" + n);

                    // Guarded by ContainsKey: without the key, PowerFactor keeps its value from
                    // before this read and the new LampData keeps its default.
                    if (llfLAMPSection.SingleKVPs.ContainsKey("LampPowerFactor"))
                    {
                        this.PowerFactor = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampPowerFactor");
                        LampData.PowerFactor = this.PowerFactor;
                    }
                    LampData.RealPower = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampPower" + n, false);
                    // Example: LampNLamps=1, LampPower=36 and no LampPower1 give
                    // LampData.RealPower = 36. With LampNLamps=2 it stays 0.
                    if (LampData.RealPower == 0 && nLamps == 1)
                    {
                        LampData.RealPower = RealPower;
                    }
                    if (LampData.ComplexPower == 0 && nLamps == 1)
                    {
                        LampData.ComplexPower = ComplexPower;
                    }
                    // Order matters here. LampFrequency1 is read first, then a non-zero unindexed
                    // LampFrequency overrides it, and last a LampDc other than AC forces 0.
                    LampData.Frequency = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampFrequency" + n, false);
                    this.Frequency = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampFrequency"); //int AC Led
                    if (this.Frequency != 0) { LampData.Frequency = this.Frequency; }

                    String lampdc = FindKey(llfLAMPSection.SingleKVPs, "LampDc");
                    // Example: LampFrequency1=50, LampFrequency=60 and LampDc=DC end with
                    // LampData.Frequency = 0 while this.Frequency stays 60. An empty or missing
                    // LampDc leaves 60.
                    if (!string.IsNullOrEmpty(lampdc) && lampdc != "AC")
                    {
                        LampData.Frequency = 0;
                    }

                    //2
                    n = 2;
                    // Index 2 supplies only correction and burn-in values, stored in the
                    // properties ending in 2. The same OFF-only rule applies to CorrectFlux2.
                    this.CorrectFlux2 = FindKey(llfLAMPSection.SingleKVPs, "LampCorrectFlux" + n) != "OFF";
                    this.LifeTime2 = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampLifeTime" + n);
                    this.BurninPeriod2 = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampBurninPeriod" + n);
                    this.Temperature2 = FindKey<Decimal>(llfLAMPSection.SingleKVPs, "LampTemperature" + n);
                    this.BurninTolerance2 = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampBurninTolerance" + n);
                    this.BurninTolTime2 = FindKey<Double>(llfLAMPSection.SingleKVPs, "LampBurninTolTime" + n);
                }

                // Reached even when no Lamp section was found, so true means only that parsing did
                // not throw.
                rv = true;
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                rv = false;
            }
            return rv;
        }

        //Section SET
        /* only available when type == LED
        LampSetCurrent1=0.350000,
        LampSetCurrent2=0.000000,
        LampSetVoltage1=0.000000,
        LampSetVoltage2=0.000000,*/
        public double SetVoltage { get { return _setVoltage; } set { _setVoltage = value; } }
        public double SetCurrent { get { return _setCurrent; } set { _setCurrent = value; } }
        public String LampSetValue1 { get { return _lampSetValue1; } set { _lampSetValue1 = value; } }

        //Section CORRECTION
        /* LampCorrectFlux
        OFF or ON */
        public bool CorrectFlux { get { return _correctFlux; } set { _correctFlux = value; } }

        //Section BURNIN
        /* LampLifeTime
        LampBurninPeriod
        LampTemperature
       	LampBurninTolerance
        LampBurninTolTime  

        Technotelam:  mit einem dopplelten Wert indizieren (LampLifeTime1 .., LampLifeTime2 ...)
         */
        public double LifeTime { get { return _LifeTime; } set { _LifeTime = value; } }
        public double BurninPeriod { get { return _burninPeriod; } set { _burninPeriod = value; } }
        public Decimal Temperature { get { return _temperature; } set { _temperature = value; } }
        public double BurninTolerance { get { return _burninTolerance; } set { _burninTolerance = value; } }
        public double BurninTolTime { get { return _burninTolTime; } set { _burninTolTime = value; } }

        //LampCorrectFlux2
        public bool CorrectFlux2 { get { return _correctFlux2; } set { _correctFlux2 = value; } }
        public double LifeTime2 { get { return _LifeTime2; } set { _LifeTime2 = value; } }
        public double BurninPeriod2 { get { return _burninPeriod2; } set { _burninPeriod2 = value; } }
        public Decimal Temperature2 { get { return _temperature2; } set { _temperature2 = value; } }
        public double BurninTolerance2 { get { return _burninTolerance2; } set { _burninTolerance2 = value; } }
        public double BurninTolTime2 { get { return _burninTolTime2; } set { _burninTolTime2 = value; } }
        #endregion

        #region Methods
        /// <summary>
        /// When WriteString returns an empty string, which is its result after an exception,
        /// nothing is written and false is returned.
        /// </summary>
        public async Task<bool> WriteFileAsync(string filename, Stream stream)
        {
            bool rv = false;
            try
            {
                String allines = WriteString();

                if (!string.IsNullOrEmpty(allines))
                {
                    rv = await IIntensityFileHelper.SetStreamStringAsync(allines, stream);
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// Writes the Lamp section with the keys ReadString takes, in its order.
        /// </summary>
        public string WriteString()
        {
            String rv = "";
            try
            {
                // Before any successful read LampData is null, so the LampData-backed keys are
                // written from a fresh instance.
                LampData lamp = LampData ?? new LampData();
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("[Begin Lamp]");
                ATFSection.AppendKey(sb, "LampName", LampName);
                ATFSection.AppendKey(sb, "LampRefID", LampRefID);
                ATFSection.AppendKey(sb, "LampType", lamp.LampType);
                ATFSection.AppendKey(sb, "LampGoup", LampGoup);
                ATFSection.AppendKey(sb, "LampSocket", LampSocket);
                ATFSection.AppendKey(sb, "LampPower", RealPower);
                // Always written as 1, so reading the text back takes the nLamps == 1 fallbacks in
                // ReadString.
                ATFSection.AppendKey(sb, "LampNLamps", 1);
                ATFSection.AppendKey(sb, "LampNumber1", LampNumber);
                ATFSection.AppendKey(sb, "LampLampName1", Lamp1Name);
                ATFSection.AppendKey(sb, "LampSetValue1", LampSetValue1);
                ATFSection.AppendKey(sb, "LampCurrent1", lamp.Current);
                ATFSection.AppendKey(sb, "LampVoltage1", lamp.Voltage);
                ATFSection.AppendKey(sb, "LampWatt1", lamp.ComplexPower);
                ATFSection.AppendKey(sb, "LampSetCurrent1", SetCurrent);
                ATFSection.AppendKey(sb, "LampSetVoltage1", SetVoltage);
                ATFSection.AppendKey(sb, "LampFlux1", lamp.TotalLuminousFlux);
                // Written as ON or OFF, which ReadString maps back, since only OFF yields false.
                ATFSection.AppendKey(sb, "LampCorrectFlux1", CorrectFlux ? "ON" : "OFF");
                ATFSection.AppendKey(sb, "LampLifeTime1", LifeTime);
                ATFSection.AppendKey(sb, "LampBurninPeriod1", BurninPeriod);
                ATFSection.AppendKey(sb, "LampTemperature1", Temperature);
                ATFSection.AppendKey(sb, "LampBurninTolerance1", BurninTolerance);
                ATFSection.AppendKey(sb, "LampBurninTolTime1", BurninTolTime);
                // Written unconditionally, so after a write and read-back the ContainsKey guard in
                // ReadString finds LampPowerFactor.
                ATFSection.AppendKey(sb, "LampPowerFactor", lamp.PowerFactor);
                ATFSection.AppendKey(sb, "LampPower1", lamp.RealPower);
                // Only the indexed key is written. With no LampFrequency or LampDc keys present, a
                // read-back takes the frequency from this key alone.
                ATFSection.AppendKey(sb, "LampFrequency1", lamp.Frequency);
                ATFSection.AppendKey(sb, "LampCorrectFlux2", CorrectFlux2 ? "ON" : "OFF");
                ATFSection.AppendKey(sb, "LampLifeTime2", LifeTime2);
                ATFSection.AppendKey(sb, "LampBurninPeriod2", BurninPeriod2);
                ATFSection.AppendKey(sb, "LampTemperature2", Temperature2);
                ATFSection.AppendKey(sb, "LampBurninTolerance2", BurninTolerance2);
                ATFSection.AppendKey(sb, "LampBurninTolTime2", BurninTolTime2);
                sb.AppendLine("[End Lamp]");
                rv = sb.ToString();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                rv = "";
            }
            return rv;
        }

        #endregion

        #region Helper
        /// <summary>
        /// Returns default(T), such as 0 for numbers, when the key is missing or the conversion
        /// throws. Otherwise the stored object goes through Convert.ChangeType, so stored text
        /// "0.350000" becomes 0.35 as Double.
        /// </summary>
        private T FindKey<T>(Dictionary<String, Object> kvps, String key, bool showmessage = true)
        {
            T rv= default(T);
            Type valuetype = typeof(T);
            if (!(kvps.ContainsKey(key)))
            {
                if (showmessage)
                {
                }
            }
            else
            {
                try
                {
                    // The file's decimal separator is '.', whatever the current culture.
                    rv = (T)Convert.ChangeType(kvps[key], valuetype, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                }
            }
            return rv;
        }
        /// <summary>
        /// String variant: returns the stored value's ToString(), or an empty string when the key
        /// is absent. Callers such as the LampDc and LampCorrectFlux checks compare against that
        /// result.
        /// </summary>
        private String FindKey(Dictionary<String, Object> kvps, String key, bool showmessage = true)
        {
            String rv = "";
            if (!(kvps.ContainsKey(key)))
            {
                if (showmessage)
                {
                }
            }
            else
            {
                try
                {
                    rv = kvps[key].ToString();
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                }
            }
            return rv;
        }
        #endregion
        public List<string> SupportedExtensions
        {
            get { return _supportedExtensions; }
        }
        public string Name 
        {
            get 
            {
                // Derived from Filename without its extension the first time Name is read while
                // empty. Once set, it is not recomputed when Filename changes, and the setter
                // discards its value.
                if (string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(Filename))
                {
                    this._name = FileHelper.GetFilenameWithoutExtension(this.Filename);
                }
                return _name;
            }
            set { }
        }
        public string Filename { get { return _filename; } set { _filename = value; } }

        /// <summary>
        /// Holds the unindexed LampFrequency as read. LampData.Frequency may differ, because LampDc
        /// can force it to 0.
        /// </summary>
        public double Frequency { get { return _frequency; } set { _frequency = value; } }
        public double Current { get { return _current; } set { _current = value; } }
        public double Voltage { get { return _voltage; } set { _voltage = value; } }

        public double ComplexPower { get { return _complexPower; } set { _complexPower = value; } }
        public double RealPower { get { return _realPower; } set { _realPower = value; } }
        public double ReactivePower { get { return _reactivePower; } set { _reactivePower = value; } }
        public double PowerFactor { get { return _powerFactor; } set { _powerFactor = value; } }
        public LampData LampData { get { return _lampData; } set { _lampData = value; } }
    }
}
