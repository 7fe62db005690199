/*
 * Holds one int, Messbereich, for a TechnoteamClass-derived section; it has the same shape as
 * Photometer but is a separate type.
 */
namespace Photometry.Distribution.IO.Formats
{
    class Referenzphotometer : TechnoteamClass
    {
        private int _messbereich;
        public int Messbereich
        {
            get
            {
                return this._messbereich;
            }
            set
            {
                this._messbereich = value;
            }
        }
    }
}
