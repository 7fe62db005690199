/*
 * Tests reading and writing photometric files through the extension-based helper. EULUMDAT text is
 * generated for every symmetry code, read, written to a memory stream and read back. IES, ATF, LLF
 * and ROLF samples come from test data and are altered by string replacement to reach edge cases.
 * Fields are then compared one by one. The number, date and IES keyword parsers and the IES
 * candela-line regrouping are also called directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Photometry.Distribution;
using Photometry.Distribution.IO;
using Photometry.Distribution.IO.Formats;
using Photometry.Distribution.Systems;
using Photometry.Utilities;
using Xunit;

namespace Photometry.Tests
{
    public class FileTests
    {
        #region EULUMDAT

        /// <summary>
        /// EULUMDAT text with 24 C-planes, γ 0…180 by 15°, sets of two lamps of 2400 lm and
        /// I = (254.6 + 50·cos 2C (but rotational) + 30·sin C (only without symmetry))·cos γ cd/klm,
        /// stored as Isym asks.
        /// </summary>
        private static string Ldt(int isym, int sets, string user)
        {
            // C-plane indices stored per Isym: 0 stores all 24, 1 only plane 0, 2 planes 0…12
            // (0–180°), 3 indices 18…30 taken mod 24 (270° through 0° to 90°), and 4 planes 0…6
            // (0–90°).
            int[] stored = isym == 0 ? Enumerable.Range(0, 24).ToArray() : isym == 1 ? new[] { 0 } : isym == 2 ? Enumerable.Range(0, 13).ToArray()
                : isym == 3 ? Enumerable.Range(18, 13).Select(i => i % 24).ToArray() : Enumerable.Range(0, 7).ToArray();
            // Header lines in EULUMDAT order: company, type, Isym, then plane count and spacing
            // (24, 15°) and angle count and spacing (13, 15°). Then come the names and user field,
            // the luminaire dimensions (height 80.5), the luminous-area sizes, DFF 100, LOR 80 %,
            // conversion factor, tilt and the number of lamp sets.
            List<string> lines = new List<string> { "Müller Leuchten", "1", isym.ToString(), "24", "15", "13", "15", "R-001", "Downlight", "D-1", "test.ldt", user,
                "600", "600", "80.5", "580", "580", "0", "0", "0", "0", "100", "80", "1", "0", sets.ToString() };
            // Each set is two LED lamps of 2400 lm in total, so the file's lamp flux is 2400 times
            // the number of sets.
            for (int set = 0; set < sets; set++)
                lines.AddRange(new[] { "2", "LED", "2400", "4000", "80", "25" });
            // Ten direct ratios, then all 24 C angles and all 13 γ angles, even when symmetry
            // stores fewer planes.
            lines.AddRange(Enumerable.Repeat("0.5", 10));
            lines.AddRange(Enumerable.Range(0, 24).Select(i => (15 * i).ToString()));
            lines.AddRange(Enumerable.Range(0, 13).Select(i => (15 * i).ToString()));
            foreach (int plane in stored)
            {
                double c = 15 * plane * Math.PI / 180;
                double k = 254.6 + (isym == 1 ? 0 : 50 * Math.Cos(2 * c)) + (isym == 0 ? 30 * Math.Sin(c) : 0);
                // γ indices above 6 (beyond 90°) are 0. Values are printed with the invariant
                // culture and one to three decimals, e.g. Isym 1 at γ = 60° gives 127.3.
                lines.AddRange(Enumerable.Range(0, 13).Select(g => g > 6 ? "0" : (k * Math.Cos(15 * g * Math.PI / 180)).ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture)));
            }
            // CRLF line ends, including after the last line.
            return string.Join("\r\n", lines) + "\r\n";
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(0, 2, "Erika Muster, photometry lab")]
        public void EulumdatWrittenAndReadBackKeepsItsData(int isym, int sets = 1, string user = "12.03.2019 Hans Muster")
        {
            // The reader is chosen by the ".ldt" extension of the name.
            Eulumdat first = (Eulumdat)IIntensityFileHelper.FromString("test.ldt", Ldt(isym, sets, user));
            MemoryStream written = new MemoryStream();
            // The write returns a Task of bool; .Result blocks until it is finished.
            Assert.True(first.WriteFileAsync("copy.ldt", written).Result);
            // The name is taken from the file name without directory or extension, so
            // "/tmp/x/copy.ldt" gives "copy".
            Eulumdat second = (Eulumdat)IIntensityFileHelper.FromFile("/tmp/x/copy.ldt", new MemoryStream(written.ToArray()));
            Assert.Equal("copy", second.Name);
            Assert.Equal(isym, second.Symmetry);
            // The LOR field of 80 % is read as a fraction.
            Assert.Equal(0.80, second.IntensityDistribution.LightOutputRatio, 2);
            Assert.Equal(sets, second.Lampdata.Length);
            Assert.Equal(2, second.Lampdata[0].LampCount);
            // Lamp flux is summed over all sets: 2400 lm per set.
            Assert.Equal(2400 * sets, second.IntensityDistribution.LampFlux);
            Assert.Equal("Müller Leuchten", second.Company);
            Assert.Equal(80.5m, second.Height);
            // When the user field starts with a date, it is written back with a midnight time
            // after the year. A field without that text is unchanged by the Replace.
            Assert.Equal(user.Replace("2019 ", "2019 00:00:00 "), second.Operator);
            Assert.Equal(first.IntensityDistribution.DIntensities.Length, second.IntensityDistribution.DIntensities.Length);
            double[] a = first.IntensityDistribution.DIntensities.Cast<double>().ToArray(), b = second.IntensityDistribution.DIntensities.Cast<double>().ToArray();
            // A tolerance of 0.05 allows for the three-decimal text format.
            for (int i = 0; i < a.Length; i++)
                Assert.Equal(a[i], b[i], 0.05);
            // At C = 90°, γ = 0 the stored value is 254.6 + 50·cos 180° plus, for Isym 0 only,
            // 30·sin 90°: 234.6 for Isym 0, 254.6 for Isym 1 and 204.6 otherwise. Scaled by 2.4
            // klm per set, Isym 0 with one set expects 563.04 cd.
            Assert.Equal(2.4 * sets * (254.6 + new[] { -20, 0, -50, -50, -50 }[isym]), second.IntensityDistribution.Interpolate(90, 0), 0.1);
        }

        [Fact]
        public void EulumdatWritesADistributionBuiltInCode()
        {
            // 500·cos 90° is 3.06E-14 cd: it is written rounded to the field, not as "3.0616".
            Eulumdat file = new Eulumdat { IntensityDistribution = Distributions.Make(new CGammaSystem(), (c, g) => g <= 90 ? 500 * Math.Cos(g * Math.PI / 180) : 0) };
            // One lamp of 1000 lm gives the file a lamp flux to write.
            file.Lampdata = new[] { new LampData { LampCount = 1, TotalLuminousFlux = 1000 } };
            MemoryStream written = new MemoryStream();
            Assert.True(file.WriteFileAsync("made.ldt", written).Result);
            IntensityDistribution read = IIntensityFileHelper.FromFile("made.ldt", new MemoryStream(written.ToArray())).IntensityDistribution;
            // Nadir and horizontal values must survive to nine decimals.
            Assert.Equal(500, read.Interpolate(0, 0), 9);
            Assert.Equal(0, read.Interpolate(0, 90), 9);
        }

        [Fact]
        public void ParseHelperReadsCommaDecimalsSignsAndBlanks()
        {
            // The pattern allows a comma or a point as the decimal sign, so "12,5" is read as
            // 12.5.
            Assert.Equal(12.5, ParseHelper.FindParse<double>("12,5", @"\d*[,.]*\d*"));
            // A leading blank is skipped before the number.
            Assert.Equal(254.6, ParseHelper.FindParse<double>(" 254.6", @"\d*[,.]*\d*"));
            // A leading minus is kept, even though the pattern has no sign.
            Assert.Equal(-5, ParseHelper.FindParse<int>("-5", @"\d*[,.]*\d*"));
            // This overload parses a count of list items (here 2, from index 0) into an array.
            Assert.Equal(new[] { 1.5, -2.0 }, ParseHelper.FindParse<double>(new List<string> { " 1,5", "-2" }, 0, 2, @"\d*[,.]*\d*"));
            string[] splitter = { "=" };
            // The splitter overload parses the text after "=" into the given type; for double[]
            // the blank-separated parts become elements.
            Assert.Equal(new object[] { -5, 12.5, new[] { 1.5, 2.0 } }, new[] { ParseHelper.FindParse("N=-5", splitter, typeof(int)), ParseHelper.FindParse("X=12,5", splitter, typeof(double)),
                ParseHelper.FindParse("X=1,5 2", splitter, typeof(double[])) });
            // An integer "1" is read as true.
            Assert.True(ParseHelper.FindParse<bool>("1", ParseHelper.defaultintpattern));
            Assert.Equal("LED", ParseHelper.FindParse<string>("LED", ".+"));
            // Three fraction digits are milliseconds; a fraction that repeats the hour digits is found at the end.
            Assert.Equal(new DateTime(2019, 3, 12, 10, 30, 45, 123), ParseHelper.FindDateTime("12.03.2019 10:30:45,123"));
            // Fraction digits are read as a decimal part of a second: ",10" is 0.10 s, i.e. 100
            // ms, not 10 ms.
            Assert.Equal(new DateTime(2019, 3, 12, 10, 30, 45, 100), ParseHelper.FindDateTime("12.03.2019 10:30:45,10"));
        }

        #endregion

        #region IES

        [Theory]
        [InlineData("lm63-1995.ies")]
        [InlineData("lm63-2002.ies")]
        public void IesReadsBothVersionsByExtension(string name)
        {
            // Test-data files are opened from their resolved path and closed after reading.
            using (FileStream stream = File.OpenRead(TestData.Path(name)))
            {
                // Both LM-63 versions share the ".ies" extension and are told apart by their
                // content.
                IIntensityFile file = IIntensityFileHelper.FromFile(name, stream);
                IntensityDistribution d = file.IntensityDistribution;
                // An IES file is read into the LV plane system.
                Assert.IsType<LVSystem>(d.System);
                // The three stored horizontal angles, 0, 45 and 90, give eight planes once
                // symmetry is applied.
                Assert.Equal(8, d.AzimuthAngles.FullCount);
                Assert.Equal(7, d.PolarAngles.Count);
                Assert.Equal(new[] { 662.1, 509.3, 356.5, 509.3 }, new[] { d[0, 0], d[1, 0], d[2, 0], d[3, 0] });
                // The header line "1 2000 1 7 3" holds one lamp of 2000 lm, multiplier 1, 7
                // vertical and 3 horizontal angles.
                Assert.Equal(2000, d.LampFlux);
                Assert.Equal(1600, d.TotalFlux, 1600 * 0.01);
                // LOR is total flux over lamp flux: 1600 / 2000 = 0.8.
                Assert.Equal(0.8, d.LightOutputRatio, 2);
            }
            Assert.Contains("*.ies", IIntensityFileHelper.GetFilter());
        }

        [Fact]
        public void IesAppliesMultiplierAndDropsTheRepeated360Plane()
        {
            string text = TestData.Text("lm63-1995.ies");
            // The third header value is the candela multiplier; 2 doubles every intensity.
            IntensityDistribution doubled = IIntensityFileHelper.FromString("x.ies", text.Replace("1 2000 1 7 3", "1 2000 2 7 3")).IntensityDistribution;
            Assert.Equal(2 * 662.1, doubled[0, 0], 9);
            // The 360° plane repeats 0° and is dropped, leaving 0 and 180.
            IntensityDistribution full = IIntensityFileHelper.FromString("x.ies", text.Replace("\r\n0 45 90\r\n", "\r\n0 180 360\r\n")).IntensityDistribution;
            Assert.Equal(new[] { 0.0, 180.0 }, full.AzimuthAngles.Angles);
            // The sixth header value is the photometric type; 2 is type B and selects the B-β
            // system.
            IntensityDistribution typeB = IIntensityFileHelper.FromString("x.ies", text.Replace("1 2000 1 7 3 1 2", "1 2000 1 7 3 2 2")).IntensityDistribution;
            Assert.IsType<BBetaSystem>(typeB.System);
            // Type B horizontal angles 0…90: a laterally symmetric luminaire, mirrored to −90…90.
            Assert.Equal(new[] { -90.0, -45, 0, 45, 90 }, typeB.AzimuthAngles.FullAngles);
            Assert.Equal(491.9, typeB.Interpolate(-45, 15), 9);
            // Without a TILT line, or with an unknown version line, the helper returns null
            // instead of a file.
            Assert.Null(IIntensityFileHelper.FromString("x.ies", text.Replace("TILT=NONE", "")));
            Assert.Null(IIntensityFileHelper.FromString("x.ies", text.Replace("IESNA:LM-63-1995", "IESNA:LM-63-1991")));
            // A wrapped candela row is regrouped and the rows behind it kept; a line holding more values than one group ends the regrouping.
            Assert.Equal(new[] { "1 2 3", "4 5 6" }, IESHelper.CheckLineLength(new[] { "1 2", "3", "4 5 6" }, 3, 0, false));
            // Run in a task with a five-second wait, so a call that never returns fails the test
            // instead of hanging it.
            System.Threading.Tasks.Task<string[]> joined = System.Threading.Tasks.Task.Run(() => IESHelper.CheckLineLength(new[] { "0 15", "30 45 0 90" }, 3, 0, true));
            Assert.True(joined.Wait(5000));
            Assert.Equal(new[] { "0 15 30 45 0 90" }, joined.Result);
        }

        [Fact]
        public void Ies2002WrittenAndReadBackKeepsKeywordsAnglesAndCandela()
        {
            // Read by the class registered for .ies; planes 0, 120 and 240 without symmetry.
            IES1995 first = (IES1995)IIntensityFileHelper.FromString("x.ies", TestData.Text("lm63-2002.ies").Replace("\r\n0 45 90\r\n", "\r\n0 120 240 360\r\n"));
            // The near-field keyword is kept as raw text.
            Assert.Equal("1 2 3", first.Nearfield);
            MemoryStream written = new MemoryStream();
            Assert.True(((IIntensityFile)first).WriteFileAsync("copy.ies", written).Result);
            // Written IES text is decoded as Latin-1.
            string text = Encoding.Latin1.GetString(written.ToArray());
            Assert.StartsWith("IESNA:LM-63-2002\r\n", text);
            // The 360° plane is written back, so 0, 120, 240 and 360 appear on one line.
            Assert.Contains("\r\n0 120 240 360\r\n", text);
            // Six bracketed keywords are written: the five text fields and the issue date checked
            // below.
            Assert.Equal(6, text.Split('[').Length - 1);
            IES2002 second = new IES2002();
            // IES2002 can read the written text directly, without the extension helper.
            Assert.True(second.ReadString(text));
            Assert.Equal(new[] { "T-2002", "Lab", "Photometry", "Downlight", "1 2 3" }, new[] { second.Test, second.Testlab, second.Manufacturer, second.LuminaireCatalogDescription, second.Nearfield });
            Assert.Equal(new DateTime(2019, 3, 12), second.IssueDate);
            Assert.Equal(first.IntensityDistribution.PolarAngles.Angles, second.IntensityDistribution.PolarAngles.Angles);
            Assert.Equal(first.IntensityDistribution.AzimuthAngles.FullAngles, second.IntensityDistribution.AzimuthAngles.FullAngles);
            // Intensities must match exactly after the round trip.
            Assert.Equal(first.IntensityDistribution.DIntensities, second.IntensityDistribution.DIntensities);
            Assert.Equal(2000, second.IntensityDistribution.LampFlux);
            // An issue date in no known format is no date, not today; trailing blanks are allowed.
            Assert.Equal(default(DateTime), IESHandler.GetIESKeywordData<DateTime>("[ISSUEDATE] 2019 March\r\nTILT=NONE", "IssueDate"));
            // A month-first date followed by blanks is read.
            Assert.Equal(new DateTime(2019, 3, 12), IESHandler.GetIESKeywordData<DateTime>("[ISSUEDATE] 3/12/2019  \r\nTILT=NONE", "IssueDate"));
        }

        #endregion

        #region ATF, LLF and ROLF

        /// <summary>
        /// Opens a test-data file, reads it by its extension and casts the result; the stream is
        /// closed before returning.
        /// </summary>
        private static T Open<T>(string name)
        {
            using (FileStream stream = File.OpenRead(TestData.Path(name)))
            {
                return (T)IIntensityFileHelper.FromFile(name, stream);
            }
        }

        [Theory]
        [InlineData("full.atf")]
        [InlineData("half.atf")]
        public void AtfReadsDistributionLampAndTestData(string name)
        {
            // Read with a comma-decimal culture: the file's figures are invariant.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // Swapped to a comma-decimal culture only for the read and restored at once, so later
            // asserts use the original culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            ATF atf = Open<ATF>(name);
            System.Globalization.CultureInfo.CurrentCulture = culture;
            IntensityDistribution d = atf.IntensityDistribution;
            Assert.Equal(318.31, d.DIntensities[0, 0], 2);
            Assert.Equal(254.65, d.DIntensities[1, 0], 2);
            Assert.Equal(254.65, d.Interpolate(270, 0), 2);
            // A 1 % band around 900 lm covers numerical integration.
            Assert.Equal(900.0, d.TotalFlux, 0.5);
            Assert.Equal(35, atf.RealPower);
            Assert.Equal(0.95, atf.PowerFactor);
            // Complex power is real power over power factor: 35 / 0.95 = 36.84.
            Assert.Equal(36.84, atf.Lampdata[0].ComplexPower, 2);
            Assert.Equal("Downlight", atf.LuminaireName);
            Assert.Equal(600m, atf.LengthDiameter);
            // A section nested in Sample ends there, and a section name may hold a symbol.
            string text = TestData.Text(name).Replace("DimensionLength=", "[BeginExtra]\r\nX=1\r\n[End Extra]\r\nDimensionLength=");
            // A section with "°C" in its name is put before everything else.
            ATF nested = (ATF)IIntensityFileHelper.FromString(name, "[BeginNote °C]\r\nText=x\r\n[End Note °C]\r\n" + text);
            Assert.Equal(600m, nested.LengthDiameter);
            // Without Sample and Lamp sections the distribution is still read.
            ATF bare = (ATF)IIntensityFileHelper.FromString(name, text.Replace("BeginSample]", "BeginProbe]").Replace("End Sample]", "End Probe]").Replace("Lamp]", "Lampe]"));
            Assert.Equal(318.31, bare.IntensityDistribution.DIntensities[0, 0], 2);
        }

        [Fact]
        public void AtfWrittenAndReadBackKeepsItsFigures()
        {
            ATF first = Open<ATF>("half.atf");
            MemoryStream written = new MemoryStream();
            Assert.True(first.WriteFileAsync("copy.atf", written).Result);
            ATF second = (ATF)IIntensityFileHelper.FromFile("copy.atf", new MemoryStream(written.ToArray()));
            Assert.Equal(first.IntensityDistribution.DIntensities, second.IntensityDistribution.DIntensities);
            Assert.Equal(first.IntensityDistribution.LampFlux, second.IntensityDistribution.LampFlux);
            Assert.Equal(first.IntensityDistribution.Symmetry, second.IntensityDistribution.Symmetry);
            // Complex power is rounded because it is derived from real power and power factor, not
            // copied.
            Assert.Equal(new object[] { 35.0, 0.95, 36.84, 230.0, 0.16, 50.0, "LED", "Downlight", "R-17", "Hans Muster", new DateTime(2019, 3, 12), 25m, 10m, 600m },
                new object[] { second.RealPower, second.PowerFactor, Math.Round(second.ComplexPower, 2), second.Voltage, second.Current, second.Frequency, second.Lampdata[0].LampType,
                    second.LuminaireName, second.MeasurementProtocolNumber, second.Operator, second.Date, second.TestDistance, second.Height_LumC90, second.Width });
        }

        [Fact]
        public void LlfReadsAndWritesBothLamps()
        {
            // Read with a comma-decimal culture: "3.5e-1" is 0.35, not 3.5.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // The 0.35 value is rewritten in exponent form to test parsing in this culture.
            LLF first = (LLF)IIntensityFileHelper.FromString("lamp.llf", TestData.Text("lamp.llf").Replace("=0.35", "=3.5e-1"));
            System.Globalization.CultureInfo.CurrentCulture = culture;
            // The two lamps carry separate flux-correction flags, and the second lamp's fields end
            // in 2.
            Assert.False(first.CorrectFlux);
            Assert.True(first.CorrectFlux2);
            MemoryStream written = new MemoryStream();
            Assert.True(first.WriteFileAsync("copy.llf", written).Result);
            LLF second = (LLF)IIntensityFileHelper.FromFile("copy.llf", new MemoryStream(written.ToArray()));
            Assert.Equal(new object[] { "LED module", "LED", 35.0, 0.35, 100.0, 4000.0, false, 50000.0, 100.0, 25m, true, 30000.0, 200.0 },
                new object[] { second.LampName, second.LampData.LampType, second.RealPower, second.LampData.Current, second.LampData.Voltage, second.LampData.TotalLuminousFlux,
                    second.CorrectFlux, second.LifeTime, second.BurninPeriod, second.Temperature, second.CorrectFlux2, second.LifeTime2, second.BurninPeriod2 });
        }

        [Fact]
        public void RolfOpensItsEulumdatBlock()
        {
            IIntensityFile rolf = Open<IIntensityFile>("sample.rolf");
            Assert.IsType<ROLF>(rolf);
            // ROLF wraps an EULUMDAT block, so its total flux must equal that of the same
            // photometry read as .ldt.
            Assert.Equal(IIntensityFileHelper.FromString("lambert.ldt", TestData.Text("lambert.ldt")).IntensityDistribution.TotalFlux, rolf.IntensityDistribution.TotalFlux, 9);
            // The name comes from the file name "sample.rolf".
            Assert.Equal("sample", rolf.Name);
            // Without a picture block, and with data that starts with letters of the CDATA marker.
            string text = TestData.Text("sample.rolf").Replace("<picture><Bindata>iVBORw0KGgo=</Bindata></picture>", "").Replace("[CDATA[Photometry sample", "[CDATA[CDA");
            // The reader is chosen by extension, and the bytes are UTF-8.
            IIntensityFile other = IIntensityFileHelper.FromFile("other.rolf", new MemoryStream(Encoding.UTF8.GetBytes(text)));
            Assert.Equal(rolf.IntensityDistribution.TotalFlux, other.IntensityDistribution.TotalFlux, 9);
        }

        #endregion
    }
}
