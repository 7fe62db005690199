/*
 * Holds three decimal dimensions taken from one text line. The constructor splits the line with
 * the inherited Split and reads fields 7, 8 and 9 into Width, Length and Height through
 * IESHandler.GetIESFieldData.
 */
using System;

namespace Photometry.Distribution.IO.Formats
{
    public class Geometry : IESFieldHandler
    {
        //SINGLE: Geometry 7 8 9
        private Decimal _width;
        private Decimal _length;
        private Decimal _height;

        public Decimal Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public Decimal Length
        {
            get { return _length; }
            set { _length = value; }
        }
        public Decimal Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Fixed at 10 for every instance, whatever line the constructor parsed.
        /// </summary>
        public override int LineLength
        {
            get { return 10; }
        }

        public Geometry(String line)
        {
            String[] parts = Split(line);
            Width = IESHandler.GetIESFieldData<Decimal>(parts, 7);
            Length = IESHandler.GetIESFieldData<Decimal>(parts, 8);
            Height = IESHandler.GetIESFieldData<Decimal>(parts, 9);
        }
    }
}
