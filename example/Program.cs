/*
 * Reads a photometric file, taken from the first argument or a sample path, and prints its name
 * and flux figures. It then prints a UGR table computed for a luminaire built from the file's
 * distribution. The file is parsed inside a using block, so the stream is closed before any figure
 * is read. A null parse result ends the run with exit code 1. All numbers are formatted with the
 * invariant culture, so the decimal separator stays the same whatever the system locale.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Photometry.Distribution;
using Photometry.Distribution.IO;
using Photometry.Glare;
using Photometry.Raytracing;
using Photometry.Utilities;

namespace Photometry.Example
{
    /// <summary>
    /// Opens the photometric file given on the command line and prints its key figures.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string filename = args.Length > 0 ? args[0] : "example/sample.ldt";
            IIntensityFile file;
            using (FileStream stream = File.OpenRead(filename))
            {
                // Parsing needs the file name as well as the stream, and only the parsed object is
                // kept after the stream is disposed.
                file = IIntensityFileHelper.FromFile(filename, stream);
            }
            if (file == null)
            {
                Console.WriteLine("Cannot read " + filename);
                return 1;
            }
            IntensityDistribution distribution = file.IntensityDistribution;
            CultureInfo c = CultureInfo.InvariantCulture;
            Console.WriteLine("Name:                     " + file.Name);
            Console.WriteLine("Lamp flux [lm]:           " + distribution.LampFlux.ToString("F1", c));
            Console.WriteLine("Total flux [lm]:          " + distribution.TotalFlux.ToString("F1", c));
            Console.WriteLine("Light output ratio:       " + distribution.LightOutputRatio.ToString("F3", c));
            Console.WriteLine("Downward flux fraction:   " + distribution.DownwardFluxFraction.ToString("F3", c));

            // UGR table (CIE 190) of the luminaire with its luminous area, 1 m square if unknown.
            Eulumdat ldt = file as Eulumdat;
            // Eulumdat luminous dimensions are divided by 1000, so a stored 600 becomes 0.6. A
            // zero value or a non-Eulumdat file gives 1, and a missing width copies the length, so
            // the area stays square.
            double length = ldt != null && ldt.LengthDiameter_Lum > 0 ? (double)ldt.LengthDiameter_Lum / 1000 : 1;
            double width = ldt != null && ldt.Width_Lum > 0 ? (double)ldt.Width_Lum / 1000 : length;
            UGRComputation ugr = new UGRComputation(new Luminaire(new Point(), width, length, 0, distribution));
            ugr.Compute();
            Console.WriteLine("UGR (rows: reflectances C/W/F crosswise, then endwise; columns: room X×Y in H)");
            Console.Write("".PadRight(13));
            // One header column per entry of DefaultDimensions, written as X×Y and right-aligned
            // to 6 characters like the values below.
            foreach (int[] dimensions in UGRResults.DefaultDimensions)
                Console.Write((dimensions[0] + "x" + dimensions[1]).PadLeft(6));
            Console.WriteLine();
            for (int row = 0; row < ugr.UGRResults.RawUGRValues.GetLength(0); row++)
            {
                // The row index modulo the reflectance count picks the reflectance set, so rows
                // past the first DefaultReflections.Length reuse the same sets, labelled E instead
                // of C.
                double[] r = UGRResults.DefaultReflections[row % UGRResults.DefaultReflections.Length];
                Console.Write((row < UGRResults.DefaultReflections.Length ? "C " : "E ") + string.Join("/", r.Select(x => x.ToString(c))).PadRight(9));
                for (int column = 0; column < ugr.UGRResults.RawUGRValues.GetLength(1); column++)
                    Console.Write(ugr.UGRResults.RawUGRValues[row, column].ToString("F1", c).PadLeft(6));
                Console.WriteLine();
            }
            // Exit code 0 means the table was printed; 1 means the file could not be parsed.
            return 0;
        }
    }
}
