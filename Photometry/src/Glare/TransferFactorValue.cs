/*
 * A plain value type with settable X and Y dimensions and a room index, plus the doubles RC, RW,
 * RR, F_TFW, F_TWW and F_TCW.
 */
namespace Photometry.Glare
{
    public struct TransferFactorValue
    {
        public int XDimension { get; set; }

        public int YDimension { get; set; }

        public double RoomIndex { get; set; }

        public double RC { get; set; }

        public double RW { get; set; }

        public double RR { get; set; }

        public double F_TFW { get; set; }

        public double F_TWW { get; set; }

        public double F_TCW { get; set; }
    }
}
