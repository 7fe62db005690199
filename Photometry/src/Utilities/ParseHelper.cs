/*
 * Pulls typed values out of loosely formatted text lines with regular expressions and
 * Convert.ChangeType. The non-generic FindParse takes the text after a splitter and parses it, or
 * each space-separated part of it for arrays, using a pattern chosen per type from TypePatterns.
 * The generic overloads take an explicit pattern, or in the single-value case look one up. They
 * share MatchValue and DecimalComma, which fix a missed minus sign and comma decimals before
 * conversion. A bool that fails to convert is retried as an integer, where only 1 means true.
 * FindDateTime finds a date and a time separately and joins them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Photometry.Utilities
{
    public static class ParseHelper
    {
        /// <summary>
        /// The "$" anchor means only an integer at the end of the text can match.
        /// </summary>
        public const string defaultintpattern = @"[+\-]?\d+$";
        public const string defaultintEpattern = @"[+\-]?(?:0|[1-9]\d*)(?:[\.\,]\d*)?(?:[eE][+\-]?\d+)?";
        /// <summary>
        /// Decimal values must sit at the end of the text because of the "$" anchor; an exponent
        /// such as "e+003" belongs to the value.
        /// </summary>
        public const string defaultdecimalpattern = @"-?\d+[\.\,]?\d*(?:[eE][+\-]?\d+)?$";
        /// <summary>
        /// This pattern is not anchored, so the first number anywhere in the text matches, its sign
        /// included.
        /// </summary>
        public const string defaultdoublepattern = @"[-+]?[0-9]*[\.\,]?[0-9]+([eE][-+]?[0-9]+)?";
        /// <summary>
        /// The unescaped "." accepts any character between the digit groups.
        /// </summary>
        public const string defaultdatepattern = @"\d{2,2}.\d{2,2}.\d{4,4}";
        public const string defaulttimepattern = @"(?:(?:0?[0-9]|1[0-2]):[0-5][0-9]:[0-5][0-9][ap]m|(?:[01][0-9]|2[0-3]):[0-5][0-9]:[0-5][0-9])";


        static Dictionary<Type, string> _typePatterns;
        /// <summary>
        /// Built on first use, with patterns for int, bool, decimal, double and DateTime only. bool
        /// reuses the integer pattern, so "1" or "0" is matched and then goes through the integer
        /// fallback.
        /// </summary>
        public static Dictionary<Type, string> TypePatterns
        {
            get
            {
                if (_typePatterns == null)
                {
                    _typePatterns = new Dictionary<Type, string>();
                    _typePatterns.Add(typeof(int), defaultintpattern);
                    _typePatterns.Add(typeof(bool), defaultintpattern);
                    _typePatterns.Add(typeof(decimal), defaultdecimalpattern);
                    _typePatterns.Add(typeof(double), defaultdoublepattern);
                    _typePatterns.Add(typeof(DateTime), defaultdatepattern);
                }
                return _typePatterns;
            }
        }


        /// <summary>
        /// Split returns the right-hand part only when the splitter cuts the input into exactly two
        /// parts. Otherwise the value is empty and nothing matches. A string type gets that
        /// right-hand part back unchanged, leading spaces included.
        /// </summary>
        public static object FindParse(string input, string[] splitter, Type type, CultureInfo culture = null)
        {
            if (culture == null)
            {
                culture = CultureInfo.InvariantCulture;
            }

            string functionvalue = Split(input, splitter, StringSplitOptions.None);
            object result = null;
            if (type == typeof(string))
            {
                result = functionvalue;
                return result;
            }
            if (type.IsArray)
            {

                // Splitting on single spaces keeps empty entries. So " 1 2" gives three elements,
                // and the first one, which matches nothing, keeps its default of 0.
                string[] llist = functionvalue.Split(' ');

                Type elementstype = type.GetElementType();
                result = Array.CreateInstance(elementstype, llist.Length);

                for (int i = 0; i < llist.Length; i++)
                {
                    string pattern = FindPattern(elementstype);

                    functionvalue = llist[i];

                    if (Regex.IsMatch(functionvalue, pattern))
                    {
                        Match match = Regex.Match(functionvalue, pattern);

                        if (!string.IsNullOrWhiteSpace(match.Value))
                        {
                            try
                            {
                                var outvalue = Convert.ChangeType(DecimalComma(match.Value, elementstype, culture), elementstype, culture);
                                ((Array)result).SetValue(outvalue, i);
                            }
                            catch (Exception ex)
                            {
                                //booltest if (bool) parsing failed then try int
                                if (elementstype == typeof(bool))
                                {
                                    // If the integer conversion fails here as well, the exception
                                    // leaves the method, because this catch block has no handler
                                    // of its own.
                                    int testvalue = (int)Convert.ChangeType(match.Value, typeof(int), culture);
                                    ((Array)result).SetValue(testvalue == 1, i);
                                }
                                else
                                {
                                     string text = ex.Message;
                                }
                            }
                        }
                    }
                }
                return result;
            }
            object instance = Activator.CreateInstance(type);

            //get matching pattern

            string typepattern = FindPattern(type);

            // A type with no entry in TypePatterns gets the pattern "". That empty pattern always
            // matches but yields an empty value, so the result stays null.
            if (Regex.IsMatch(functionvalue, typepattern))
            {
                Match match = Regex.Match(functionvalue, typepattern);

                if (!string.IsNullOrWhiteSpace(match.Value))
                {
                    try
                    {
                        // Convert.ChangeType with a culture parses decimal using
                        // NumberStyles.Number, which rejects exponents. The decimal branch below
                        // retries with NumberStyles.Float, so that "1.5e+003" still converts.
                        result = Convert.ChangeType(DecimalComma(match.Value, type, culture), type, culture);
                    }
                    catch (Exception ex)
                    {
                        //booltest if (bool) parsing failed then try int
                        if (type == typeof(bool))
                        {
                            int testvalue = (int)Convert.ChangeType(match.Value, typeof(int), culture);
                            result = (testvalue == 1);
                        }
                        else if (type == typeof(decimal))
                        {
                            result = decimal.Parse(match.Value, NumberStyles.Float, culture);
                        }
                        else
                        {
                            string text = ex.Message;
                        }
                    }
                }
            }

            // The result is null when nothing matched or when conversion failed for a type other
            // than bool or decimal.
            return result;

        }


        /// <summary>
        /// On no match or a conversion failure, this returns default(T) rather than throwing.
        /// </summary>
        public static T FindParse<T>(string input, string pattern, CultureInfo culture = null)
        {
            if (culture == null)
            {
                culture = CultureInfo.InvariantCulture;
            }

            T result = default(T);

            if (Regex.IsMatch(input, pattern))
            {
                string value = MatchValue<T>(input, pattern, culture);

                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        result = (T)Convert.ChangeType(value, typeof(T), culture);
                    }
                    catch (Exception ex)
                    {
                        //booltest if (bool) parsing failed then try int
                        int testvalue;
                        // TryParse is used here, so non-integer text leaves the result at false
                        // rather than throwing.
                        if (typeof(T) == typeof(bool) && int.TryParse(value, NumberStyles.Integer, culture, out testvalue))
                        {
                            result = (T)(object)(testvalue == 1);
                        }
                        string text = ex.Message;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Reads length consecutive list entries, starting at inputline. An index past the end of
        /// the list throws, because the lookup sits outside the try. Empty, non-matching or failed
        /// entries are left at default(T), because the array starts out filled with defaults.
        /// </summary>
        public static T[] FindParse<T>(List<string> inputarray, int inputline, int length, string pattern, CultureInfo culture = null, bool seterrortodefault = false)
        {
            
           
            if (culture == null)
            {
                culture = CultureInfo.InvariantCulture;
            }

            T[] result = new T[length];

            for (int i = 0; i < length; i++)
            {
                int index = inputline + i;
                string input = inputarray[index];
                T value = default(T);

                if ((!string.IsNullOrEmpty(input)) && Regex.IsMatch(input, pattern)) //intentionally check for pattern match -->eg. if specifying unit etc - could have used input = Parsehlper splitandfind
                {
                    try
                    {
                        value = (T)Convert.ChangeType(MatchValue<T>(input, pattern, culture), typeof(T), culture);
                        result[i] = value;
                    }
                    catch (Exception ex)
                    {
                        if (seterrortodefault)
                        {
                            result[i] = default(T);
                        }
                        else
                        {
                            string text = ex.Message;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The first non-empty match, with a minus sign in front of it taken along; for numbers a
        /// comma decimal ("12,5") is read with the culture's decimal separator.
        /// </summary>
        private static string MatchValue<T>(string input, string pattern, CultureInfo culture)
        {
            // Match.Empty stands in when there is no non-blank match, so the value is "" instead
            // of null. For a pattern with no sign such as "\d+", the text "T=-12" matches "12" at
            // index 3. The '-' at index 2 is then put back in front, giving "-12".
            Match match = Regex.Matches(input, pattern).Cast<Match>().FirstOrDefault(m => !string.IsNullOrWhiteSpace(m.Value)) ?? Match.Empty;
            string value = match.Value;
            if (match.Index > 0 && input[match.Index - 1] == '-' && !value.StartsWith("-"))
            {
                value = "-" + value;
            }
            return DecimalComma(value, typeof(T), culture);
        }

        /// <summary>
        /// For double and decimal a comma decimal ("12,5") is read with the culture's decimal
        /// separator.
        /// </summary>
        private static string DecimalComma(string value, Type type, CultureInfo culture)
        {
            if (type == typeof(double) || type == typeof(decimal))
            {
                value = value.Replace(",", culture.NumberFormat.NumberDecimalSeparator);
            }
            return value;
        }

        /// <summary>
        /// Types missing from TypePatterns give default(T) without any parsing.
        /// </summary>
        public static T FindParse<T>(string input, CultureInfo culture = null)
        {

            string pattern = GetPattern(typeof(T));

            if (!string.IsNullOrEmpty(pattern))
            {
                Debugger.Break();
                return FindParse<T>(input, pattern, culture);
            }
            else
            {
                Debugger.Break();
                return default(T);
            }
        }

        /// <summary>
        /// Returns the same pattern as FindPattern. The empty string for an unknown type is checked
        /// by the caller.
        /// </summary>
        static string GetPattern(Type type)
        {
            if (TypePatterns.ContainsKey(type))
            {
                return TypePatterns[type];
            }
            else
            {
                Debugger.Break();
                return "";
            }

        }

        /// <summary>
        /// Runs the full overload and throws away the matched text.
        /// </summary>
        public static DateTime? FindDateTime(string inputline)
        {
            string result = "";
            return FindDateTime(inputline,out result);
        }

        /// <summary>
        /// Date and time are found separately; a time is only applied when a date was found, and
        /// matchresult holds the date text, followed by the time text when one was found. A date
        /// with dots or dashes is read day first.
        /// </summary>
        public static DateTime? FindDateTime(string inputline, out string matchresult)
        {
            matchresult = "";
            // Three digit groups joined by '-', '.' or '/'. Only the first such run in the line is
            // tried.
            string datepatternongoing = "(\\d+)[-.\\/](\\d+)[-.\\/](\\d+)";
            string timepatternongoing = @"(?:(?:(?:([01]?\d|2[0-3]):)?([0-5]?\d):)?([0-5]?\d)[:,])?((?<=,)\d{3}|[0-9]?\d)";

            string datestring = "";
            string timestring = "";

            DateTime date = DateTime.MinValue;
            DateTime time = DateTime.MinValue;

            if (Regex.IsMatch(inputline, datepatternongoing))
            {
                Match match = Regex.Match(inputline, datepatternongoing);
                string[] dayfirst = { "d.M.yyyy", "d-M-yyyy" };
                // The day-first exact formats are tried with the invariant culture.
                // Slash-separated or other forms fall back to DateTime.TryParse with the current
                // culture.
                if (!DateTime.TryParseExact(match.Value, dayfirst, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) && !DateTime.TryParse(match.Value,out date))
                {
                    Debugger.Break();
                }
                else
                {
                    datestring = match.Value;
                }
            }

            if (Regex.IsMatch(inputline, timepatternongoing))
            {
                int mintimelength = 3;
                // Among all time-like matches of at least 3 characters, the longest one is taken,
                // so a full "hh:mm:ss" wins over shorter number runs.
                Match[] matches =   Regex.Matches(inputline, timepatternongoing).Cast<Match>().Where(m => m.Length >= mintimelength).OrderByDescending(x => x.Length).ToArray();

                if (matches.Length > 0)
                {
                    string process = matches[0].Value;
                    timestring = process;
                    string[] chars = process.Split(new string[] { ",", ".", ":" }, StringSplitOptions.RemoveEmptyEntries);
                    // Four parts mean hours, minutes, seconds and a fraction. The character just
                    // before the fraction is copied into the format, and one "F" is added per
                    // fraction digit. So "12:30:45,123" is parsed with "HH:mm:ss,FFF".
                    if (chars.Length > 3)
                    {
                        string pattern = "HH:mm:ss";
                        int indexofms = process.LastIndexOf(chars[3]);
                        int charindex = indexofms - 1;
                        pattern += process[charindex];
                        for (int i = 0; i < chars[3].Length; i++)
                        {
                            pattern += "F";
                        }
                        if (!DateTime.TryParseExact(process, pattern, null, DateTimeStyles.None, out time))
                        {
                            Debugger.Break();
                        }

                    }
                    else if (!DateTime.TryParse(process, out time))
                    {
                        Debugger.Break();
                    }
                }
            }
            DateTime? result = default(DateTime?);
            // Without a parsed date the result is null, even when a time was found. A failed time
            // parse leaves time at MinValue, so the date is returned on its own.
            if (date != DateTime.MinValue)
            {
                result = new DateTime?(date);
                matchresult = datestring;
                if (time != DateTime.MinValue)
                {
                    // Only the hour, minute, second and millisecond are taken from time, so the
                    // date part that parsing fills into time plays no role.
                    DateTime date2 = date.AddHours(time.Hour);
                    date2 = date2.AddMinutes(time.Minute);
                    date2 = date2.AddSeconds(time.Second);
                    result = new DateTime?(date2.AddMilliseconds(time.Millisecond));
                    matchresult = datestring + " " + timestring;
                    // The joined text is found in the input only when the date and the time are
                    // separated there by exactly one space.
                    if (!inputline.Contains(matchresult))
                    {
                        Debugger.Break();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// "a=b" with splitter "=" gives "b". Both "a=b=c" and an input with no splitter give "",
        /// because only a split into exactly two parts counts.
        /// </summary>
        internal static string Split(string inputline, string[] splitter, StringSplitOptions options = StringSplitOptions.None)
        {
            string[] split = inputline.Split(splitter, options);
            if (split.Length == 2)
            {
                return split[1];
            }
            return "";
        }


        /// <summary>
        /// An empty right-hand part, including any input that does not split in two, gives
        /// default(T) without matching.
        /// </summary>
        public static T SplitAndFindParse<T>(string inputline, string[] splitter, string pattern, CultureInfo culture = null)
        {
            string input = Split(inputline, splitter);
            if (!string.IsNullOrEmpty(input))
            {
                return FindParse<T>(input, pattern, culture);
            }
            return default(T);
        }


        /// <summary>
        /// Same as the overload above, but the pattern comes from TypePatterns for T.
        /// </summary>
        public static T SplitAndFindParse<T>(string inputline, string[] splitter, CultureInfo culture = null)
        {
            string input = Split(inputline, splitter);
            if (!string.IsNullOrEmpty(input))
            {
                return FindParse<T>(input, culture);
            }
            return default(T);
        }



        static string FindPattern(Type type)
        {
            if (TypePatterns.ContainsKey(type))
            {
                return TypePatterns[type];
            }
            else
            {
                Debugger.Break();
                return "";
            }
        }
    }
}
