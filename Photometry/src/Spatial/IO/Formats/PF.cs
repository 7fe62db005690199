/*
 * Reads and writes luminance images stored as a text header of key and value lines, ended by a
 * zero byte, followed by pixels as 4-byte little-endian IEEE 754 floats. ReadFileAsync and
 * ReadBytes load the whole input and cut it at the first zero byte. HeaderAnalyse and
 * HeaderPartsEinsortieren then fill this object's properties by matching each key to a property
 * name, and MemoryDumpToFloatarray turns the remaining bytes into a line × column × channel array
 * while recording Min and Max for the new LuminanceImage. WriteFileAsync runs the other way:
 * ArrayToByteArray packs the pixels, WriteHeader lays the header lines into one buffer, and a
 * single zero byte between them marks the header end. LastLine, LastColumn and Dimensions size
 * both directions, and the read and write methods catch every failure and report it only as false.
 */
using Photometry.Spatial.IO;
using Photometry.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Photometry.Spatial.IO.Formats
{
    /// <summary>
    /// One instance holds both the parsed header values and, after a successful read, the decoded
    /// image. Header fields are only overwritten when a file names them, so reusing an instance for
    /// a second read keeps any values the second file does not mention.
    /// </summary>
    public class PF : ILuminanceImageFile
    {
        /// <summary>
        /// Zero byte that ends the header. The readers cut the input at its first occurrence, and
        /// WriteFileAsync leaves one unwritten, still-zero byte after the header to produce it. A
        /// zero byte inside the header text would end the header early.
        /// </summary>
        private const byte headerendbyte = 0;
        /// <summary>
        /// Each public settable property doubles as a header key: HeaderPartsEinsortieren matches
        /// keys against these property names, so renaming a property changes which header line
        /// fills it and what WriteHeader emits for it.
        /// </summary>
        public string ProgramVersion { get; set; }
        public bool Autoscan { get; set; }
        public int[] O_Region { get; set; }
        public int FirstLine { get; set; }
        public int LastLine { get; set; }
        /// <summary>
        /// LastLine holds the header's line count, so FirstLine 0 and LastLine 480 give a height of
        /// 480. Width works the same way.
        /// </summary>
        public int Height { get { return LastLine - FirstLine; } }
        public int Width { get { return LastColumn - FirstColumn; } }
        public int FirstColumn { get; set; }
        public int LastColumn { get; set; }
        public int Lines { get; set; }
        public int Columns { get; set; }
        /// <summary>
        /// Channel count per pixel, 1 unless a header line named Dimensions sets it.
        /// MemoryDumpToFloatarray reads this many floats per pixel, so a wrong value shifts every
        /// later pixel.
        /// </summary>
        private int _dimensions = 1;
        public int Dimensions { get { return _dimensions; } set { _dimensions = value; } }
        /// <summary>
        /// Quantity and Unit keep these defaults when a header omits them, and WriteHeader emits
        /// them as they stand.
        /// </summary>
        private string _quantity = "L";
        public string Quantity { get { return _quantity; } set { _quantity = value; } }
        private string _unit = "cd/m²";
        public string Unit { get { return _unit; } set { _unit = value; } }
        public int KoordTyp { get; set; }
        public string NameKS { get; set; }
        public string NameX { get; set; }
        public string UnitX { get; set; }
        public string NameY { get; set; }
        public string UnitY { get; set; }
        public string UnitL { get; set; }
        public string UnitA { get; set; }
        public string NameZ { get; set; }
        public string UnitZ { get; set; }
        public double ValueZ { get; set; }
        public string Typ { get; set; }
        public int Identifier { get; set; }
        public string Value0 { get; set; }
        public string Unit0 { get; set; }
        public string Value1 { get; set; }
        public string Unit1 { get; set; }
        public string Value2 { get; set; }
        public string Unit2 { get; set; }
        public string Signatur { get; set; }
        public bool Changeable { get; set; }
        public double FactorA { get; set; }
        public int Possiblities { get; set; }
        public int bSetValues { get; set; }
        public double A11 { get; set; }
        public double A13 { get; set; }
        public double A22 { get; set; }
        public double A23 { get; set; }
        public int bSetLine { get; set; }
        public int bSetRect { get; set; }
        public double dX0 { get; set; }
        public double dY0 { get; set; }
        public double dX1 { get; set; }
        public double dY1 { get; set; }
        public double dX2 { get; set; }
        public double dY2 { get; set; }
        public double dX3 { get; set; }
        public double dY3 { get; set; }
        public double iX0 { get; set; }
        public double iY0 { get; set; }
        public double iX1 { get; set; }
        public double iY1 { get; set; }
        public double iX2 { get; set; }
        public double iY2 { get; set; }
        public double iX3 { get; set; }
        public double iY3 { get; set; }
        public int ulTyp { get; set; }
        public double dXm { get; set; }
        public double dYm { get; set; }
        public double dFactorR { get; set; }
        public double dFactorP { get; set; }
        public double dOffsetP { get; set; }
        public bool Success { get; set; }
        public string Camera { get; set; }
        public string Lens { get; set; }
        public int Algorithm { get; set; }
        public string FocusFactor { get; set; }
        public string GreyFilter { get; set; }
        public int CCFfactor { get; set; }
        public string ColorFilter { get; set; }
        public int PicCount { get; set; }
        public double MaxIntTime { get; set; }
        public double MinIntTime { get; set; }
        public double FacTime { get; set; }
        public bool Smear { get; set; }
        public double Aperture { get; set; }
        public double MaxLoad { get; set; }
        public decimal CaptureTime { get; set; }
        public DateTime CaptureStart { get; set; }
        public double StartCaptureTime { get; set; }
        public DateTime CaptureEnd { get; set; }
        public double StopCaptureTime { get; set; }
        public string UnitConversion { get; set; }
        public double Recalibration { get; set; }
        public string ColorFactors { get; set; }
        public double DarkAreaValue { get; set; }
        public string HaveParam { get; set; }
        /// <summary>
        /// Filled by ReadFileAsync from the path it receives; ReadBytes leaves both names
        /// unchanged.
        /// </summary>
        public string Filename { get; set; }
        public string ShortFilename { get; set; }
        /// <summary>
        /// Set only after a read has decoded all pixels. WriteFileAsync takes the pixel array from
        /// here, so writing while this is null fails and returns false.
        /// </summary>
        public LuminanceImage LuminanceImage { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Prefers the file name set during reading and falls back to Name, which may itself be
        /// null.
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(ShortFilename))
                return ShortFilename;
            else
                return Name;
        }
        private List<string> _supportedExtensions;

        /// <summary>
        /// Built on first access; the single entry has no leading dot.
        /// </summary>
        public List<string> SupportedExtensions
        {
            get
            {
                if (_supportedExtensions == null)
                {
                    _supportedExtensions = new List<string>() { "pf" };
                }
                return _supportedExtensions;
            }
        }


        /// <summary>
        /// The buffer is sized from stream.Length, so the stream must report its length, and the
        /// whole file is held in memory at once.
        /// </summary>
        public async Task<bool> ReadFileAsync(string filename, Stream stream)
        {
            bool success = false;
            try
            {
                byte[] bytearray = new byte[stream.Length];
                await stream.ReadAsync(bytearray, 0, (int)stream.Length);
                this.Filename = filename;
                this.ShortFilename = FileHelper.GetFilename(filename);
                // Scans forward byte by byte until the zero terminator; headerEndIndex ends one
                // past it, and the terminator itself is kept in headerPart. Example: header bytes
                // "A=1" then a zero give headerEndIndex 4, so pixel data starts at offset 4.
                // Without any zero byte the index runs past the array and the read returns false.
                bool finish = false;
                var headerPart = new List<byte>();
                int headerEndIndex = 0;
                while (!finish)
                {
                    byte nextbyte = bytearray[headerEndIndex];
                    headerEndIndex++;
                    if (nextbyte == headerendbyte)
                    {
                        finish = true;
                    }
                    headerPart.Add(nextbyte);
                }
                HeaderAnalyse(this, headerPart);
                // Everything after the terminator is pixel data; it must hold at least LastLine ×
                // LastColumn × Dimensions floats or MemoryDumpToFloatarray throws.
                byte[] memorydump = new byte[bytearray.Length - headerEndIndex];
                Array.Copy(bytearray, headerEndIndex, memorydump, 0, memorydump.Length);
                double[,,] Values = MemoryDumpToFloatarray(this, memorydump);
                // Must follow MemoryDumpToFloatarray, which is what fills Min and Max.
                this.LuminanceImage = new LuminanceImage(Values,this.Min,this.Max);
                success = true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }

            return success;
        }

        /// <summary>
        /// Same decoding as ReadFileAsync for bytes already in memory. Here the header string is
        /// decoded from the bytes before the terminator, without the terminator itself, and the
        /// index is then moved one past it so the copy starts at the first pixel byte.
        /// </summary>
        public bool ReadBytes(string filename, byte[] filebytes)
        {
            bool success = false;
            try
            {
                int headerEndindex = filebytes.GetIndex(headerendbyte);
                string headerPart = Encoding.UTF8.GetString(filebytes, 0, headerEndindex);
                headerEndindex++;
                HeaderAnalyse(this, headerPart);
                byte[] memorydump = new byte[filebytes.Length - headerEndindex];
                Array.Copy(filebytes, headerEndindex, memorydump, 0, filebytes.Length - headerEndindex);
                double[,,] Values = MemoryDumpToFloatarray(this, memorydump);
                this.LuminanceImage = new LuminanceImage(Values, this.Min, this.Max);
                success = true;
            }
            catch (Exception e) { string m = e.Message; }
            

            return success;
        }
        /// <summary>
        /// delimiter is a const, so its value is already available when this static field is
        /// initialized even though it is declared further down.
        /// </summary>
        public static string[] splitter = new string[] {delimiter};
        /// <summary>
        /// The "|" variants come before "\r\n" in the separator list; Split takes the first listed
        /// separator that matches at a position, so where a line starts with "|" the pipe is
        /// removed together with the break. Example: "Typ=x\r\nLines=480\r\n|Camera=y" splits into
        /// "Typ=x", "Lines=480" and "Camera=y".
        /// </summary>
        private static void HeaderAnalyse(PF image, string headercontent)
        {
            string[] headerpart = headercontent.Split(new string[] { "\n|", "\r|", "\r\n|", "\r\n" }, StringSplitOptions.None);

            try
            {
                // Positions 1 to 4 are read by place, not by key, with the trailing-digits pattern
                // "\d+$". WriteHeader's first five lines are Typ, Lines, Columns, FirstLine and
                // FirstColumn, so the line count lands in LastLine and the column count in
                // LastColumn. A header with fewer than five parts throws here and skips the key
                // loop.
                image.LastLine = ParseHelper.SplitAndFindParse<Int32>(headerpart[1], splitter, "\\d+$");
                image.LastColumn = ParseHelper.SplitAndFindParse<Int32>(headerpart[2], splitter, "\\d+$");
                image.FirstLine = ParseHelper.SplitAndFindParse<Int32>(headerpart[3], splitter, "\\d+$");
                image.FirstColumn = ParseHelper.SplitAndFindParse<Int32>(headerpart[4], splitter, "\\d+$");
                // Every part, position 0 included, is then matched by key, so a later header key
                // named LastLine or FirstLine would override the values just taken by position.
                for (int hp = 0; hp < headerpart.Length; hp++)
                {
                    // A part can still begin with "|" when no separator came before it, such as
                    // the very first line; the pipe is dropped and the rest is split again on
                    // "\n|".
                    if (headerpart[hp].StartsWith("|"))
                    {
                        string[] headerpart2 = headerpart[hp].Substring(1).Split(new string[] { "\n|" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int hp2 = 0; hp2 < headerpart2.Length; hp2++)
                        {
                            HeaderPartsEinsortieren(image, headerpart2[hp2], splitter);
                        }
                    }
                    else
                    {
                        HeaderPartsEinsortieren(image, headerpart[hp], splitter);
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }
        /// <summary>
        /// Decodes the raw header bytes as UTF-8, including the trailing zero byte that
        /// ReadFileAsync keeps, and forwards to the string overload.
        /// </summary>
        private static void HeaderAnalyse(PF image, List<byte> headerpart)
        {
            string headerPart = Encoding.UTF8.GetString(headerpart.ToArray(), 0, headerpart.Count);
            HeaderAnalyse(image, headerPart);
        }
        /// <summary>
        /// Uses the first splitter found in the line, so with "=" the key is everything before the
        /// first "=" and the value may itself contain "=".
        /// </summary>
        private static void HeaderPartsEinsortieren(PF image, string headerpart, string[] splitter)
        {
            int indexofequal = -1;
            for (int i = 0; i < splitter.Length; i++)
            {
                indexofequal = headerpart.IndexOf(splitter[i]);
                if (indexofequal >= 0)
                    break;
            }
            // Lines without any splitter carry no key and are skipped.
            if (indexofequal == -1)
                return;
            string key = headerpart.Substring(0, indexofequal);
            // Hyphens become underscores because C# property names cannot contain hyphens, letting
            // a hyphenated key reach the matching underscored property.
            key = key.Replace("-", "_");
            // Only properties declared on PF itself are candidates, matched by exact,
            // case-sensitive name; keys with no matching property are ignored.
            var properties = typeof(PF).GetTypeInfo().DeclaredProperties;
            PropertyInfo propertyInfo = null;
            for (int p = 0; p < properties.Count(); p++)
            {
                var propertyparam = properties.ElementAt(p);
                if (key == propertyparam.Name)
                {
                    propertyInfo = propertyparam;
                    break;
                }
            }
            if (propertyInfo == null)
            {
                return;
            }
            // FindParse receives the whole line and the property's type; a conversion failure
            // propagates to HeaderAnalyse. Height and Width have no setter, so SetValue throws for
            // a header key with either name.
            object value = ParseHelper.FindParse(headerpart, splitter, propertyInfo.PropertyType);
            propertyInfo.SetValue(image, value);
        }

        /// <summary>
        /// The result is sized from LastLine and LastColumn, not Height and Width, so FirstLine and
        /// FirstColumn neither shift nor crop the data.
        /// </summary>
        private static double[,,] MemoryDumpToFloatarray(PF image, byte[] bytearrray)
        {
            double[,,] luminanceimage = null;
            // Sizes below one line or column, e.g. from a short or unreadable header, and negative
            // channel counts are rejected before any allocation.
            if (image.LastLine <= 0 || image.LastColumn <= 0 || image.Dimensions < 0)
                throw new FormatException("Image dimensions in header are invalid.");
            // The product is taken as long so large headers cannot overflow int. Example: 480 ×
            // 640 × 1 channel needs 1,228,800 bytes, so it must fit within bytes / 4 / Dimensions.
            // With zero Dimensions the size test is skipped.
            if (image.Dimensions > 0 &&
                (long)Math.Max(image.LastLine, 1) * Math.Max(image.LastColumn, 1) > bytearrray.Length / 4 / image.Dimensions)
                throw new FormatException("Image dimensions in header exceed the available pixel data.");
            luminanceimage = new double[image.LastLine, image.LastColumn, image.Dimensions];
            // Min starts at the largest double and Max at the smallest so any real value replaces
            // them. If nothing is read, as with zero Dimensions, they stay at these extremes; NaN
            // values compare false and never change either.
            image.Min = double.MaxValue;
            image.Max = double.MinValue;
            try
            {
                // Columns are the outer loop, but each position comes from the index formula, so
                // the loop order does not change the result.
                for (int c = 0; c < image.LastColumn; c++)
                {
                    try
                    {
                        for (int r = 0; r < image.LastLine; r++)
                        {
                            try
                            {
                                for (int channel = 0; channel < image.Dimensions; channel++)
                                {
                                    try
                                    {
                                        // Pixels are stored line by line, each pixel holding
                                        // Dimensions consecutive floats. Example: LastColumn 640,
                                        // Dimensions 1, r 2, c 3, channel 0 gives ((640 × 2 + 3) ×
                                        // 1 + 0) × 4 = 5132.
                                        int index = (((image.LastColumn * r + c) * image.Dimensions) + channel) * 4;
                                        double value = ConversionHelper.ConvertIEEE754LittleEndian(new byte[] { bytearrray[index], bytearrray[index + 1], bytearrray[index + 2], bytearrray[index + 3] });
                                        luminanceimage[r, c, channel] = value;
                                        // The extremes start from the first pixel value.
                                        if (value > image.Max) { image.Max = value; }
                                        if (value < image.Min) { image.Min = value; }
                                    }
                                    catch (Exception ex)
                                    {
                                        string msg = ex.Message;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                string msg = ex.Message;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return luminanceimage;
        }

        /// <summary>
        /// Header, terminator and pixels go out in one WriteAsync from one buffer, so if packing or
        /// header writing fails, nothing reaches the stream.
        /// </summary>
        public async Task<bool> WriteFileAsync(string filename, Stream stream)
        {
            bool success = false;
            try
            {
                // Passing true limits the output to LastLine × LastColumn.
                byte[] bytes = ArrayToByteArray(this.LuminanceImage.Values, true);
                // The buffer leaves room for a header of up to 64 KiB in front of the pixels.
                byte[] binarea = new byte[ushort.MaxValue + bytes.Length];
                long bytepos = 0;
                WriteHeader(ref binarea, ref bytepos);
                // Skipping one byte leaves a zero from the freshly allocated buffer, which is the
                // header terminator the readers look for.
                bytepos++;
                bytes.CopyTo(binarea, (int)bytepos);
                // Only the used part of the buffer is written. The pixel block always has the full
                // array's length, so when LastLine or LastColumn are smaller than the array its
                // unused tail is written as zeros.
                await stream.WriteAsync(binarea, 0, (int)bytepos + bytes.Length);
                success = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Text variant of the header writer, using the same key order as the byte variant. Name is
        /// swapped for a fixed label while writing and put back at the end.
        /// </summary>
        private void WriteHeader(ref StreamWriter sw)
        {
            #region HeaderPayload
            var n = this.Name;
            this.Name = "Leuchtdichtebild";
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Typ"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Lines"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Columns"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "FirstLine"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "FirstColumn"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Identifier"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Name"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Quantity"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Unit"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "ProgramVersion"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Value0"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Unit0"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Value1"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Unit1"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Value2"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Unit2"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "KoordTyp"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Signatur"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "NameKS"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "NameX"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "UnitX"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "NameY"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "UnitY"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "UnitL"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "UnitA"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Changeable"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "FactorA"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "NameZ"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "UnitZ"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "ValueZ"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Possiblities"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "bSetValues"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "A11"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "A13"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "A22"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "A23"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "bSetLine"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "bSetRect"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dX0"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dY0"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dX1"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dY1"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dX2"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dY2"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dX3"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dY3"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iX0"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iY0"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iX1"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iY1"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iX2"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iY2"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iX3"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "iY3"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "ulTyp"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dXm"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dYm"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dFactorR"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dFactorP"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "dOffsetP"));
            #endregion HeaderPayload
            // The entries below end in a bare "\n", matching the "\n|" separator HeaderAnalyse
            // splits on. Line endings are then set to "\r\n" whatever the writer used before.
            sw.NewLine = "\n";
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Success", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Camera", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Lens", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Algorithm", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "FocusFactor", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "GreyFilter", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "CCFfactor", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "ColorFilter", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "PicCount", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "MaxIntTime", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "MinIntTime", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "FacTime", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Smear", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Aperture", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "MaxLoad", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "CaptureTime", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "UnitConversion", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "Recalibration", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "ColorFactors", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "DarkAreaValue", "=", "|"));
            sw.WriteLine(PropertyWriter.GetPropertyString(this, "HaveParam", "=", "|"));

            sw.NewLine = "\r\n";

            this.Name = n;
        }

        /// <summary>
        /// Writes the header into the buffer from position 0 and leaves bytepos just past the last
        /// line ending, which tells the caller the header length. HeaderAnalyse's fixed positions
        /// depend on the order of the first five keys.
        /// </summary>
        private void WriteHeader(ref byte[] sw, ref long bytepos)
        {

            #region HeaderPayload
            var n = this.Name;
            // Name is written as a fixed label and restored afterwards, so the instance's own name
            // never reaches the file.
            this.Name = "Leuchtdichtebild";
            bytepos = 0;
            WriteByte(PropertyWriter.GetPropertyString(this, "Typ"), ref sw, ref bytepos);          
            WriteByte(PropertyWriter.GetPropertyString(this, "Lines"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Columns"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "FirstLine"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "FirstColumn"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Identifier"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Name"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Quantity"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Unit"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "ProgramVersion"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Value0"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Unit0"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Value1"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Unit1"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Value2"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Unit2"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "KoordTyp"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Signatur"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "NameKS"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "NameX"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "UnitX"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "NameY"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "UnitY"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "UnitL"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "UnitA"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Changeable"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "FactorA"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "NameZ"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "UnitZ"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "ValueZ"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Possiblities"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "bSetValues"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "A11"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "A13"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "A22"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "A23"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "bSetLine"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "bSetRect"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dX0"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dY0"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dX1"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dY1"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dX2"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dY2"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dX3"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dY3"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iX0"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iY0"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iX1"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iY1"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iX2"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iY2"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iX3"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "iY3"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "ulTyp"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dXm"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dYm"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dFactorR"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dFactorP"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "dOffsetP"), ref sw, ref bytepos);

            // These entries are passed the "=" separator and the "|" argument; like all others
            // they end in "\r\n", one of the separators HeaderAnalyse splits on.
            WriteByte(PropertyWriter.GetPropertyString(this, "Success", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Camera", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Lens", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Algorithm", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "FocusFactor", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "GreyFilter", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "CCFfactor", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "ColorFilter", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "PicCount", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "MaxIntTime", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "MinIntTime", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "FacTime", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Smear", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Aperture", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "MaxLoad", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "CaptureTime", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "UnitConversion", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "Recalibration", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "ColorFactors", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "DarkAreaValue", "=", "|"), ref sw, ref bytepos);
            WriteByte(PropertyWriter.GetPropertyString(this, "HaveParam", "=", "|"), ref sw, ref bytepos);
            #endregion HeaderPayload
            this.Name = n;
        }

        /// <summary>
        /// Appends the UTF-8 bytes of value plus newline at bytepos and advances it by the byte
        /// count, which can exceed the character count: the "²" in the default unit takes two
        /// bytes. Running past the array end throws from CopyTo.
        /// </summary>
        private void WriteByte(string value, ref byte[] array, ref long bytepos, string newline = "\r\n")
        {
            byte[] valueBytes = Encoding.UTF8.GetBytes(value + newline);
            valueBytes.CopyTo(array, (int)bytepos);
            bytepos = bytepos + valueBytes.Length;
        }
        /// <summary>
        /// Stream version of ArrayToByteArray with the same order of lines, columns and channels,
        /// growing as needed. An initial of 0xFF means no leading byte, so 0xFF itself can never be
        /// written as one.
        /// </summary>
        private MemoryStream ArrayToMS(double[,,] values, bool justactive = false, byte initial = 0xFF)
        {
            MemoryStream ms = new MemoryStream();
            if (initial != 0xFF)
                ms.WriteByte(initial);

            try
            {
                int startr = 0;
                int stopr = values.GetLength(0);
                // justactive limits the range to LastLine × LastColumn; if those exceed the array,
                // each out-of-range read throws and is skipped by the innermost catch.
                if (justactive)
                {
                    startr = 0;
                    stopr = this.LastLine;
                }
                int startc = 0;
                int stopc = values.GetLength(1);
                if (justactive)
                {
                    startc = 0;
                    stopc = this.LastColumn;
                }
                int channels = values.GetLength(2);
                for (int r = startr; r < stopr; r++)
                {
                    try
                    {
                        for (int c = startc; c < stopc; c++)
                        {
                            try
                            {
                                for (int channel = 0; channel < channels; channel++)
                                {
                                    try
                                    {
                                        byte[] valuebytes = ConversionHelper.GetBytes_IEEE754LittleEndian(values[r, c, channel]);
                                        ms.Write(valuebytes, 0, valuebytes.Length);
                                    }
                                    catch (Exception ex)
                                    {
                                        string msg = ex.Message;
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                string msg = ex.Message;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }


            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return ms;
        }
        /// <summary>
        /// Packs values line by line, column by column, channel by channel as 4-byte little-endian
        /// floats, the layout MemoryDumpToFloatarray reads back.
        /// </summary>
        private byte[] ArrayToByteArray(double[,,] values, bool justactive = false, byte initial = 0xFF)
        {
            // The size is the product of the three dimensions times 4. Example: 480 × 640 × 1
            // gives 1,228,800 bytes.
            int length = values.GetLength(0) * values.GetLength(1) * values.GetLength(2) * 4;
            long bytepos = 0;
            byte[] byteArea = new byte[length];
            if (initial != 0xFF)
            { byteArea[bytepos] = initial; bytepos++; }

            try
            {
                int startr = 0;
                int stopr = values.GetLength(0);
                // With justactive, lines are packed with LastColumn values each, the same stride
                // the reader uses, and the rest of the fixed-size array stays zero. Example: a 480
                // × 640 × 1 array with LastLine 240 fills the first 614,400 bytes.
                if (justactive)
                {
                    startr = 0;
                    stopr = this.LastLine;
                }
                int startc = 0;
                int stopc = values.GetLength(1);
                if (justactive)
                {
                    startc = 0;
                    stopc = this.LastColumn;
                }
                int channels = values.GetLength(2);
                for (int r = startr; r < stopr; r++)
                {
                    try
                    {
                        for (int c = startc; c < stopc; c++)
                        {
                            try
                            {
                                for (int channel = 0; channel < channels; channel++)
                                {
                                    try
                                    {
                                        byte[] valuebytes = ConversionHelper.GetBytes_IEEE754LittleEndian(values[r, c, channel]);
                                        valuebytes.CopyTo(byteArea, (int)bytepos);
                                        bytepos = bytepos + valuebytes.Length;
                                    }
                                    catch (Exception ex)
                                    {
                                        string msg = ex.Message;
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                string msg = ex.Message;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }


            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return byteArea;
        }

        /// <summary>
        /// Min and Max are filled during decoding and passed on to LuminanceImage.
        /// </summary>
        public double Min { get; set; }
        public double Max { get; set; }
        /// <summary>
        /// Key and value separator used through splitter when reading; the writer passes "="
        /// explicitly for the "|" entries.
        /// </summary>
        private const string delimiter = "=";

    }
}
