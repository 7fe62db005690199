/*
 * Maps int keys to Decimal values for the section whose header line is exactly [Lvk/C], the key
 * that TTL.ReadString uses to find this type.
 */
using System;
using System.Collections.Generic;

namespace Photometry.Distribution.IO.Formats
{
    class LvkC : TechnoteamClass
    {
        /// <summary>
        /// Data starts as null, and the setter replaces the whole dictionary.
        /// </summary>
        private Dictionary<int, Decimal> _data;
        public Dictionary<int, Decimal> Data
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

        public override string IdentificationString
        {
            get
            {
                return "[Lvk/C]";
            }
        }
    }
}
