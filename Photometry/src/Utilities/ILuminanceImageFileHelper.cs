/*
 * Maps file extensions to concrete ILuminanceImageFile types found by reflection, and creates and
 * loads image files from a stream or a byte array. The extension map is built on the first read of
 * RegisteredTypeDictionary and cached. GetMatchingType, GetFilter, FromFile and FromBytes all look
 * it up through that property. As in the intensity helper, failures are caught and returned as
 * null or empty values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Photometry.Spatial.IO;

namespace Photometry.Utilities
{
    /// <summary>
    /// The class is not static, but it has only static members, so it is used without an instance.
    /// </summary>
    public class ILuminanceImageFileHelper
    {
       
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
        /// Scans the assembly that defines ILuminanceImageFile and creates each non-abstract
        /// implementer with its parameterless constructor to read SupportedExtensions. The first
        /// type to claim an extension keeps it. A throwing constructor stops the scan with a
        /// partial map.
        /// </summary>
        public static Dictionary<string, Type> GetRegisteredTypeDictionary()
        {
            Dictionary<string, Type> result = new Dictionary<string, Type>();
            try
            {
                Type thistype = typeof(ILuminanceImageFile);
                foreach (var type in IntrospectionExtensions.GetTypeInfo(thistype).Assembly.DefinedTypes.Where(t => IntrospectionExtensions.GetTypeInfo(thistype).IsAssignableFrom(t) && !t.IsInterface))
                {
                    if (!type.IsAbstract)
                    {

                        foreach (string ext in ((ILuminanceImageFile)Activator.CreateInstance(type.AsType())).SupportedExtensions)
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
        /// The match is case-sensitive against the registered keys, and a missing extension gives
        /// null.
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
        /// Builds pairs joined by "|", where each pair is "*.ext|*.ext". It then appends "All
        /// supported formats|" followed by every pattern joined with ';', and, when includeall is
        /// true, "|*.*|*.*".
        /// </summary>
        public static string GetFilter(bool allimplemented = true, bool includeall = false)
        {
            string filter = "";
            string allfilter = "All supported formats|";
            foreach (string ext in RegisteredTypeDictionary.Keys)
            {
                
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
        /// The type is chosen from the lowercase extension, and the call waits on ReadFileAsync
        /// with .Result. A false result or any exception gives null.
        /// </summary>
        public static ILuminanceImageFile FromFile(string filename, Stream stream)
        {
            ILuminanceImageFile file = null;
            try
            {
                Type type = GetMatchingType(FileHelper.GetExtension(filename));
                if (type != null)
                {
                    file = (ILuminanceImageFile)Activator.CreateInstance(type);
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
        /// The file name is used twice: once to pick the type by extension and once more inside
        /// ReadBytes. The method returns null when no type matches, when ReadBytes reports false,
        /// or on an exception.
        /// </summary>
        public static ILuminanceImageFile FromBytes(string filename, byte[] filebytes)
        {
            ILuminanceImageFile file = null;
            try
            {
                Type type = GetMatchingType(FileHelper.GetExtension(filename));
                if (type != null)
                {
                    file = (ILuminanceImageFile)Activator.CreateInstance(type);
                    if (!file.ReadBytes(filename, filebytes))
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
