/*
 * Maps file extensions to concrete IIntensityFile types found by reflection and uses that map to
 * load files and build file-dialog filters. The map is built lazily on the first read of
 * RegisteredTypeDictionary and cached in a static field. GetMatchingType, GetFilter, FromFile and
 * FromString all read it through that property. FromFile and FromString pick the type from the
 * lowercase extension of the file name, create an instance, and let it parse the content. Failures
 * are caught and show up as null, false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Photometry.Distribution.IO;


namespace Photometry.Utilities
{
    public static class IIntensityFileHelper
    {

        /// <summary>
        /// Stays null until RegisteredTypeDictionary is first read; after that the same dictionary
        /// is returned on every call.
        /// </summary>
        static Dictionary<string, Type> _registeredTypeDictionary;
        public static Dictionary<string, Type> RegisteredTypeDictionary
        {
            get
            {
                if (_registeredTypeDictionary == null)
                {
                    _registeredTypeDictionary = GetRegisteredTypeDictionary();
                }
                return _registeredTypeDictionary;
            }
        }

        /// <summary>
        /// Only the assembly that defines IIntensityFile is scanned. Each non-abstract implementer
        /// is created once, so that its SupportedExtensions can be read. When two types claim the
        /// same extension, the one met first in DefinedTypes keeps it. An exception from any
        /// constructor ends the scan and returns the entries gathered so far.
        /// </summary>
        public static Dictionary<string, Type> GetRegisteredTypeDictionary()
        {
            Dictionary<string, Type> result = new Dictionary<string, Type>();
            try
            {
                Type thistype = typeof(IIntensityFile);
                foreach (var type in IntrospectionExtensions.GetTypeInfo(thistype).Assembly.DefinedTypes.Where(t => IntrospectionExtensions.GetTypeInfo(thistype).IsAssignableFrom(t) && !t.IsInterface))
                {
                    if (!type.IsAbstract)
                    {

                        // Activator.CreateInstance needs a public parameterless constructor on
                        // every implementing type.
                        foreach (string ext in ((IIntensityFile)Activator.CreateInstance(type.AsType())).SupportedExtensions)
                        {
                            if (!result.ContainsKey(ext))
                            {
                                result.Add(ext, type.AsType());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The lookup uses the dictionary's default case-sensitive comparer. Names run through
        /// FileHelper.GetExtension come in lowercase, so they only match keys that are also
        /// lowercase. An unknown extension gives null.
        /// </summary>
        public static Type GetMatchingType(string extension)
        {
            Type result = null;
            if (RegisteredTypeDictionary.ContainsKey(extension))
            {
                result = RegisteredTypeDictionary[extension];
            }
            return result;
        }

        /// <summary>
        /// The result holds "description|pattern" pairs, with the pattern also used as the
        /// description. For the keys "ldt" and "ies" it gives "*.ldt|*.ldt|*.ies|*.ies|All
        /// supported formats|*.ldt;*.ies", and includeall adds "|*.*|*.*".
        /// </summary>
        public static string GetFilter(bool allimplemented = true, bool includeall = false)
        {
            string filter = "";
            string allfilter = "All supported formats|";
            foreach (string ext in RegisteredTypeDictionary.Keys)
            {

                // A separator goes in only between pairs, so the string does not begin with "|".
                if (!string.IsNullOrEmpty(filter))
                {
                    filter += "|";
                }
                filter += "*." + ext + "|*." + ext;
                if (allimplemented)
                {
                    allfilter += "*." + ext + ";";
                }
            }
            // Removes the ';' left after the last pattern in the combined entry.
            allfilter = allfilter.TrimEnd(';');
            if (allimplemented)
            {
                filter = filter + "|" + allfilter;
            }

            if (includeall)
            {
                filter += "|*.*|*.*";
            }
            return filter;
        }


        /// <summary>
        /// There is no await, so the method runs synchronously and returns a completed task. It
        /// sizes the buffer from stream.Length, so the stream must support Length. It issues a
        /// single Read call starting at the current position. On an exception it returns an empty
        /// string.
        /// </summary>
        public static async Task<string> GetStreamStringAsync(this Stream stream, Encoding encoding)
        {
            string result = "";
            try
            {
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length); 
                result = encoding.GetString(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Writes in the given encoding, UTF-8 without a byte order mark by default, and without
        /// flushing or rewinding the stream.
        /// </summary>
        public static async Task<bool> SetStreamStringAsync(this string allines, Stream stream, Encoding encoding = null) 
        {
            bool result = false;
            try
            {
                byte[] bytes = (encoding ?? System.Text.Encoding.UTF8).GetBytes(allines);
                stream.Write(bytes, 0, bytes.Length);
                result = true;
            } catch(Exception ex)
            {
                string text = ex.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Blocks on ReadFileAsync through .Result. It returns null for an unknown extension, for a
        /// read that reports false, or for any exception.
        /// </summary>
        public static IIntensityFile FromFile(string filename, Stream stream)
        {
            IIntensityFile file = null;
            try
            {

                Type type = GetMatchingType(FileHelper.GetExtension(filename));
                if (type != null)
                {
                    file = (IIntensityFile)Activator.CreateInstance(type);//create and instance
                    if (!file.ReadFileAsync(filename, stream).Result)
                    {
                        file = null;
                    }
                }
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }

            return file;
        }

        /// <summary>
        /// Works the same way as FromFile, but the instance parses the given text through
        /// ReadString.
        /// </summary>
        public static IIntensityFile FromString(string filename, string content)
        {
            IIntensityFile file = null;
            try
            {
                Type type = GetMatchingType(FileHelper.GetExtension(filename));
                if (type != null)
                {
                    file = (IIntensityFile)Activator.CreateInstance(type);
                    if (!file.ReadString(content))
                    {
                        file = null;
                    }
                }
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }

            return file;
        }

    }
}
