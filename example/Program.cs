using System;
using System.Globalization;
using System.IO;
using Photometry.Distribution;
using Photometry.Distribution.IO;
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
            return 0;
        }
    }
}
