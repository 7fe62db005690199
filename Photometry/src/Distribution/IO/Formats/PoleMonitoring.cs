/*
 * Keeps a Count and three parallel lists, Time, Phi and PoleVal, as one TechnoteamClass-derived
 * record.
 */
using System;
using System.Collections.Generic;

namespace Photometry.Distribution.IO.Formats
{
    class PoleMonitoring : TechnoteamClass
    {
        /// <summary>
        /// Count is stored separately and is not read from the lists, so it may differ from their
        /// lengths; the lists themselves are not kept equal in length either.
        /// </summary>
        private int _count;
        /// <summary>
        /// All three lists are null until they are assigned.
        /// </summary>
        private List<DateTime> _time;
        private List<Decimal> _phi;
        private List<int> _poleval;

        public int Count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }

        public List<DateTime> Time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }

        public List<Decimal> Phi
        {
            get
            {
                return this._phi;
            }
            set
            {
                this._phi = value;
            }
        }

        public List<int> PoleVal
        {
            get
            {
                return this._poleval;
            }
            set
            {
                this._poleval = value;
            }
        }
    }
}
