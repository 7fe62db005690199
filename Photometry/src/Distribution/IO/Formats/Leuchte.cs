/*
 * Holds two strings, Typ and Nummer, for one TechnoteamClass-derived section; both start as null
 * and are stored exactly as set.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Leuchte : TechnoteamClass
    {
        private String _typ;
        private String _nummer;

        public String Typ
        {
            get
            {
                return this._typ;
            }
            set
            {
                this._typ = value;
            }
        }

        public String Nummer
        {
            get
            {
                return this._nummer;
            }
            set
            {
                this._nummer = value;
            }
        }
    }
}
