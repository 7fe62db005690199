/*
 * Stores two ints, Bildanzahl and Strahlenanzahl, for one TechnoteamClass-derived section.
 */
namespace Photometry.Distribution.IO.Formats
{
    class Strahlen : TechnoteamClass
    {
        /// <summary>
        /// Both start at 0 and accept any integer, including negative ones, and neither is checked
        /// against the other.
        /// </summary>
        private int _bildanzahl;
        private int _strahlenanzahl;

        public int Bildanzahl
        {
            get
            {
                return this._bildanzahl;
            }
            set
            {
                this._bildanzahl = value;
            }
        }

        public int Strahlenanzahl
        {
            get
            {
                return this._strahlenanzahl;
            }
            set
            {
                this._strahlenanzahl = value;
            }
        }
    }
}
