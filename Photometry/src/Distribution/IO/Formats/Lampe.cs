/*
 * Keeps a count, a Decimal total, a text field and one group of values whose names end in 0, all
 * as a TechnoteamClass-derived record with unchecked properties.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Lampe : TechnoteamClass
    {
        /// <summary>
        /// Anzahl is stored independently of the single Typ0/Nummer0/Leistung0/Lichtstrom0 group;
        /// the class has no collection, so it has room for only that one group whatever the count.
        /// </summary>
        private int _anzahl;
        /// <summary>
        /// Gesamtlichtstrom is not computed from Lichtstrom0 or from Anzahl; whatever value is set
        /// is returned unchanged.
        /// </summary>
        private Decimal _gesamtlichtstrom;
        private String _bearbeiten;
        /// <summary>
        /// The strings default to null and the Decimal values to 0 until they are assigned.
        /// </summary>
        private String _typ0;
        private String _nummer0;
        private Decimal _leistung0;
        private Decimal _lichtstrom0;

        public int Anzahl
        {
            get
            {
                return this._anzahl;
            }
            set
            {
                this._anzahl = value;
            }
        }

        public Decimal Gesamtlichtstrom
        {
            get
            {
                return this._gesamtlichtstrom;
            }
            set
            {
                this._gesamtlichtstrom = value;
            }
        }

        public String Bearbeiten
        {
            get
            {
                return this._bearbeiten;
            }
            set
            {
                this._bearbeiten = value;
            }
        }

        public String Typ0
        {
            get
            {
                return this._typ0;
            }
            set
            {
                this._typ0 = value;
            }
        }

        public String Nummer0
        {
            get
            {
                return this._nummer0;
            }
            set
            {
                this._nummer0 = value;
            }
        }

        public Decimal Leistung0
        {
            get
            {
                return this._leistung0;
            }
            set
            {
                this._leistung0 = value;
            }
        }

        public Decimal Lichtstrom0
        {
            get
            {
                return this._lichtstrom0;
            }
            set
            {
                this._lichtstrom0 = value;
            }
        }
    }
}
