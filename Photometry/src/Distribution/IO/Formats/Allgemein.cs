/*
 * Holds five values for one TechnoteamClass-derived section, each exposed by a property that reads
 * or writes its backing field with no checks.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Allgemein : TechnoteamClass
    {
        /// <summary>
        /// The strings start as null and the DateTime fields as DateTime.MinValue until they are
        /// set.
        /// </summary>
        private String _protokollnummer;
        /// <summary>
        /// Datum and Uhrzeit are kept as two separate DateTime values; nothing here combines them,
        /// so each can carry both a date part and a time part.
        /// </summary>
        private DateTime _datum;
        private DateTime _uhrzeit;
        private String _bearbeiter;
        private String _kommentar;

        public String Protokollnummer
        {
            get
            {
                return this._protokollnummer;
            }
            set
            {
                this._protokollnummer = value;
            }
        }

        public DateTime Datum
        {
            get
            {
                return this._datum;
            }
            set
            {
                this._datum = value;
            }
        }

        public DateTime Uhrzeit
        {
            get
            {
                return this._uhrzeit;
            }
            set
            {
                this._uhrzeit = value;
            }
        }

        public String Bearbeiter
        {
            get
            {
                return this._bearbeiter;
            }
            set
            {
                this._bearbeiter = value;
            }
        }

        public String Kommentar
        {
            get
            {
                return this._kommentar;
            }
            set
            {
                this._kommentar = value;
            }
        }
    }
}
