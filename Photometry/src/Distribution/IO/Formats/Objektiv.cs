/*
 * Stores two strings and two Decimals for one TechnoteamClass-derived section; each property reads
 * or writes its field without checks.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Objektiv : TechnoteamClass
    {
        /// <summary>
        /// Typ and Nummer start as null.
        /// </summary>
        private String _typ;
        private String _nummer;
        /// <summary>
        /// Brennweite and AngleY are Decimals that default to 0, and no unit or range is enforced
        /// on them.
        /// </summary>
        private Decimal _brennweite;
        private Decimal _angley;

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

        public Decimal Brennweite
        {
            get
            {
                return this._brennweite;
            }
            set
            {
                this._brennweite = value;
            }
        }

        public Decimal AngleY
        {
            get
            {
                return this._angley;
            }
            set
            {
                this._angley = value;
            }
        }
    }
}
