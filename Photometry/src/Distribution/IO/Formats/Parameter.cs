/*
 * Keeps four Decimal readings for one TechnoteamClass-derived section, each exposed unchanged
 * through its property.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Parameter : TechnoteamClass
    {
        /// <summary>
        /// All four default to 0 and accept any Decimal, including negative values.
        /// </summary>
        private Decimal _labortemperatur;
        /// <summary>
        /// Leistung is stored independently; it is not computed from Spannung and Strom, so the
        /// three values can disagree.
        /// </summary>
        private Decimal _spannung;
        private Decimal _strom;
        private Decimal _leistung;

        public Decimal Labortemperatur
        {
            get
            {
                return this._labortemperatur;
            }
            set
            {
                this._labortemperatur = value;
            }
        }

        public Decimal Spannung
        {
            get
            {
                return this._spannung;
            }
            set
            {
                this._spannung = value;
            }
        }

        public Decimal Strom
        {
            get
            {
                return this._strom;
            }
            set
            {
                this._strom = value;
            }
        }

        public Decimal Leistung
        {
            get
            {
                return this._leistung;
            }
            set
            {
                this._leistung = value;
            }
        }
    }
}
