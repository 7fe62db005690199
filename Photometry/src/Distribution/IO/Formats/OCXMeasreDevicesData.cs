/*
 * Holds one int, Number, behind a plain property; it does not derive from TechnoteamClass, so
 * TTL.ReadString never registers it.
 */
namespace Photometry.Distribution.IO.Formats
{
    class OCXMeasreDevicesData
    {
        private int _number;
        public int Number
        {
            get
            {
                return this._number;
            }
            set
            {
                this._number = value;
            }
        }
    }
}
