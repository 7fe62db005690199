/*
 * Base for positional line parsers: Split cuts a line on IES.iesdelimiters and drops empty tokens,
 * and each subclass reports LineLength.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    public abstract class IESFieldHandler
    {
        public string[] Split(string tosplit)
        {
            var parts =tosplit.Split(IES.iesdelimiters, StringSplitOptions.RemoveEmptyEntries);
            return parts;
        }
        public abstract int LineLength { get; }
    }

}
