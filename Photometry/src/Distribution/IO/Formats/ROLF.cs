/*
 * Parses an XML document by taking the text of the first Data child under an ldc element, removing
 * literal CDATA marker text, and handing the result to Eulumdat.ReadString. The picture, cad and
 * geo3d Bindata payloads are Base64-decoded on the way, so they must be valid even though only the
 * distribution reaches the properties. Writing produces no text, so WriteFileAsync reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Xml.Linq;
using Photometry.Utilities;

namespace Photometry.Distribution.IO.Formats
{
    /// <summary>
    /// Reads picture, CAD, 3D geometry and distribution blocks from an XML file; the first
    /// distribution block is EULUMDAT text and gives IntensityDistribution and Name.
    /// </summary>
    public class ROLF : IIntensityFile
    {
        #region Declarations

        /// <summary>
        /// Static and returned as-is, so all instances and callers share this one list object.
        /// </summary>
        private static List<string> _supportedExtensions = new List<string>() { "rolf" };
        String _name;
        String _filename;

        IntensityDistribution _intensityDistribution;
        #endregion

        #region Public
        public List<string> SupportedExtensions
        {
            get { return _supportedExtensions; }
        }
        public String Name { get { return _name; } set { _name = value; } }
        public String Filename { get { return _filename; } private set { _filename = value; } }

        public IntensityDistribution IntensityDistribution { get { return _intensityDistribution; } set { _intensityDistribution = value; } }

        /// <summary>
        /// The stream is loaded synchronously with XDocument.Load. Any exception, including
        /// malformed XML, returns false and leaves every property unchanged, because they are
        /// assigned only after a successful parse.
        /// </summary>
        public async Task<bool> ReadFileAsync(string filename, Stream stream)
        {
            Boolean rv = false;
            try
            {
                XDocument doc = XDocument.Load(stream);

                //picture
                XElement bindata = doc.Descendants("picture").Elements().Where(x => x.Name == "Bindata").FirstOrDefault();
                // Each block is Base64-decoded from its first Bindata child. Malformed Base64
                // throws FormatException, which fails the whole read even though the distribution
                // comes from elsewhere.
                if (bindata != null)
                {
                    byte[] picturebinarydata = System.Convert.FromBase64String(bindata.Value);
                    bindata = null;
                }

                //cad
                bindata = doc.Descendants("cad").Elements().Where(x => x.Name == "Bindata").FirstOrDefault();
                if (bindata != null)
                {
                    byte[] cadbinarydata = System.Convert.FromBase64String(bindata.Value);
                    bindata = null;
                }

                //geo3d
                bindata = doc.Descendants("geo3d").Elements().Where(x => x.Name == "Bindata").FirstOrDefault();
                if (bindata != null)
                {
                    byte[] geo3dbinarydata = System.Convert.FromBase64String(bindata.Value);
                    bindata = null;
                }

                //ldc
                var rolfdescendents = doc.Descendants("ldc");
                List<string> lstrolfdata = new List<string>();
                foreach (var v in rolfdescendents)
                {
                    // First() throws when an ldc element has no Data child, which also fails the
                    // whole read.
                    XElement rolfe = v.Elements().Where(x => x.Name == "Data").First();
                    // XElement.Value already unwraps a real CDATA section; these markers are
                    // removed only when they appear as literal text, so "![CDATA[abc]]" becomes
                    // "abc".
                    String header = "![CDATA[";
                    String footer = "]]";
                    // Only the exact marker strings are stripped, so the data keeps its own
                    // characters.
                    string rolfdata = rolfe.Value;
                    if (rolfdata.StartsWith(header)) rolfdata = rolfdata.Substring(header.Length);
                    if (rolfdata.EndsWith(footer)) rolfdata = rolfdata.Substring(0, rolfdata.Length - footer.Length);
                    lstrolfdata.Add(rolfdata);
                }

                Eulumdat eulumdat = new Eulumdat();
                // Only the first collected block is parsed. With no ldc element, First() throws
                // and the read returns false.
                rv = eulumdat.ReadString(lstrolfdata.First());
                if (rv)
                {
                    IntensityDistribution = eulumdat.IntensityDistribution;
                    Name = eulumdat.Name;
                    // Filename has a private setter and changes only here, after a successful
                    // parse.
                    Filename = filename;
                }
            }
            catch (Exception ex)
            {
                String s = ex.Message;
                rv = false;
            }
            return rv;
        }
        /// <summary>
        /// Returns false for any input; only ReadFileAsync fills this object.
        /// </summary>
        public bool ReadString(String allines)
        {
            return false;
        }

        /// <summary>
        /// Because WriteString returns an empty string, the emptiness check skips the write and
        /// false comes back.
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
            catch(Exception ex)
            {
                string s = ex.Message;
                rv = false;
            }
            return rv;
        }

        public string WriteString()
        {
            return "";
        }
        #endregion
    }
}
