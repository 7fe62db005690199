/*
 * Holds eighteen values for one TechnoteamClass-derived section: Decimals, ints and one string,
 * each behind a property that only reads or writes its backing field. Lvk does not override
 * IdentificationString, so TTL.ReadString registers it under whatever TechnoteamClass returns. It
 * is registered only if that key is not already taken by another direct subclass found earlier.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    class Lvk : TechnoteamClass
    {
        /// <summary>
        /// Kameralichtstrom and Lichtstrom are separate Decimals, and neither is derived from the
        /// other.
        /// </summary>
        private Decimal _kameralichtstrom;
        private Decimal _lichtstrom;
        /// <summary>
        /// Mc, Dc and Ng are ints and Dg is a Decimal; each is stored exactly as given, with 0 as
        /// its default.
        /// </summary>
        private int _mc;
        private int _dc;
        private int _ng;
        private Decimal _dg;
        /// <summary>
        /// Scanmode is a raw int, and no set of allowed values is checked here.
        /// </summary>
        private int _scanmode;
        /// <summary>
        /// IsCameraMeasurement is an int rather than a bool, so any integer is accepted, not just 0
        /// and 1.
        /// </summary>
        private int _iscamerameasurement;
        /// <summary>
        /// The four Idx fields are independent ints. Nothing keeps PhiMinIdx at or below PhiMaxIdx,
        /// or ThetaMinIdx at or below ThetaMaxIdx, and nothing ties them to the length of any
        /// array.
        /// </summary>
        private int _phiminidx;
        private int _phimaxidx;
        private int _thetaminidx;
        private int _thetamaxidx;
        /// <summary>
        /// SmoothDefault and SmoothUser are separate settings: the first is a Decimal and the
        /// second an int, and each has its own sigma or width values.
        /// </summary>
        private Decimal _smoothdefault;
        /// <summary>
        /// The property that exposes this field is named SmoothDefaultSigma.
        /// </summary>
        private Decimal _smoothsigma;
        private int _smoothuser;
        /// <summary>
        /// The user widths for phi and theta are independent Decimals and have no link to the value
        /// of SmoothUser.
        /// </summary>
        private Decimal _smoothuserphicwidth;
        private Decimal _smoothuserthetacwidth;
        /// <summary>
        /// Remark starts as null.
        /// </summary>
        private String _remark;

        public Decimal Kameralichtstrom
        {
            get
            {
                return this._kameralichtstrom;
            }
            set
            {
                this._kameralichtstrom = value;
            }
        }

        public Decimal Lichtstrom
        {
            get
            {
                return this._lichtstrom;
            }
            set
            {
                this._lichtstrom = value;
            }
        }

        public int Mc
        {
            get
            {
                return this._mc;
            }
            set
            {
                this._mc = value;
            }
        }

        public int Dc
        {
            get
            {
                return this._dc;
            }
            set
            {
                this._dc = value;
            }
        }

        public int Ng
        {
            get
            {
                return this._ng;
            }
            set
            {
                this._ng = value;
            }
        }

        public Decimal Dg
        {
            get
            {
                return this._dg;
            }
            set
            {
                this._dg = value;
            }
        }

        public int Scanmode
        {
            get
            {
                return this._scanmode;
            }
            set
            {
                this._scanmode = value;
            }
        }

        public int IsCameraMeasurement
        {
            get
            {
                return this._iscamerameasurement;
            }
            set
            {
                this._iscamerameasurement = value;
            }
        }

        public int PhiMinIdx
        {
            get
            {
                return this._phiminidx;
            }
            set
            {
                this._phiminidx = value;
            }
        }

        public int PhiMaxIdx
        {
            get
            {
                return this._phimaxidx;
            }
            set
            {
                this._phimaxidx = value;
            }
        }

        public int ThetaMinIdx
        {
            get
            {
                return this._thetaminidx;
            }
            set
            {
                this._thetaminidx = value;
            }
        }

        public int ThetaMaxIdx
        {
            get
            {
                return this._thetamaxidx;
            }
            set
            {
                this._thetamaxidx = value;
            }
        }

        public Decimal SmoothDefault
        {
            get
            {
                return this._smoothdefault;
            }
            set
            {
                this._smoothdefault = value;
            }
        }

        public Decimal SmoothDefaultSigma
        {
            get
            {
                return this._smoothsigma;
            }
            set
            {
                this._smoothsigma = value;
            }
        }

        public int SmoothUser
        {
            get
            {
                return this._smoothuser;
            }
            set
            {
                this._smoothuser = value;
            }
        }

        public Decimal SmoothUserPhiCWidth
        {
            get
            {
                return this._smoothuserphicwidth;
            }
            set
            {
                this._smoothuserphicwidth = value;
            }
        }

        public Decimal SmoothUserThetaCWidth
        {
            get
            {
                return this._smoothuserthetacwidth;
            }
            set
            {
                this._smoothuserthetacwidth = value;
            }
        }

        public String Remark
        {
            get
            {
                return this._remark;
            }
            set
            {
                this._remark = value;
            }
        }
    }
}
