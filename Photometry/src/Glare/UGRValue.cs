/*
 * Holds one cell of a UGR table: its ceiling, wall and floor reflectance, room size, viewing
 * direction and UGR value, all publicly writable.
 */
namespace Photometry.Glare
{
    public class UGRValue
    {
        public double Rc;
        public double Rw;
        public double Rf;
        public int Width;
        public int Length;
        public ViewingDirection ViewingDirection;
        public double _ugr;
        public double UGR
        {
            get
            {
                return _ugr;
            }
            set
            {
                _ugr = value;
            }
        }
    }
}
