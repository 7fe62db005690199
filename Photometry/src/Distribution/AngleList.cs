/*
 * Holds a list of angles, each rounded to seven decimals, and answers lookups on it: the bounds,
 * the step size and whether the steps are equal, the index of the angle or range holding a value,
 * and the angles around a value. Derived data is built lazily on first read and cached: the
 * AngleRange list, the equidistance flag with its step, and a list padded by one turn on each
 * side. Only the range list is ever rebuilt, and only when the angle count changes. GetIndex and
 * GetNeighbourAngles return -1 or null for values outside Min to Max, and otherwise go through
 * AngleRanges. CircularAngleList overrides Min, Max and AngleRanges so that these work on a full
 * circle.
 */
using System;
using Photometry.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Photometry.Distribution
{
    public class AngleList
    {
        /// <summary>
        /// Angles are kept in the order given. Code that edits this list directly skips the
        /// rounding the constructors apply.
        /// </summary>
        public List<double> Angles { get; private set; } = new List<double>();
        /// <summary>
        /// The cached range list and the Angles.Count it was built for; the -1 forces a build on
        /// the first read.
        /// </summary>
        private List<AngleRange> _angleRanges;
        private int rangecalccount = -1;
        /// <summary>
        /// Null and -1 until CalcResolution first runs; both are then kept for the life of the
        /// object, even if Angles changes.
        /// </summary>
        private bool? _equidistant;
        private double _stepsize = -1;
        /// <summary>
        /// One AngleRange per angle, in list order, with the constructor taking a centre, its two
        /// neighbours and their indices. Interior entries come from GenerateAngleRanges, and the
        /// two ends are added here with the end angle standing as its own outer neighbour. So 0,
        /// 10, 20 gives ranges built from (0, 0, 10), (10, 0, 20) and (20, 10, 20). At least two
        /// angles are needed because Angles[1] is read.
        /// </summary>
        public virtual List<AngleRange> AngleRanges
        {
            get
            {
                // The count check catches angles added or removed after the first read.
                if (_angleRanges == null || rangecalccount != Angles.Count)
                {
                    _angleRanges = GenerateAngleRanges(Angles.ToArray());
                    _angleRanges.Insert(0, new AngleRange(Angles[0], Angles[0], Angles[1], 0, 0, 1));
                    _angleRanges.Add(new AngleRange(Angles[Angles.Count - 1], Angles[Angles.Count - 2], Angles[Angles.Count - 1], Angles.Count - 1, Angles.Count - 2, Angles.Count - 1));
                    rangecalccount = Angles.Count;
                }
                return _angleRanges;
            }
        }

        /// <summary>
        /// Builds a range for each interior value, paired with its two neighbours and their
        /// indices. An array shorter than three gives an empty list, so the caller adds the first
        /// and last entries, as AngleRanges does.
        /// </summary>
        public static List<AngleRange> GenerateAngleRanges(Double[] values)
        {
            List<AngleRange> ranges = new List<AngleRange>();
            for (int i = 1; i < values.Length - 1; i++)
            {
                AngleRange cr = new AngleRange(values[i], values[i - 1], values[i + 1], i, i - 1, i + 1);
                ranges.Add(cr);
            }
            return ranges;
        }

        public virtual double this[int index]
        {
            get
            {
                return Angles[index];
            }
        }

        public int Count
        {
            get
            {
                return Angles.Count;
            }
        }

        /// <summary>
        /// Scans the whole list on each call, so unsorted angles still give the right bound.
        /// </summary>
        public virtual double Min
        {
            get
            {
                return Angles.Min();
            }
        }

        public virtual double Max
        {
            get
            {
                return Angles.Max();
            }
        }

        /// <summary>
        /// The midpoint of the extremes, not the average of the values: 0, 10, 90 gives 45.
        /// </summary>
        public double Mean
        {
            get
            {
                return (Max + Min) / 2;
            }
        }

        /// <summary>
        /// Maps each angle into [0, 180]; an UpDown flip first takes 180 minus the angle, so 30
        /// becomes 150, 0 becomes 180 and 180 becomes 0.
        /// </summary>
        internal AngleList Flip(FlipTypes flipaxis, bool sort = true)
        {
            List<double> anglelist = new List<double>();
            for (int i = 0; i < Angles.Count; i++)
            {
                double angle = Angles[i];
                // Flip types other than UpDown skip the mirror and only pass through the wrapping
                // below.
                if (flipaxis == FlipTypes.UpDown)
                {
                    angle = 180 - Angles[i];
                }
                // Values above 180 lose half turns, so 200 becomes 20; exactly 180 stays as it is.
                while (angle > 180)
                {
                    angle -= 180;
                }
                // Negative values gain half turns: -30 becomes 150.
                for (; angle < 0; angle += 180)
                { }
                anglelist.Add(angle);
            }
            if (sort)
            {
                anglelist.Sort();
            }
            // The new list goes through the rounding constructor, including its check for a last
            // angle one turn above the first.
            return new AngleList(anglelist);
        }

        public bool Equidistant
        {
            get
            {
                // CalcResolution also writes _stepsize through its out parameter, so the first
                // read of either property fills both.
                if (!_equidistant.HasValue)
                    _equidistant = CalcResolution(Angles, out _stepsize);

                return _equidistant.Value;
            }
            private set { _equidistant = value; }
        }

        public double StepSize
        {
            get
            {
                // -1 marks an unset step; this call also sets the equidistant flag.
                if (_stepsize == -1)
                    Equidistant = CalcResolution(Angles, out _stepsize);
                return _stepsize;
            }
        }

        /// <summary>
        /// Compares consecutive gaps exactly as doubles and returns whether they are all equal; the
        /// out step is the smallest gap. For 0, 10, 15, 30 the gaps are 10, 5 and 15, so the result
        /// is false with step 5. An empty list gives an array length of -1 and throws.
        /// </summary>
        private static bool CalcResolution(List<double> angles, out double stepsize)
        {
            bool equidistant = true;
            stepsize = -1;
            double[] stepsizes = new double[angles.Count - 1];
            for (int i = 0; i < stepsizes.Length; i++)
            {
                stepsizes[i] = angles[i + 1] - angles[i];
                if (i == 0)
                {
                    stepsize = stepsizes[i];
                }
                else
                {
                    if (stepsize != stepsizes[i])
                    {
                        equidistant = false;
                    }
                    stepsize = Math.Min(stepsize, stepsizes[i]);
                }
            }
            // With one angle there is no gap, so 15 is used as the step and the list counts as
            // equidistant.
            if (angles.Count == 1)
            {
                stepsize = 15;
            }
            return equidistant;
        }

        /// <summary>
        /// The number of decimal places the array and list constructors round each angle to.
        /// </summary>
        public const int roundlength = 7;

        public AngleList()
        {
        }

        /// <summary>
        /// Rounds the caller's array in place before copying it, so the caller sees the rounded
        /// values afterwards. An empty array fails at Last().
        /// </summary>
        public AngleList(double[] angles)
        {
            for (int i = 0; i < angles.Length; i++)
            {
                angles[i] = Math.Round(angles[i], roundlength);
            }
            Angles.AddRange(angles);
            // Rejects a list whose last angle repeats the first one turn later, such as 0 to 360.
            if (Angles.Last() == Angles.First() + 360)
            {
                throw new ArgumentOutOfRangeException("this.Angles.Last() == this.Angles.First() + fullcircle");
            }
        }

        /// <summary>
        /// Like the array constructor, this writes the rounded values back into the caller's list.
        /// </summary>
        public AngleList(List<double> angles)
        {
            for (int i = 0; i < angles.Count; i++)
            {
                angles[i] = Math.Round(angles[i], roundlength);
            }
            Angles.AddRange(angles);
            if (Angles.Last() == Angles.First() + 360)
            {
                throw new ArgumentOutOfRangeException("this.Angles.Last() == this.Angles.First() + fullcircle");
            }
        }

        /// <summary>
        /// Steps from 'from' by 'resolution' while below 'to', so the last value is the first one
        /// that reaches or passes 'to': 0, 100, 30 gives 0, 30, 60, 90, 120. Values go through
        /// RoundToDoublePrecision rather than roundlength. With 0, 360, 15 the list ends at 360,
        /// which the check below rejects.
        /// </summary>
        public AngleList(double from, double to, double resolution)
        {
            double x = from;
            MathHelper.RoundToDoublePrecision(ref x);
            Angles.Add(x);
            while (x < to)
            {
                x += resolution;
                MathHelper.RoundToDoublePrecision(ref x);
                Angles.Add(x);
            }
            if (Angles.Last() == Angles.First() + 360)
            {
                throw new ArgumentOutOfRangeException("this.Angles.Last() == this.Angles.First() + fullcircle");
            }
        }

        public double[] AngleArray()
        {
            return Angles.ToArray();
        }

        /// <summary>
        /// Casts each double to decimal, keeping the order.
        /// </summary>
        public decimal[] AngleArrayDecimal()
        {
            List<decimal> dec = new List<decimal>();
            foreach (double d in Angles)
            {
                dec.Add((decimal)d);
            }
            return dec.ToArray();
        }

        public Dictionary<double, int> indexdict;
        private List<double> _extendedList;
        /// <summary>
        /// Built once on the first read through BuildExtendedList and not rebuilt when Angles
        /// changes.
        /// </summary>
        public List<double> ExtendedList
        {
            get
            {
                if (_extendedList == null)
                    _extendedList = BuildExtendedList();
                return _extendedList;
            }
            private set { _extendedList = value; }
        }

        /// <summary>
        /// Pads the angles with a full copy on each side, giving three times Count values. A
        /// derived class can pad a different list, as CircularAngleList does with FullAngles.
        /// </summary>
        public virtual List<double> BuildExtendedList()
        {
            List<double> angles = this.Angles;
            if ((angles == null) || (angles.Count == 0))
            {
                throw new ArgumentOutOfRangeException("Angles List==0");
            }
            return this.ExtendAngleList(angles, angles.Count);
        }

        /// <summary>
        /// Pass i puts angles[-i], wrapped into range, minus 360 at the front, and angles[i-1] plus
        /// 360 at the end. For 0, 90, 180, 270 with extendcount 4 this gives -360, -270, -180, -90,
        /// 0, 90, 180, 270, 360, 450, 540, 630. Inserting at index 0 on each pass keeps the front
        /// ascending.
        /// </summary>
        public List<double> ExtendAngleList(List<double> angles, int extendcount)
        {
            List<double> list = new List<double>();
            int count = angles.Count;
            list.AddRange(angles);
            for (int i = 1; i <= extendcount; i++)
            {
                int offset = 0 - i;
                int index = offset;
                // These two loops wrap the index into the range 0 to count-1.
                while (index < 0)
                {
                    index += count;
                }
                while (index >= count)
                {
                    index -= count;
                }
                double angle = angles[index];
                if (offset < 0)
                {
                    angle -= 360;
                }
                list.Insert(0, angle);

                offset = (i - 1);
                index = offset;
                while (index < 0)
                {
                    index += count;
                }
                while (index >= count)
                {
                    index -= count;
                }
                angle = angles[index];
                if (offset >= 0)
                {
                    angle += 360;
                }
                list.Add(angle);
            }
            return list;
        }

        /// <summary>
        /// True when the span Max-Min is a whole number of steps. A span of 90 with 15 gives 6, so
        /// true; with 20 it gives 4.5, so false. A zero step gives infinity or NaN, and so false.
        /// </summary>
        public bool IsValidDelta(double newdelta)
        {
            if ((Max - Min) / newdelta % 1 == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each angle through GetIndex; angles outside the bounds keep -1.
        /// </summary>
        public virtual int[] GetIndizes(double[] angles)
        {
            int[] hi = new int[angles.Length];
            for (int i = 0; i < hi.Length; i++)
            {
                hi[i] = GetIndex(angles[i]);
            }
            return hi;
        }

        /// <summary>
        /// Returns the start of the segment at or to the left of t, so the array must be sorted
        /// ascending. On a miss, BinarySearch gives the complement of the insertion point, and one
        /// less than that point is the last element below t. The clamp keeps a right neighbour: for
        /// 0, 10, 20, 30, t = 15 gives 1, t = 30 gives 2 and t = -5 gives 0. A one-element array
        /// gives -1.
        /// </summary>
        public static int LeftSegmentIndex(double[] array, double t)
        {
            var index = Array.BinarySearch(array, t);
            if (index < 0)
                index = ~index - 1;
            return Math.Min(Math.Max(index, 0), array.Length - 2);
        }

        /// <summary>
        /// Returns (Center, index) pairs from AngleRanges, starting at the segment to the left of
        /// the angle, or null outside Min to Max. Asking for one point gives that left index rather
        /// than the nearest one; asking for two gives it and the next.
        /// </summary>
        public virtual Tuple<double, int>[] GetNeighbourAngles(double angle, int count = 2)
        {
            Tuple<double, int>[] points = null;
            if (angle < Min || angle > Max)
            {
                return null;
            }
            int index = LeftSegmentIndex(Angles.ToArray(), angle);
            if (count == 1)
            {
                points = new Tuple<double, int>[] { new Tuple<double, int>(AngleRanges[index].Center, index) };
            }
            else if (count == 2)
            {
                if (index >= Count)
                {
                    points = new Tuple<double, int>[] { new Tuple<double, int>(AngleRanges[index].Center, index), new Tuple<double, int>(AngleRanges[0].Center + Trigonometry.fullcircle, 0) };
                }
                else
                {
                    points = new Tuple<double, int>[] { new Tuple<double, int>(AngleRanges[index].Center, index), new Tuple<double, int>(AngleRanges[index + 1].Center, index + 1) };
                }
            }
            else
            {
                // count consecutive angles around the left point (-1, 0, +1, +2 ...), moved
                // inwards at the ends of the list instead of wrapping round.
                List<Tuple<double, int>> result = new List<Tuple<double, int>>();
                // For 10 angles, count 4 and left index 4, the window starts at 3 and covers
                // indices 3 to 6. At left index 8 the start is capped at 6, so the window ends at
                // 9.
                int start = Math.Max(Math.Min(index - (count - 1) / 2, Count - count), 0);
                for (int i2 = start; i2 < Math.Min(start + count, Count); i2++)
                {
                    result.Add(new Tuple<double, int>(AngleRanges[i2].Center, i2));
                }
                return result.ToArray();
            }
            return points;
        }

        private double[] GetNeighboursOld(double angle, int count = 2)
        {
            Stopwatch sw = Stopwatch.StartNew();
            double[] results = new double[count];
            if (angle < Min || angle > Max)
            {
                return null;
            }
            if (!double.IsNaN(angle))
            {
                try
                {
                    int id = 0;
                    if (!ExtendedList.Contains(angle))
                    {
                        for (int i = Count; i < ExtendedList.Count; i++)
                        {
                            double start = ExtendedList[i - 1];
                            double end = ExtendedList[i];
                            if (angle > start && angle < end)
                            {
                                if (Math.Abs(angle - start) < Math.Abs(angle - end))
                                {
                                    id = i - 1;
                                }
                                else
                                {
                                    id = i;
                                }
                            }
                        }
                    }
                    else
                    {
                        id = ExtendedList.IndexOf(angle);
                    }
                    var center = ExtendedList[id];
                    List<double> carr = new List<double>();
                    double diff = center;
                    double resid = angle - center;
                    carr.Add(diff);
                    int wanderstep = 1;
                    for (int i = 1; i < count; i++)
                    {
                        var pos = 0;
                        if (resid > 0)
                        {
                            pos = id + wanderstep;
                        }
                        else
                        {
                            pos = id - wanderstep;
                        }
                        var val = ExtendedList[pos];
                        resid = angle - val;
                        diff = val;
                        carr.Add(val);

                        if (i % 2 == 0)
                        {
                            wanderstep++;
                        }
                    }
                    carr.Sort();
                    results = carr.ToArray();
                }
                catch (Exception e)
                {
                    throw new Exception("Exception caught in GetNeighbourAngles", e);
                }
            }

            sw.Stop();
            return results;
        }

        private double[] GetNeighboursLINQ(double angle, int count = 2)
        {
            double[] points = null;

            double point = MinBy<double, double>(ExtendedList, x => (Math.Abs(x - angle)));
            int index = ExtendedList.IndexOf(point);

            if (count == 1)
            {
                points = new double[] { ExtendedList[index] };
            }
            else if (count == 2)
            {
                if (angle > point)
                {
                    points = new double[] { ExtendedList[index], ExtendedList[index + 1] };
                }
                else
                {
                    points = new double[] { ExtendedList[index - 1], ExtendedList[index] };
                }
            }
            else
            {
                List<int> indexes = new List<int>();
                indexes.Add(index);
                Debugger.Break();
                points = null;
            }

            return points;
        }

        /// <summary>
        /// Gets the minimum given a criteria, but here the criteria is a delegate, take a look at this for more infos http://stackoverflow.com/questions/914634/linq-related-to-the-max-or-min-record-not-the-max-or-min-value
        /// </summary>
        public static TSource MinBy<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer = null)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");
            comparer = comparer ?? Comparer<TKey>.Default;

            // A single pass keeps the first element with the smallest key. Only a strictly smaller
            // key replaces it, so ties keep the earlier element: keys |x - 15| over 10 and 20 give
            // 10. An empty sequence throws.
            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence contains no elements");
                }
                var min = sourceIterator.Current;
                var minKey = selector(min);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);
                    if (comparer.Compare(candidateProjected, minKey) < 0)
                    {
                        min = candidate;
                        minKey = candidateProjected;
                    }
                }
                return min;
            }
        }

        /// <summary>
        /// Returns -1 outside Min to Max. For equidistant lists the offset from Min is divided by
        /// the step and truncated: Min 0, step 15 and angle 22 give 1.47, so 1. Otherwise an exact
        /// match gives the first position of that value. Any other angle takes the first
        /// AngleRanges entry whose IsInRange accepts it.
        /// </summary>
        public virtual int GetIndex(double angle)
        {
            int result = -1;
            if (angle >= Min && angle <= Max)
            {
                if (Equidistant)
                {
                    result = (int)((angle - Min) / StepSize);
                }
                else
                {
                    if (Angles.Contains(angle))
                    {
                        result = Angles.IndexOf(angle);
                    }
                    else
                    {
                        for (int i = 0; i < AngleRanges.Count; i++)
                        {
                            if (AngleRanges[i].IsInRange(angle, true))
                            {
                                if (i > Angles.Count)
                                {
                                    throw new Exception("Index i with " + i.ToString() + " is way too high and this does not make sense");
                                }
                                else if (i == Angles.Count)
                                {
                                    result = 0; // fullcircle
                                    break;
                                }
                                else
                                {
                                    result = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Removes whole turns only when the angle is more than one turn away from zero. 725 gives
        /// 5, and -400 gives -40 because % keeps the sign. 360 stays 360 because the ratio is
        /// exactly 1. After one % the condition is false, so the loop body runs at most once.
        /// </summary>
        [Obsolete("this could in fact be simplified by angle %= Trigonometry.fullcircle")]
        public virtual double GetDataAngle(double angle)
        {
            for (; Math.Abs(angle / Trigonometry.fullcircle) > 1; angle %= Trigonometry.fullcircle)
            { }
            return angle;
        }

        /// <summary>
        /// Returns the same copy as AngleArray.
        /// </summary>
        internal double[] ToArray()
        {
            return this.AngleArray();
        }
    }
}
