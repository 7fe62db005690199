/*
 * Attaches an IESKeyword to a property, so reflection finds the keyword text and its metadata, and
 * each constructor builds a new IESKeyword. With no AttributeUsage declared, the language default
 * allows one per element, matching IESHandler's Single() lookup.
 */
using System;
using Photometry.Distribution.IO.Formats;

namespace Photometry.Distribution.IO.Formats
{
    public class IESKeywordAttribute : Attribute
    {
        /// <summary>
        /// keyword instance 
        /// </summary>
        private IESKeyword _keyword;
        public IESKeyword Keyword { get { return _keyword; } set { _keyword = value; } }

        public IESKeywordAttribute(string keyword)
        {
            Keyword = new IESKeyword(keyword);
        }
        public IESKeywordAttribute(string keyword, IESKeywordContain required)
        {
            Keyword = new IESKeyword(keyword, required);
        }
        public IESKeywordAttribute(string keyword, IESKeywordContain required, string purpose)
        {
            Keyword = new IESKeyword(keyword, required, purpose);
        }
    }

}
