/*
 * A plain value type with settable X and Y dimensions, a room index and the doubles Fgl1 to Fgl4.
 */
namespace Photometry.Glare
{
    public struct GeometricFactorsData
    {
        public int XDimension { get; set; }

        public int YDimension { get; set; }

        public double RoomIndex { get; set; }

        public double Fgl1 { get; set; }

        public double Fgl2 { get; set; }

        public double Fgl3 { get; set; }

        public double Fgl4 { get; set; }
    }
}
