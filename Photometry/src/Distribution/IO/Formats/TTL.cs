/*
 * Implements IIntensityFile for the ttl extension by treating its text as sections, each beginning
 * with a bracketed header line. ReadString groups the lines into those sections. It then uses
 * reflection to map the IdentificationString of each direct TechnoteamClass subclass to its type,
 * and looks up every section's header in that map. The stream methods catch exceptions and return
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Photometry.Utilities;

namespace Photometry.Distribution.IO.Formats
{
    public class TTL : IIntensityFile
    {
        #region IIntensityFile

        private String _name;
        private String _filename;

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

        /// <summary>
        /// The list is static and shared by all instances, and the extension is stored without a
        /// leading dot.
        /// </summary>
        private static List<string> _supportedExtensions = new List<string>() { "ttl" };

        public List<string> SupportedExtensions
        {
            get { return _supportedExtensions; }
        }

        public IntensityDistribution IntensityDistribution
        {
            // Any get or set throws NotSupportedException, so no distribution can be read from or
            // given to this type.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public async Task<bool> ReadFileAsync(string filename, Stream stream)
        {
            try
            {
                // read all lines and try to convert
                String strfile = await stream.GetStreamStringAsync(Encoding.UTF8);
            }
            catch (Exception exc)
            {
                String strmessage = exc.Message;
            }
            return false;
        }

        public Boolean ReadString(String allines)
        {
            Boolean returnvalue = false;
            // A null allines makes Split throw, and the catch below turns that into a false
            // result.
            try
            {
                //split text into lines
                String[] astrlines = allines.Split(new String[] { "\r", "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                // Splitting on "\r" and "\n" separately turns "\r\n" into an empty entry, which
                // RemoveEmptyEntries drops; blank lines vanish the same way.
                List<List<String>> allalistrlines = new List<List<string>>();
                // This stays null until the first line that starts with "[". If any text comes
                // before the first header, the Add below throws and ReadString returns false.
                List<String> alistrlines = null;
                foreach (String strline in astrlines)
                {
                    //identify lines with identifier
                    if (strline.StartsWith("["))
                    {
                        //store the previous sub-list
                        if (alistrlines != null)
                        {
                            allalistrlines.Add(alistrlines);
                        }
                        alistrlines = new List<string>();
                    }
                    //add to current sub-list
                    alistrlines.Add(strline);
                }
                // Adds the last section, which no following header closed. For empty text this
                // adds null, and reading its first line later throws, so the method returns false.
                allalistrlines.Add(alistrlines);

                // Scans every type in the assembly that defines TechnoteamClass. Only types whose
                // direct base is TechnoteamClass count, so a deeper subclass is skipped. Each
                // counted type needs a parameterless constructor for Activator.CreateInstance.
                TypeInfo typeinfo = typeof(TechnoteamClass).GetTypeInfo();
                Assembly assembly = typeinfo.Assembly;
                var definedtypes = assembly.DefinedTypes;
                Dictionary<String, TypeInfo> dictformatclasses = new Dictionary<string, TypeInfo>();
                foreach (TypeInfo type in definedtypes)
                {
                    if (type.BaseType == typeof(TechnoteamClass))
                    {
                        // create an instance to return the identification string
                        String stridentification = ((TechnoteamClass)Activator.CreateInstance(type.AsType())).IdentificationString;
                        // When two types return the same string, the first one found keeps the
                        // key.
                        if (!dictformatclasses.ContainsKey(stridentification))
                        {
                            dictformatclasses.Add(stridentification, type);
                        }
                        else
                        {
                            //we have two identical keys
                            Debugger.Break();
                        }
                    }
                }


                // interpret list of lists
                foreach (List<String> alistrlinesformat in allalistrlines)
                {
                    // The header line must match a key exactly, including case and any trailing
                    // spaces; for example [Lvk/C] finds LvkC, while [lvk/c] finds nothing.
                    String stridentification = alistrlinesformat[0];
                    if (dictformatclasses.ContainsKey(stridentification))
                    {
                        TypeInfo concreteclasstype = dictformatclasses[stridentification];
                    }
                    else
                    {
                        //interpretation not possible with current parsers
                        Debugger.Break();
                    }
                }

                Debugger.Break();

                // Reached only when no step threw; sections with unknown headers do not make the
                // result false.
                returnvalue = true;
            }
            catch (Exception exc)
            {
                String strmessage = exc.Message;
                returnvalue = false;
            }
            return returnvalue;
        }

        public async Task<Boolean> WriteFileAsync(String filename, Stream stream)
        {
            try
            {
                // data to text
                String strcontent = WriteString();
                // The stream is written only when WriteString returns non-empty text; the value
                // returned is false on every path.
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
