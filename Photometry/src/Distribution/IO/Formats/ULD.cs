/*
 * Implements IIntensityFile for the uld extension. ReadFileAsync reads the stream as UTF-8 and
 * passes non-empty text to ReadString, which returns false. WriteFileAsync writes the text from
 * WriteString only when that text is non-empty. Both stream methods catch exceptions and report
 * them as false, and IntensityDistribution stores whatever is assigned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Photometry.Utilities;

namespace Photometry.Distribution.IO.Formats
{
    public class ULD : IIntensityFile
    {
        #region IIntensityFile
        private String _name;
        private String _filename;
        private IntensityDistribution _intensityDistribution;

        /// <summary>
        /// The list is static, so all ULD instances share it; a change made through
        /// SupportedExtensions affects every instance.
        /// </summary>
        private static List<string> _supportedExtensions = new List<string>() { "uld" };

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
            try
            {
                // read all lines and try to convert
                String strfile = await stream.GetStreamStringAsync(Encoding.UTF8);
                // A null or empty read skips parsing and leaves Filename unchanged.
                if (!String.IsNullOrEmpty(strfile))
                {
                    Boolean bsuccess = this.ReadString(strfile);
                    // Filename is set after ReadString whether or not parsing succeeded, so it
                    // names the last file read even when the result is false.
                    this.Filename = filename;
                    return bsuccess;
                }
            }
            catch (Exception exc)
            {
                String strmessage = exc.Message;
            }
            return false;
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
                // WriteString returns an empty string, so this branch is skipped and the stream is
                // left untouched.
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
