/*
 * Holds a single Decimal value, Messraumradius, as a TechnoteamClass-derived record; the property
 * reads and writes the field unchecked.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Hardware : TechnoteamClass
    {
        private Decimal _messraumradius;
        public Decimal Messraumradius
        {
            get
            {
                return this._messraumradius;
            }
            set
            {
                this._messraumradius = value;
            }
        }
    }
}
