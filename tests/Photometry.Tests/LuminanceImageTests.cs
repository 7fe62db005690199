/*
 * Tests the .pf luminance image format. Images are built in memory as a text header, a zero byte
 * and float32 pixels. They are read from a temp file or from bytes and rejected when too short or
 * when the header is bad. They are written and read back with their header fields. The clamping of
 * image values to gray bytes and the step count of a Range are also checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Photometry.Spatial.IO;
using Photometry.Spatial.IO.Formats;
using Photometry.Utilities;
using Xunit;

namespace Photometry.Tests
{
    public class LuminanceImageTests
    {
        /// <summary>
        /// A 2 × 3 .pf image: text header, a zero byte, then little-endian float32 pixels.
        /// </summary>
        private const string Header = "Typ=Leuchtdichtebild\r\nLines=2\r\nColumns=3\r\nFirstLine=0\r\nFirstColumn=0\r\nName=Test\r\nUnit=cd/m²\r\nValueZ=1.500000e+000"
            + "\r\n|Camera=LMK\r\n|Smear=1\r\n|Aperture=5.6";

        /// <summary>
        /// Pixel i is 10·i, so six pixels run 10…60; fewer than six leave a 2 × 3 image too short.
        /// </summary>
        private static byte[] Image(int pixels = 6, string header = Header)
        {
            List<byte> bytes = Encoding.UTF8.GetBytes(header).ToList();
            // A zero byte marks the end of the header.
            bytes.Add(0);
            for (int i = 1; i <= pixels; i++)
                bytes.AddRange(BitConverter.GetBytes((float)(10 * i)));
            return bytes.ToArray();
        }

        private static void AssertImage(PF pf)
        {
            Assert.Equal(2, pf.LuminanceImage.Height);
            Assert.Equal(3, pf.LuminanceImage.Width);
            // Values come in row order.
            Assert.Equal(new double[] { 10, 20, 30, 40, 50, 60 }, pf.LuminanceImage.Values.Cast<double>());
            // Min and Max follow from the pixel values, not from the header.
            Assert.Equal(10, pf.Min);
            Assert.Equal(60, pf.Max);
            Assert.Equal("LMK", pf.Camera);
            // "Smear=1" is read as true.
            Assert.True(pf.Smear);
            Assert.Equal(5.6, pf.Aperture, 9);
            Assert.Equal(1.5, pf.ValueZ, 9);
        }

        [Fact]
        public void ReadsAnImageFromAFile()
        {
            // The file is written to the temp directory so that the file path of the helper is
            // used.
            string path = Path.Combine(Path.GetTempPath(), "photometry-test.pf");
            File.WriteAllBytes(path, Image());
            using (FileStream stream = File.OpenRead(path))
            {
                PF pf = (PF)ILuminanceImageFileHelper.FromFile(path, stream);
                AssertImage(pf);
                Assert.Equal(3, pf.Width);
            }
            // Five pixels cannot fill 2 × 3, so no image is returned.
            Assert.Null(ILuminanceImageFileHelper.FromBytes("short.pf", Image(5)));
            // A header that ends before the column count, or an unreadable line count, is no image.
            Assert.Null(ILuminanceImageFileHelper.FromBytes("few.pf", Image(6, "Typ=Leuchtdichtebild\r\nLines=2")));
            Assert.Null(ILuminanceImageFileHelper.FromBytes("bad.pf", Image(6, Header.Replace("Lines=2", "Lines=two"))));
            Assert.Contains("*.pf", ILuminanceImageFileHelper.GetFilter());
        }

        [Fact]
        public async System.Threading.Tasks.Task WrittenImageReadsBack()
        {
            PF pf = (PF)ILuminanceImageFileHelper.FromBytes("image.pf", Image());
            // Set after reading, so the round trip shows it is written into the header.
            pf.CaptureTime = 1.25m;
            MemoryStream stream = new MemoryStream();
            Assert.True(await pf.WriteFileAsync("copy.pf", stream));
            PF copy = (PF)ILuminanceImageFileHelper.FromBytes("copy.pf", stream.ToArray());
            AssertImage(copy);
            Assert.Equal(1.25m, copy.CaptureTime);
            // Three bytes per pixel: 6 pixels × 3.
            Assert.Equal(6 * 3, copy.LuminanceImage.ImageBytes.Length);
            // Values outside Min and Max are clamped: below Min is black, not mirrored.
            Assert.Equal(new byte[] { 0, 0, 0, 255, 255, 255 }, new Photometry.Spatial.LuminanceImage(new double[,,] { { { -1 } }, { { 2 } } }).ImageBytes);
        }

        [Fact]
        public void RangeCountsItsLastStep()
        {
            // Both ends count even with floating steps: 0, 0.1, 0.2, 0.3 is 4, and 0, 0.25, 0.5,
            // 0.75, 1 is 5.
            Assert.Equal(4, new Photometry.Utilities.Range(0, 0.3, 0.1).Count);
            Assert.Equal(5, new Photometry.Utilities.Range(0, 1, 0.25).Count);
        }
    }
}
