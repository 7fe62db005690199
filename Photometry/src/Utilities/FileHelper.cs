/*
 * Extracts the extension, the bare name, or the name with its extension from a path string. Each
 * method finds the last "." and the last backslash or slash with index searches and cuts out a
 * substring. The three static methods share only the two separator fields and do not call one
 * another.
 */
using System;

namespace Photometry.Utilities
{
    /// <summary>
    /// Path helpers that split on "." and a backslash or slash; each swallows exceptions and returns an
    /// empty string on failure.
    /// </summary>
    public class FileHelper
    {
        const string extensionseparator = ".";

        private static readonly char[] directoryseparator = { '\\', '/' };

        /// <summary>
        /// The dot is searched over the whole string, so "Lamp.LDT" gives "ldt". With no dot,
        /// LastIndexOf returns -1 and the whole name is returned in lowercase.
        /// </summary>
        public static string GetExtension(string filename)
        {
            //get the last index the extension separator is found at - point
            int lastbackslash = filename.LastIndexOf(extensionseparator);
            string mimetype = "";
            try
            {
                mimetype = filename.Substring(lastbackslash + 1, filename.Length - lastbackslash - 1).ToLower();
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }
            return mimetype;
        }

        /// <summary>
        /// For "C:\data\lamp.ies", the last separator is at 7 and the dot at 12, so Substring(8, 4)
        /// gives "lamp". With no dot, the end of the string is used as the cut point. If the last
        /// dot sits before the last separator, the length goes negative, Substring throws, and the
        /// result stays empty.
        /// </summary>
        public static string GetFilenameWithoutExtension(string filename)
        {
            string result = "";
            try
            {
                int lastbackslash = filename.LastIndexOfAny(directoryseparator);
                int lastpoint = filename.LastIndexOf(extensionseparator);
                if (lastbackslash < 0)
                {
                    lastbackslash = -1;
                }
                if (lastpoint < 0)
                {
                    lastpoint = filename.Length;
                }
                result = filename.Substring(lastbackslash + 1, lastpoint - lastbackslash - 1);
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// With no separator, LastIndexOfAny gives -1 and the whole string is returned, so
        /// "dir/x.ies" gives "x.ies" and "x.ies" stays "x.ies".
        /// </summary>
        public static string GetFilename(string filename)
        {
            string result = "";
            try
            {
                int lastbackslash = filename.LastIndexOfAny(directoryseparator);
                result = filename.Substring(lastbackslash + 1, filename.Length - lastbackslash - 1);
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }
            return result;
        }
				    }
}
