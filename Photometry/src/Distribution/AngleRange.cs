using System;

namespace Photometry.Distribution
{
    /// <summary>
    /// Range of an angle in a list: it reaches half way to the previous and the next angle. The
    /// indices of the three angles are passed along with them.
    /// </summary>
    public class AngleRange
    {
        private double _lower;
        private double _upper;

        private double _center;
        public double Center
        {
            get { return _center; }
        }

        public AngleRange(double center, double previous, double next, int index, int previousIndex, int nextIndex)
        {
            _center = center;
            _lower = (previous + center) / 2.0;
            _upper = (center + next) / 2.0;
        }

        /// <summary>
        /// The angle is also taken one full turn lower and higher, so a range that carries the
        /// wrap of a circular list holds e.g. 350 as -10.
        /// </summary>
        public bool IsInRange(double angle, bool inclusive)
        {
            foreach (double a in new double[] { angle, angle - 360.0, angle + 360.0 })
            {
                if (inclusive ? (a >= _lower && a <= _upper) : (a > _lower && a < _upper))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
