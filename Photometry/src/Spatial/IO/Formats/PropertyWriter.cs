/*
 * Turns a named property of any object into text of the form start + name + delimiter + value.
 * GetPropertyString reads the property by reflection while locking the owner. It then formats the
 * value with the function that CustomToStringFunctions registers for its exact runtime type, or
 * with ToString otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace Photometry.Spatial.IO.Formats
{
    public class PropertyWriter
    {
        /// <summary>
        /// Lookup is by exact runtime type, so types not listed here fall back to ToString; being
        /// public and static, callers can add or replace entries for the whole process.
        /// </summary>
        public static Dictionary<Type, Func<object, string>> CustomToStringFunctions =
            new Dictionary<Type, Func<object, string>>() {
            {typeof(double), DoubleToString},
            {typeof(decimal), DecimalToString},
            {typeof(bool), BoolToString}
            
        };
        /// <summary>
        /// Writes true as "1" and false as "0".
        /// </summary>
        public static string BoolToString(object value)
        {
            var sv = "";
            if ((bool)value == true)
            {
                sv = "1";
            }
            else
            {
                sv = "0";
            }

            return sv;
        }
        static string doubleformat = "E06";
        public static string DoubleToString(object value) {
            var sv = "";
            if (value.GetType() != typeof(double))
            {
                Debugger.Break();
            }
            else
            {
                // "E06" gives six decimals, so 1234.5 becomes "1.234500E+003", lowered to
                // "1.234500e+003"; replacing commas gives a dot separator under cultures that use
                // a decimal comma.
                sv = ((double)value).ToString(doubleformat).ToLower().Replace(",", ".");
            }
            return sv;
        }
        static string decimalformat = "E15";
        public static string DecimalToString(object value)
        {
            var sv = "";
            if (value.GetType() != typeof(decimal))
            {
                Debugger.Break();
            }
            else
            {
                // Same scheme as doubles but with fifteen decimals.
                sv = ((decimal)value).ToString(decimalformat).ToLower().Replace(",", ".");
            }
            return sv;
        }
        public static string GetPropertyString(object owner, string propertyname, string delimiter = "=", string start="")
        {
            var rs = "";
            object value = null;
            try
            {
                // Only the property read happens under the lock on owner; formatting runs after
                // the lock is released.
                lock (owner)
                {
                    // GetDeclaredProperty only finds properties declared on the runtime type
                    // itself.
                    var info = owner.GetType().GetTypeInfo().GetDeclaredProperty(propertyname);
                    if (info != null)
                    {
                        value = info.GetValue(owner);
                    }
                    else
                    {
                        System.Diagnostics.Debugger.Break();

                    }
                }
                if (value != null)
                {
                    Type t = value.GetType();

                    if (value != null)
                    {

                        if (CustomToStringFunctions.ContainsKey(t))
                        {
                            rs = CustomToStringFunctions[t](value);

                        }
                        else
                        { rs = value.ToString(); }


                    }
                }
            }
            catch(Exception)
            {
            }
            // Any exception above leaves rs empty, so a Width of 2.0 gives "Width=2.000000e+000"
            // and a failed read gives "Width=".
            return start + propertyname + delimiter + rs;
        }
    }
}
