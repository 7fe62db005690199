/*
 * Stores four integer bounds, Top, Bottom, Left and Right, as one TechnoteamClass-derived record
 * with plain get/set properties.
 */
namespace Photometry.Distribution.IO.Formats
{
    class DataSize : TechnoteamClass
    {
        /// <summary>
        /// No ordering is enforced between the pairs: Top may exceed Bottom and Left may exceed
        /// Right, and all four start at 0.
        /// </summary>
        private int _top;
        private int _bottom;
        private int _left;
        private int _right;

        public int Top
        {
            get
            {
                return this._top;
            }
            set
            {
                this._top = value;
            }
        }

        public int Bottom
        {
            get
            {
                return this._bottom;
            }
            set
            {
                this._bottom = value;
            }
        }

        public int Left
        {
            get
            {
                return this._left;
            }
            set
            {
                this._left = value;
            }
        }

        public int Right
        {
            get
            {
                return this._right;
            }
            set
            {
                this._right = value;
            }
        }
    }
}
