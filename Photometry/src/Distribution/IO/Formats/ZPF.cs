/*
 * Implements IIntensityFile for the zpf extension. ReadFileAsync opens the file by its name
 * through an XmlReader, loads it into an XDocument and queries its ProductName elements.
 * ReadString and WriteString produce no data, and WriteFileAsync writes only non-empty text.
 * Exceptions are caught and turned into a false result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Threading.Tasks;
using Photometry.Utilities;
using System.Xml;

namespace Photometry.Distribution.IO.Formats
{
    public class ZPF : IIntensityFile
    {
        #region IIntensityFile
        private String _name;
        private String _filename;
        private IntensityDistribution _intensityDistribution;

        private static List<string> _supportedExtensions = new List<string>() { "zpf" };

        public List<string> SupportedExtensions
        {
            get { return _supportedExtensions; }
        }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public String Filename
        {
            get
            {
                return _filename;
            }
            private set
            {
                _filename = value;
            }
        }

        public IntensityDistribution IntensityDistribution
        {
            get
            {
                return _intensityDistribution;
            }
            set
            {
                _intensityDistribution = value;
            }
        }

        public async Task<Boolean> ReadFileAsync(String filename, Stream stream)
        {
            // Open file
            Boolean bsuccess = false;
            try
            {
                // DtdProcessing.Ignore skips a DOCTYPE declaration; the default, Prohibit, would
                // throw on any file that contains one.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore };
                // The reader is created from filename, not from the stream argument, so the file
                // must exist at that path. The using block disposes the reader whether loading
                // ends normally or throws.
                using (XmlReader reader = XmlReader.Create(filename, settings))
                {
                    XDocument xdoc = XDocument.Load(reader);
                    // XName.Get with no namespace matches only ProductName elements in the empty
                    // namespace, and the query runs lazily, only when it is enumerated.
                    var query = xdoc.Descendants(XName.Get("ProductName"));
                }
            }
            catch (Exception exc)
            {
                String strmessage = exc.Message;
                bsuccess = false;
            }
            return bsuccess;
        }

        public Boolean ReadString(String allines)
        {
            return false;
        }

        public async Task<Boolean> WriteFileAsync(String filename, Stream stream)
        {
            try
            {
                // data to text
                String strcontent = WriteString();
                // Skipped when WriteString returns an empty string, which leaves the stream
                // unwritten.
                if (!String.IsNullOrEmpty(strcontent))
                {
                    Boolean bresult = await strcontent.SetStreamStringAsync(stream);
                }
            }
            catch (Exception exc)
            {
                String strmessage = exc.Message;
            }
            return false;
        }

        public String WriteString()
        {
            return "";
        }
        #endregion
    }
}
