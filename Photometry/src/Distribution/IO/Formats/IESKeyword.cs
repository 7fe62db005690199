/*
 * Describes one header keyword: its text, whether it is required, and a purpose note. The text is
 * upper-cased with the invariant culture, so searches built from it match keywords written in
 * capitals. The constructors chain, each setting one more member, and the one-argument form leaves
 * Required at the enum's default. The class defines no equality, so callers that group keywords
 * compare the Keyword text.
 */
using System;
using Photometry.Distribution.IO.Formats;

namespace Photometry.Distribution.IO.Formats
{
    public class IESKeyword
    {
        #region Properties

        private string _keyword;
        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        private IESKeywordContain _required;
        public IESKeywordContain Required
        {
            get { return _required; }
            set { _required = value; }
        }

        private string _purpose;
        public string Purpose
        {
            get { return _purpose; }
            set { _purpose = value; }
        }
        #endregion

        public IESKeyword() { }
        public IESKeyword(string keyword) :this()
        {
            Keyword = keyword.ToUpperInvariant();
        }
        public IESKeyword(string keyword, IESKeywordContain required = IESKeywordContain.Required) : this(keyword)
        {
            this.Required = required;
        }
        public IESKeyword(string keyword, IESKeywordContain required, string purpose) :this(keyword, required)
        {
            this.Purpose = purpose;
        }
    }

}
