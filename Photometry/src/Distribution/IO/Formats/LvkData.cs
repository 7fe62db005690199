/*
 * Holds a Decimal Basis plus a dictionary that maps each int key to a list of Decimal values, all
 * behind unchecked properties.
 */
using System;
using System.Collections.Generic;

namespace Photometry.Distribution.IO.Formats
{
    class LvkData : TechnoteamClass
    {
        private Decimal _basis;
        /// <summary>
        /// Data is null until it is set, and the lists under different keys may differ in length.
        /// </summary>
        private Dictionary<int, List<Decimal>> _data;

        public Decimal Basis
        {
            get
            {
                return this._basis;
            }
            set
            {
                this._basis = value;
            }
        }

        public Dictionary<int, List<Decimal>> Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
    }
}
