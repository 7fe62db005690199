/*
 * Converts between doubles and four-byte single-precision floats using BitConverter's machine byte
 * order. Writing rounds to float precision, and a failed read, such as one with fewer than four
 * bytes, returns 0.
 */
using System;
namespace Photometry.Utilities
{
    public class ConversionHelper
    {
        public static double ConvertIEEE754LittleEndian(byte[] source)
        {
            double FUNCRESULT = 0;
            try
            {
                FUNCRESULT = BitConverter.ToSingle(source, 0);
            }
            catch (Exception ex)
            {
                string debug = ex.Message;
            }
            return FUNCRESULT;
        }
        public static byte[] GetBytes_IEEE754LittleEndian(double value)
        {
            return BitConverter.GetBytes((float)value);
        }
    }
}
