using System;

namespace Photometry.Distribution
{
    /// <summary>
    /// Range of an angle in a list: it reaches half way to the previous and the next angle.
    /// </summary>
    public class AngleRange
    {
        public double Center { get; private set; }
        public double Lower { get; private set; }
        public double Upper { get; private set; }
        public int Index { get; private set; }
        public int PreviousIndex { get; private set; }
        public int NextIndex { get; private set; }

        public AngleRange(double center, double previous, double next, int index, int previousIndex, int nextIndex)
        {
            Center = center;
            Lower = (previous + center) / 2.0;
            Upper = (center + next) / 2.0;
            Index = index;
            PreviousIndex = previousIndex;
            NextIndex = nextIndex;
        }

        /// <summary>
        /// The angle is also taken one full turn lower and higher, so a range that carries the
        /// wrap of a circular list holds e.g. 350 as -10.
        /// </summary>
        public bool IsInRange(double angle, bool inclusive)
        {
            foreach (double a in new double[] { angle, angle - 360.0, angle + 360.0 })
            {
                if (inclusive ? (a >= Lower && a <= Upper) : (a > Lower && a < Upper))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
