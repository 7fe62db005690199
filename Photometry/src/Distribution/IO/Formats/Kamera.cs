/*
 * Groups two strings and two numbers for one TechnoteamClass-derived section; every property
 * passes straight through to its field.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Kamera : TechnoteamClass
    {
        /// <summary>
        /// Both string fields start as null until they are assigned.
        /// </summary>
        private String _neutralglasfilter;
        /// <summary>
        /// Transmission is a Double while Integrationszeit is a Decimal, so the two keep different
        /// precision and rounding; neither value is range-checked.
        /// </summary>
        private Double _transmission;
        private Decimal _integrationszeit;
        private String _filterradfilter;

        public String Neutralglasfilter
        {
            get
            {
                return this._neutralglasfilter;
            }
            set
            {
                this._neutralglasfilter = value;
            }
        }

        public Double Transmission
        {
            get
            {
                return this._transmission;
            }
            set
            {
                this._transmission = value;
            }
        }

        public Decimal Integrationszeit
        {
            get
            {
                return this._integrationszeit;
            }
            set
            {
                this._integrationszeit = value;
            }
        }

        public String Filterradfilter
        {
            get
            {
                return this._filterradfilter;
            }
            set
            {
                this._filterradfilter = value;
            }
        }
    }
}
