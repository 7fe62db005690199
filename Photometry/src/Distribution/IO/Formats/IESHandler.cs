/*
 * Converts raw IES text into typed values. IESHandler finds a bracketed keyword in the header
 * through the attribute on the named IES2002 property. It converts single whitespace-separated
 * fields with Convert.ChangeType after adapting the decimal point to the current culture, and both
 * conversions return default(T) instead of throwing. IESHelper merges data lines that a file wraps
 * freely until a line holds the expected number of values, and it flattens lines into number
 * arrays.
 */
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Photometry.Distribution.IO.Formats
{
    public static class IESHandler
    {
        /// <summary>
        /// Returns the text after "[KEYWORD]", up to the next '[' or, for the last keyword, up to
        /// the tilt sequence, converted to T. A missing keyword, an unknown property name, a
        /// property without exactly one attribute, or a failed conversion all give default(T). For
        /// example, with property Test, "[TEST] R17\r\n[TESTLAB] ..." yields "R17". Because the
        /// closing bracket is part of the search, "[TEST]" never matches inside "[TESTLAB]".
        /// </summary>
        public static T GetIESKeywordData<T>(string line, string propertyname)
        {
            try
            {
                //idea: look for keyword and fetch the following letters between "[]" or "[] TILT=" and return

                //get corresponding Iesfield-keyword from type
                IESKeyword ieskeyword = (typeof(IES2002).GetRuntimeProperty(propertyname).GetCustomAttributes(false).ToList()
                    .Single() as IESKeywordAttribute).Keyword;

                Type restype = typeof(T);
                // Only the first occurrence is found, so a keyword that appears several times
                // yields only its first value.
                int keystart = line.IndexOf("[" + ieskeyword.Keyword + "]");

                if (keystart >= 0)
                {
                    int keyend = line.IndexOf("[", keystart + 1);
                    if (keyend < 1) //if there there is a tilt line directly after the keyword thats no comment
                    {
                        // If the tilt sequence is missing too, keyend stays -1, Substring throws,
                        // and default(T) is returned.
                        keyend = line.IndexOf(IES.tiltsequence);
                    }
                    // Trailing CR and LF are removed first, then the bracketed keyword and leading
                    // spaces. Trailing spaces before the line break stay in the value.
                    string restring = line.Substring
                        (keystart, keyend - keystart)
                        .TrimEnd(new char[] { '\r', '\n' })
                        .Replace("[" + ieskeyword.Keyword + "]", String.Empty)
                        .TrimStart(new char[] { ' ' });

                    T wert = default(T);
                    if (restype == typeof(DateTime))
                    {
                        // Formats are tried in order and the first that parses wins, so an
                        // ambiguous slash date with a four-digit year is read month first, since
                        // M/d/yyyy comes before d/M/yyyy. AllowWhiteSpaces tolerates the trailing
                        // spaces the slice may keep.
                        string[] formats = { "M/d/yyyy", "MM/dd/yy", "d/M/yyyy", "M/d/yy", "M-d-yyyy", "d-M-yyyy",
                                       "d-MMM-yy", "d-MMMM-yyyy", "d.M.yyyy","d.MMM.yy", "d.MMMM.yyyy","yyyyMMdd","d.MM.yyyy hh:mm:ss"};

                        int c = 0;
                        DateTime restdate = DateTime.Now;
                        bool gotdate = false;
                        while (!gotdate && c < formats.Length)
                        {
                            try
                            {
                                restdate = DateTime.ParseExact(restring, formats[c], CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AllowWhiteSpaces);
                                gotdate = true;
                            }
                            catch (Exception exc)
                            {
                                String exceptionstring = exc.Message;
                                wert = default(T);
                                c++;
                                gotdate = false;
                            }
                        }

                        // A text that matches no format keeps default(T).
                        if (gotdate) wert = (T)Convert.ChangeType(restdate, typeof(DateTime));
                    }
                    else
                    {
                        // Other types convert under the current culture. For T = string, an empty
                        // slice becomes an empty string, not null.
                        wert = (T)Convert.ChangeType(restring, typeof(T));
                    }

                    return wert;
                }
                else
                {
                    return default(T);
                }
            }
            catch (Exception exc)
            {
                string errMessage = exc.Message;
                return default(T);
            }
        }
        public static string GetIESKeywordData(string line, string propertyname)
        {
            return GetIESKeywordData<string>(line, propertyname);
        }

        /// <summary>
        /// Rewrites '.' as the current culture's decimal separator, because Convert.ChangeType
        /// parses with the current culture. An index past the end or text that does not parse gives
        /// default(T), so a short line yields 0 for each missing numeric field.
        /// </summary>
        public static T GetIESFieldData<T>(string[] line, int index)
        {
            try
            {
                string restring = line[index];

                var sep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                if (restring.Contains("."))
                {
                    restring = restring.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                }
                // A bare leading separator gets a 0 in front: with '.' as separator, ".5" becomes
                // "0.5" and "-.5" becomes "-0.5".
                if (restring.StartsWith(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) restring = "0" + restring;
                if (restring.StartsWith("-" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                    restring = "-0" + restring.Substring(1);

                return (T)Convert.ChangeType(restring, typeof(T));
            }
            catch (Exception exc)
            {
                string errMessage = exc.Message;
                return default(T);

            }
        }

        public static string GetIESFieldData(string[] line, int index)
        {
            return GetIESFieldData<string>(line, index);
        }

 

    }

    public static class IESHelper
    {
        /// <summary>
        /// Check whether lines have correct count of parameters (whitespace separated), cause IES has no end line condition
        /// If lines are short they will be appended through next line
        /// </summary>
        /// <param name="restlines">lines</param>
        /// <returns></returns>
        public static string[] CheckLineLength(string[] restlines)
        {
            // Builds a new array with every line copied unchanged and in order. Merging is done by
            // the overloads that take a value count.
            var lineendfixedlines = new List<string>();

            for (int i = 0; i < restlines.Length; i++)
            {
                var restline = restlines[i];

                lineendfixedlines.Add(restline);
            }

            return lineendfixedlines.ToArray();
        }
        /// <summary>
        /// Check whether lines have correct count of parameters (whitespace separated), cause IES has no end line condition
        /// If 
        /// => 1. restlines is too long => check count from placeholder (0)
        /// => 2. restlines is too short => append lines
        /// placeholder is used to set the line count which should be the hor-angle count
        /// </summary>
        /// <param name="restlines">lines</param>
        /// <returns></returns>
        public static string[] CheckLineLength(string[] restlines, int shouldcount, int atlineno, bool appendrest)
        {
            // Copies the lines before atlineno, then merges the line there with the lines after it
            // until it holds at least shouldcount values. With appendrest it stops after that one
            // line and appends the rest unchanged. Without appendrest it repeats on the next
            // unread line until it meets a line already holding exactly shouldcount values. For
            // example, with shouldcount 3, "1 2", "3", "4 5 6", "7 8 9" become "1 2 3", "4 5 6",
            // "7 8 9".
            int anno = atlineno;
            var outlines = restlines;
            var lineendfixedlines = new List<string>();
            for (int i = 0; i < anno; i++)
            {
                lineendfixedlines.Add(restlines[i]);
            }

            string line = restlines[anno];

            var indexdelims = IES.iesdelimiters;

            var strings = line.Split(indexdelims, StringSplitOptions.RemoveEmptyEntries);

            // A line holding more values than shouldcount is added unmerged, and the loop goes on
            // with the line after it.
            while (strings.Length != shouldcount)
            {
                int valpos = 0;
                line = restlines[anno + valpos];
                strings = line.Split(indexdelims, StringSplitOptions.RemoveEmptyEntries);

                while (strings.Length < shouldcount)
                {
                    valpos++;
                    line += " " + restlines[anno + valpos];
                    strings = line.Split(indexdelims, StringSplitOptions.RemoveEmptyEntries);
                }
                lineendfixedlines.Add(line);
                if (appendrest)
                {
                    //add the rest
                    for (int i = (anno + valpos) + 1; i < restlines.Length; i++)
                    {
                        lineendfixedlines.Add(restlines[i]);
                    }
                    outlines = lineendfixedlines.ToArray();
                    break;
                }
                else
                {
                    // Moves past every line the merge consumed, so the next check starts at the
                    // first unused line.
                    anno = anno + valpos + 1;

                    if (anno < restlines.Length)
                    {
                        line = restlines[anno];
                        strings = line.Split(indexdelims, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        outlines = lineendfixedlines.ToArray();
                    }
                }
            }
            // Without appendrest, the lines from the first one that already holds shouldcount
            // values on are copied as they are, behind the regrouped ones.
            if (!appendrest && anno < restlines.Length)
            {
                lineendfixedlines.AddRange(restlines.Skip(anno));
                outlines = lineendfixedlines.ToArray();
            }
            return outlines;
        }
        /// <summary>
        /// Check whether lines have correct count of parameters (whitespace separated), cause IES has no end line condition
        /// If 
        /// => 1. restlines is too long => check count from placeholder (0)
        /// => 2. restlines is too short => append lines
        /// placeholder is used to set the line count which should be the hor-angle count
        /// </summary>
        /// <param name="restlines">lines</param>
        /// <returns></returns>
        public static string[] CheckLineLength(string[] restlines, int shouldcount, int atlineno)
        {
            // Only the line at atlineno is merged. If it already holds exactly shouldcount values,
            // the same array is returned. Otherwise following lines are appended until it holds at
            // least that many, and the remaining lines shift up. For example, shouldcount 5 with
            // "0 22.5 45" followed by "67.5 90" gives "0 22.5 45 67.5 90". Running out of lines
            // first throws IndexOutOfRangeException.
            var lineendfixedlines = new List<string>();
            string line = restlines[atlineno];
            var strings = line.Split(IES.iesdelimiters, StringSplitOptions.RemoveEmptyEntries);

            if (strings.Length != shouldcount)
            {
                for (int i = 0; i < atlineno; i++)
                {
                    lineendfixedlines.Add(restlines[i]);
                }

                int valpos = 0;
                line = restlines[atlineno + valpos];
                strings = line.Split(IES.iesdelimiters, StringSplitOptions.RemoveEmptyEntries);

                while (strings.Length < shouldcount)
                {
                    valpos++;
                    line += " " + restlines[atlineno + valpos];
                    strings = line.Split(IES.iesdelimiters, StringSplitOptions.RemoveEmptyEntries);
                }
                lineendfixedlines.Add(line);

                //add the rest
                for (int i = (atlineno + valpos) + 1; i < restlines.Length; i++)
                {
                    lineendfixedlines.Add(restlines[i]);
                }

                return lineendfixedlines.ToArray();
            }
            else
            {
                return restlines;
            }
        }

        /// <summary>
        /// Flattens every value from the line at offset onward into one array, line by line and
        /// left to right. GetIESFieldData does not throw, so an unparsable token is added as 0
        /// rather than skipped.
        /// </summary>
        public static double[] ParseDoubles(string[] restlines, int offset)
        {
            var doublelist = new List<double>();
            for (var i = offset; i < restlines.Length; i++)
            {
                string[] strings = restlines[i].Split(IES.iesdelimiters, StringSplitOptions.RemoveEmptyEntries);
                for (var j = 0; j < strings.Length; j++)
                {
                    try
                    {
                        double lampparam = IESHandler.GetIESFieldData<double>(strings, j);
                        doublelist.Add(lampparam);
                    }
                    catch (Exception exc)
                    {
                        string errMessage = exc.Message;
                    }
                }
            }
            return doublelist.ToArray();
        }

        /// <summary>
        /// Decimal counterpart of ParseDoubles, with the same order and the same 0 for unparsable
        /// tokens.
        /// </summary>
        public static decimal[] ParseDecimals(string[] restlines, int offset)
        {
            var decimallist = new List<decimal>();
            for (var i = offset; i < restlines.Length; i++)
            {
                string[] strings = restlines[i].Split(IES.iesdelimiters, StringSplitOptions.RemoveEmptyEntries);
                for (var j = 0; j < strings.Length; j++)
                {
                    try
                    {
                        decimal lampparam = IESHandler.GetIESFieldData<decimal>(strings, j);
                        decimallist.Add(lampparam);
                    }
                    catch (Exception exc)
                    {
                        string errMessage = exc.Message;
                    }
                }
            }
            return decimallist.ToArray();
        }

        /// <summary>
        /// Returns a separate array holding the ParseDecimals values, copied element by element.
        /// </summary>
        public static decimal[] ParseDecimalNumbers(string[] restlines, int offset)
        {
            var resarr = ParseDecimals(restlines, offset);
            var resarrcp = new decimal[resarr.Length];
            for(int i=0; i<resarrcp.Length;i++)
            {
                resarrcp[i] = resarr[i];
            }
            return resarrcp;
        }

        /// <summary>
        /// From offset on, a line that starts with a space is appended to the line before it, even
        /// when that line lies before offset. For example, "a", " b", "c" give "a b", "c". A
        /// leading-space line with nothing before it becomes an entry of its own.
        /// </summary>
        public static string[] CheckRestlines(string[] restlines, int offset = 0)
        {
            var aftercheck = new List<string>();
            for (int i = 0; i < restlines.Length; i++)
            {
                if (i < offset)
                {
                    aftercheck.Add(restlines[i]);
                    continue;
                }
                string preline = restlines[i];
                if (preline.StartsWith(" "))
                {
                    if (aftercheck.Count == 0)
                    {
                        aftercheck.Add("");
                    }
                    aftercheck[aftercheck.Count - 1] += preline;
                }
                else
                {
                    aftercheck.Add(preline);
                }
            }
            return aftercheck.ToArray();
        }
    }
}
