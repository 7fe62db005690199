/*
 * A plain value type with settable X and Y dimensions, room index, luminaire count, wall area and
 * B.
 */
namespace Photometry.Glare
{
    public struct IndirectIlluminanceData
    {
        public int XDimension { get; set; }

        public int YDimension { get; set; }

        public double RoomIndex { get; set; }

        public int NumberOfLuminaires { get; set; }

        public double WallArea { get; set; }

        public double B { get; set; }
    }
}
