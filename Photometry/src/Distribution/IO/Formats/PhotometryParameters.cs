/*
 * Reads the angle counts, photometric type and unit type from values 3 to 6 of the first data
 * line, the same line LampParameters reads values 0 to 2 from. In IES2002 the two counts set the
 * expected line count and drive line regrouping, and the type selects the angle checks, symmetry
 * handling and coordinate system.
 */
namespace Photometry.Distribution.IO.Formats
{
    public class PhotometryParameters : IESFieldHandler
    {
        private int _numberofverticalangels;
        private int _numberofhorizontalangles;

        private PhotometryParameters.PhotometricTypes _photometrictype;
        private PhotometryParameters.UnitTypes _unitstype;


        public int NumberOfVerticalAngles { get { return _numberofverticalangels; } set { _numberofverticalangels = value; } }
        public int NumberOfHorizontalAngels { get { return _numberofhorizontalangles; } set { _numberofhorizontalangles = value; } }

        public enum PhotometricTypes : int
        {
            /// <summary>
            /// photometric type C
            /// </summary>
            C = 1,
            /// <summary>
            /// photometric type B
            /// </summary>
            B = 2,
            /// <summary>
            /// photometric type A
            /// </summary>
            A = 3,
        }
        public PhotometryParameters.PhotometricTypes PhotometricType
        {
            get { return _photometrictype; }
            set { _photometrictype = value; }
        }
        public enum UnitTypes : int
        {
            feet = 1,
            meters = 2
        }
        public UnitTypes UnitsType
        {
            get { return _unitstype; }
            set { _unitstype = value; }
        }


        #region IESFieldHandler
        public override int LineLength
        {
            get
            {
                return 10;
            }
        }
        #endregion

        public PhotometryParameters(string line) : base()
        {
            string[] strings = Split(line);
            NumberOfVerticalAngles = IESHandler.GetIESFieldData<int>(strings, 3);
            NumberOfHorizontalAngels = IESHandler.GetIESFieldData<int>(strings, 4);
            // Type and unit are plain integer casts: C is 1, B 2, A 3, feet 1 and meters 2. Any
            // other number, including 0 from a missing field, becomes an unnamed enum value that
            // matches no case in IES2002's type switches.
            PhotometricType = (PhotometryParameters.PhotometricTypes)IESHandler.GetIESFieldData<int>(strings, 5);
            UnitsType = (PhotometryParameters.UnitTypes)IESHandler.GetIESFieldData<int>(strings, 6);
        }
    }
}
