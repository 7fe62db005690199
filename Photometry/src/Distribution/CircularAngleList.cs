/*
 * Treats the angles as planes around a 360 degree circle: the stored list may hold only the part a
 * symmetry needs, and FullAngles rebuilds the whole turn from it. The symmetry is either detected
 * from the first and last stored angle or given by the caller, and setting it recomputes
 * FullAngles. A constructor given a symmetry that differs from the detected one first cuts the
 * stored angles down with SimplifyAngles. Min, Max, the indexer, AngleRanges, GetIndex,
 * GetNeighbourAngles and BuildExtendedList work on FullAngles and wrap at 360. Count, Equidistant
 * and StepSize still come from the stored angles.
 */
using MathNet.Numerics;
using Photometry.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Photometry.Distribution
{
    public class CircularAngleList : AngleList
    {
        /// <summary>
        /// Null until the property is first read or set; the getter then analyses the stored
        /// angles.
        /// </summary>
        private Symmetries? _symmetry;
        private List<double> _fullAngles;
        public Symmetries Symmetry
        {
            get
            {
                if (_symmetry == null)
                {
                    // The field is assigned before ManageSymmetry runs because ManageSymmetry
                    // reads the Symmetry property. With the field still null, that read would land
                    // back in this getter.
                    _symmetry = AnalyzeSymmetry(Angles.ToArray());
                    FullAngles = ManageSymmetry(Angles, (Symmetries)_symmetry, rotationalcirculardelta);
                }
                return (Symmetries)_symmetry;
            }
            set
            {
                // Only a changed value rebuilds FullAngles; assigning the same symmetry keeps the
                // cached list.
                if (_symmetry != value)
                {
                    _symmetry = value;
                    FullAngles = ManageSymmetry(Angles, Symmetry, rotationalcirculardelta);
                }
            }
        }

        /// <summary>
        /// This hides rather than overrides the base Flip, so a call through an AngleList reference
        /// runs the 0 to 180 version. LeftRight maps a to 360 - a and C90_C270 maps a to 180 - a;
        /// each value is then wrapped into the range from 0 up to 360. So LeftRight turns 90 into
        /// 270, and C90_C270 turns 270 into 270 and 0 into 180. Other flip types only wrap.
        /// </summary>
        internal CircularAngleList Flip(FlipTypes flipaxis, bool sort = true)
        {
            List<double> anglelist = new List<double>();
            for (int i = 0; i < Angles.Count; i++)
            {
                double angle = Angles[i];
                if (flipaxis == FlipTypes.LeftRight)
                {
                    angle = 360 - Angles[i];
                }
                else if (flipaxis == FlipTypes.C90_C270)
                {
                    angle = 180 - Angles[i];
                }
                while (angle >= 360)
                {
                    angle -= 360;
                }
                for (; angle < 0; angle += 360)
                { }
                anglelist.Add(angle);
            }
            if (sort)
            {
                anglelist.Sort();
            }
            return new CircularAngleList(anglelist);
        }

        /// <summary>
        /// Widens the stored angles toward 360 with the step set by the symmetry, or mirrors a grid
        /// that is not equidistant; decimal steps keep 0.1 degree grids from drifting.
        /// </summary>
        private List<double> ManageSymmetry(List<double> angles, Symmetries symmetry, double rotationalcirculardelta)
        {
            List<double> temp = new List<double>();
            decimal delta = 1;
            // The switch reads the Symmetry property, not the symmetry parameter; each caller
            // passes that same value. Cases other than NoSymmetry and Rotational read angles[1],
            // so they need two stored angles.
            switch (this.Symmetry)
            {
                case Symmetries.NoSymmetry:
                    // NoSymmetry returns the stored list object itself, so FullAngles and Angles
                    // are then the same list.
                    temp = angles;
                    break;

                case Symmetries.Rotational:
                    // Starts at 0 and steps by rotationalcirculardelta from the last stored angle,
                    // up to but not including 360. One angle 0 with delta 15 gives 0, 15 and so on
                    // up to 345, which is 24 planes.
                    delta = Convert.ToDecimal(rotationalcirculardelta);
                    temp.Add(0);
                    decimal next = Convert.ToDecimal(angles.Last()) + delta;
                    while (next < Convert.ToDecimal(3600d / 10))
                    {
                        temp.Add(Convert.ToDouble(next));
                        next += delta;
                    }
                    break;

                case Symmetries.C0_C180:
                    // Keeps the stored half and carries on by its first gap until 360. For 0 to
                    // 180 by 10 this adds 190 to 350, giving 36 planes.
                    delta = Convert.ToDecimal(angles[1] - angles[0]);
                    temp.AddRange(angles);
                    next = Convert.ToDecimal(angles.Last()) + delta;
                    while (next < Convert.ToDecimal(3600d / 10))
                    {
                        temp.Add(Convert.ToDouble(next));
                        next += delta;
                    }
                    break;

                case Symmetries.C90_C270:
                    // Fills from 0 by the first gap up to the first stored angle, adds the stored
                    // angles, then carries on until 360. For 90 to 270 by 15 this gives 0 to 75,
                    // 90 to 270 and 285 to 345, which is 24 planes.
                    delta = Convert.ToDecimal(angles[1] - angles[0]);
                    decimal current = Convert.ToDecimal(0);
                    while (current < Convert.ToDecimal(angles[0]))
                    {
                        temp.Add(Convert.ToDouble(current));
                        current += delta;
                    }
                    temp.AddRange(angles);
                    next = Convert.ToDecimal(angles.Last()) + delta;
                    while (next < Convert.ToDecimal(3600d / 10))
                    {
                        temp.Add(Convert.ToDouble(next));
                        next += delta;
                    }
                    break;

                case Symmetries.C0_C180_AND_C90_C270:
                    // The same widening as C0_C180, starting from the stored quarter: 0 to 90 by
                    // 15 gives 0 to 345.
                    delta = Convert.ToDecimal(angles[1] - angles[0]);
                    temp.AddRange(angles);
                    next = Convert.ToDecimal(angles.Last()) + delta;
                    while (next < Convert.ToDecimal(3600 / 10))
                    {
                        temp.Add(Convert.ToDouble(next));
                        next += delta;
                    }
                    break;

                default:
                    break;
            }
            // A stored grid that is not equidistant is mirrored as its symmetry does; stepping on by
            // the first gap would give planes that no stored plane mirrors to.
            if (!Equidistant && this.Symmetry != Symmetries.NoSymmetry && this.Symmetry != Symmetries.Rotational)
            {
                // Each angle a adds mirror - a, and when both symmetries hold also 180 - a and 180
                // + a; all values are taken modulo 360, deduplicated and sorted. C0_C180 with 0,
                // 10, 30, 180 gives 0, 10, 30, 180, 330, 350. C90_C270 uses 540 - a, so 100 maps
                // to 80. The Equidistant flag used above is the base flag for the stored angles.
                double mirror = this.Symmetry == Symmetries.C90_C270 ? 540 : 360;
                temp = angles.Concat(angles.Select(a => mirror - a)).Concat(this.Symmetry == Symmetries.C0_C180_AND_C90_C270 ? angles.SelectMany(a => new[] { 180 - a, 180 + a }) : new double[0]).Select(a => a % 360).Distinct().OrderBy(a => a).ToList();
            }
            return temp;
        }

        /// <summary>
        /// The smallest full-circle angle, not the smallest stored one.
        /// </summary>
        public override double Min
        {
            get
            {
                return FullAngles.Min();
            }
        }

        /// <summary>
        /// A full circle starting at -180 or 0 reports its end one turn on (180 or 360) rather than
        /// its last plane. That lets angles between the last plane and the turn, such as 350 on
        /// planes 0 to 345, pass the range checks in GetIndex and GetNeighbourAngles.
        /// </summary>
        public override double Max
        {
            get
            {
                if (Min == -180)
                {
                    return 180;
                }
                else if (Min == 0)
                {
                    return 360;
                }
                else
                {
                    return FullAngles.Max();
                }
            }
        }

        /// <summary>
        /// Indices up to FullCount read the full-circle angles, as GetIndex counts them, and any
        /// index outside gives 0.
        /// </summary>
        public override double this[int index]
        {
            get
            {
                double angle = 0;
                // A negative index skips both branches and returns 0.
                if (index >= 0)
                {
                    if (index < Count)
                    {
                        angle = FullAngles[index];
                    }
                    else if (index >= 0 && index < FullCount)
                    {
                        angle = FullAngles[index];
                    }
                }
                return angle;
            }
        }

        /// <summary>
        /// Computed on the first read unless a Symmetry read or assignment has already filled it;
        /// the Symmetry getter and setter both replace it.
        /// </summary>
        public List<double> FullAngles
        {
            get
            {
                if (_fullAngles == null)
                    _fullAngles = ManageSymmetry(Angles, Symmetry, rotationalcirculardelta);
                return _fullAngles;
            }
            private set { _fullAngles = value; }
        }

        /// <summary>
        /// This cache and its count are separate from the private ones in AngleList and are built
        /// over FullAngles.
        /// </summary>
        private List<AngleRange> _angleRanges;
        /// <summary>
        /// Interior ranges come from GenerateAngleRanges over FullAngles, and the two end ranges
        /// wrap round. For planes 0 to 345 by 15, the first range is centred at 0 with neighbours
        /// -15 and 15, its left index being FullCount - 1. The last range is centred at 345 with
        /// neighbours 330 and 360, its right index being 0. At least two full-circle angles are
        /// needed.
        /// </summary>
        public override List<AngleRange> AngleRanges
        {
            get
            {
                if (_angleRanges == null || rangecalccount != FullAngles.Count)
                {
                    _angleRanges = GenerateAngleRanges(FullAngles.ToArray());

                    AngleRange first = new AngleRange(FullAngles.First(), (FullAngles.Last()) - 360, FullAngles[1], 0, FullCount - 1, 1);
                    AngleRange last = new AngleRange(FullAngles.Last(), FullAngles[FullCount - 2], (FullAngles.First()) + 360, FullCount - 1, FullCount - 2, 0);

                    _angleRanges.Insert(0, first);
                    _angleRanges.Add(last);
                    rangecalccount = FullAngles.Count;
                }
                return _angleRanges;
            }
        }
        private int rangecalccount = -1;
        /// <summary>
        /// The step used to fill a rotational circle from 0. It starts at 15, and a constructor
        /// given a symmetry that differs from the detected one replaces it with the stored step
        /// size.
        /// </summary>
        private double rotationalcirculardelta = 15;

        /// <summary>
        /// The base rounds the caller's array in place, so the symmetry is analysed on the rounded
        /// values. Without analysis here, the Symmetry getter still analyses on the first read; the
        /// flag only changes when that happens.
        /// </summary>
        public CircularAngleList(double[] angles, bool analyzesymmetry = true) : base(angles)
        {
            if (analyzesymmetry)
            {
                this.Symmetry = AnalyzeSymmetry(angles);
            }
        }

        /// <summary>
        /// The base rounds a copy and leaves the caller's list unchanged, while the symmetry is
        /// judged on a second copy holding the unrounded values.
        /// </summary>
        public CircularAngleList(List<double> angles, bool analyzesymmetry = true) : base(angles.ToArray())
        {
            if (analyzesymmetry)
            {
                this.Symmetry = AnalyzeSymmetry(angles.ToArray());
            }
        }

        /// <summary>
        /// When the detected symmetry differs from the given one, the stored angles are cut down to
        /// what the given symmetry stores: 0 to 350 by 10 with C0_C180 is detected as NoSymmetry
        /// and keeps 0 to 180. Reading StepSize first caches Equidistant and StepSize for the
        /// angles as passed, and that step also becomes the rotational fill step. Neither is
        /// recomputed after the replacement.
        /// </summary>
        public CircularAngleList(double[] angles, Symmetries symmetry, bool analyzesymmetry = true) : base(angles)
        {
            if (analyzesymmetry)
            {
                Symmetries symm = AnalyzeSymmetry(angles);
                if (symmetry != symm)
                {
                    this.rotationalcirculardelta = this.StepSize;
                    double[] simplified = SimplifyAngles(angles, symmetry);
                    this.Angles.Clear();
                    this.Angles.AddRange(simplified);
                }
                // Set after any replacement, so FullAngles is built from the simplified angles.
                this.Symmetry = symmetry;
            }
            else
            {
                this.Symmetry = symmetry;
            }
        }

        /// <summary>
        /// Fills a whole turn: from 0 with resolution 15, the range constructor runs up to 345.
        /// </summary>
        public CircularAngleList(double from, double resolution) : this(from, 360 - resolution, resolution)
        {
        }

        /// <summary>
        /// Here the loop runs while x is at most 'to', so one step past 'to' is added; a plane one
        /// turn after the start repeats the first and is left out.
        /// </summary>
        public CircularAngleList(double from, double to, double resolution)
        {
            // This constructor uses neither the roundlength rounding nor the one-turn check from
            // AngleList. With 0, 345, 15 it steps to 345, runs once more to 360 and drops that
            // value, leaving 0 to 345.
            double x = from;
            MathHelper.RoundToDoublePrecision(ref x);
            Angles.Add(x);
            while (x <= to)
            {
                x += resolution;
                MathHelper.RoundToDoublePrecision(ref x);
                if (x != from + 360)
                {
                    Angles.Add(x);
                }
            }
        }

        /// <summary>
        /// First builds a list from the full set, which rounds the caller's array in place and
        /// rejects a last angle one turn after the first. It then builds the stored list from
        /// SimplifyAngles for the given symmetry. Any exception on the way is swallowed and null is
        /// returned.
        /// </summary>
        public static CircularAngleList FromFullAngleList(double[] angles, Symmetries symmetry)
        {
            CircularAngleList output = null;
            try
            {
                CircularAngleList full = new CircularAngleList(angles);
                output = new CircularAngleList(SimplifyAngles(angles, symmetry), symmetry);
            }
            catch (Exception e)
            {
                String message = e.Message;
            }
            return output;
        }

        /// <summary>
        /// Builds the angles a symmetry needs from 0 by the first gap; 0 to 350 by 10 with C0_C180
        /// gives 0, 10 up to 180. A grid that is not equidistant keeps its own angles.
        /// </summary>
        private static double[] SimplifyAngles(double[] angles, Symmetries symmetry)
        {
            double[] simplyfiedAngles = null;
            decimal delta;
            // A single angle gives a zero gap.
            if (angles.Length == 1)
            {
                delta = 0;
            }
            else
            {
                delta = Convert.ToDecimal(angles[1]) - Convert.ToDecimal(angles[0]);
            }
            bool equidistant = true;
            // Each gap is compared with the first in decimal, so steps such as 0.1 compare as
            // equal.
            for (int i = 1; i < angles.Length; i++)
            {
                if (Convert.ToDecimal(angles[i]) - Convert.ToDecimal(angles[i - 1]) != delta)
                {
                    equidistant = false;
                }
            }
            // A grid that is not equidistant keeps its own angles in the range the symmetry stores.
            if (!equidistant && symmetry != Symmetries.Rotational)
            {
                // The bounds are 0 to 180 for C0_C180, 90 to 270 for C90_C270, 0 to 90 for both
                // together, and 0 up to but not including 360 otherwise. So 0, 10, 30, 180, 200
                // with C0_C180 keeps 0, 10, 30, 180. Rotational skips this filter and reaches the
                // switch, which keeps only 0.
                double from = symmetry == Symmetries.C90_C270 ? 90 : 0;
                double to = symmetry == Symmetries.C0_C180 ? 180 : symmetry == Symmetries.C90_C270 ? 270 : symmetry == Symmetries.C0_C180_AND_C90_C270 ? 90 : 360;
                return angles.Where(a => a >= from && a <= to && a < 360).ToArray();
            }
            try
            {
                List<double> temp = new List<double>();
                decimal current = 0;
                switch (symmetry)
                {
                    case Symmetries.NoSymmetry:
                        for (; current < Convert.ToDecimal(360d); current += delta)
                        {
                            temp.Add(Convert.ToDouble(current));
                        }
                        break;

                    case Symmetries.Rotational:
                        temp.Add(0);
                        break;

                    case Symmetries.C0_C180:
                        for (; current <= Convert.ToDecimal(180d); current += delta)
                        {
                            temp.Add(Convert.ToDouble(current));
                        }
                        break;

                    case Symmetries.C90_C270:
                        // Starts at 90 whatever the first angle is: a step of 30 gives 90, 120 and
                        // so on up to 270.
                        for (current = 90; current <= 270; current += delta)
                        {
                            temp.Add(Convert.ToDouble(current));
                        }
                        break;

                    case Symmetries.C0_C180_AND_C90_C270:
                        for (; current <= Convert.ToDecimal(90); current += delta)
                        {
                            temp.Add(Convert.ToDouble(current));
                        }
                        break;

                    default:
                        Debugger.Break();
                        break;
                }
                simplyfiedAngles = temp.ToArray();
            }
            catch (Exception e)
            {
                // An exception leaves simplyfiedAngles null, which is then returned.
                String message = e.Message;
            }
            return simplyfiedAngles;
        }

        /// <summary>
        /// Looks only at the first and last angle, not at the gaps between them. One angle gives
        /// Rotational, 0 to 90 gives both mirror symmetries, 0 to 180 gives C0_C180 and 90 to 270
        /// gives C90_C270. Anything else, such as 0 to 345, gives NoSymmetry.
        /// </summary>
        public static Symmetries AnalyzeSymmetry(double[] angles)
        {
            Symmetries symmetry = Symmetries.NoSymmetry;
            if (angles.Length == 1)
            {
                symmetry = Symmetries.Rotational;
            }
            else if (angles.First() == 0 && angles.Last() == 90)
            {
                symmetry = Symmetries.C0_C180_AND_C90_C270;
            }
            else if (angles.First() == 0 && angles.Last() == 180)
            {
                symmetry = Symmetries.C0_C180;
            }
            else if (angles.First() == 90 && angles.Last() == 270)
            {
                symmetry = Symmetries.C90_C270;
            }
            else
            {
                symmetry = Symmetries.NoSymmetry;
            }
            return symmetry;
        }

        /// <summary>
        /// The number of full-circle planes, whereas Count counts the stored angles.
        /// </summary>
        public int FullCount
        {
            get
            {
                return FullAngles.Count;
            }
        }

        /// <summary>
        /// Works like the base version on FullAngles, but the pair and the window wrap past 360
        /// instead of stopping at the ends.
        /// </summary>
        public override Tuple<double, int>[] GetNeighbourAngles(double angle, int count = 2)
        {
            Tuple<double, int>[] points = null;
            if (angle < Min || angle > Max)
            {
                return null;
            }

            int index = AngleList.LeftSegmentIndex(FullAngles.ToArray(), angle);
            // LeftSegmentIndex clamps to FullCount - 2, so an angle above the last plane, such as
            // 350 on planes 0 to 345, is moved to the last index here.
            if (angle > FullAngles.Max()) // for the last index, this will be a failsave
            {
                index = FullCount - 1;
            }
            if (count == 1)
            {
                points = new Tuple<double, int>[] { new Tuple<double, int>(AngleRanges[index].Center, index) };
            }
            else if (count == 2)
            {
                // At the last plane, the right partner is the first plane one turn on. So 350 on
                // planes 0 to 345 by 15 gives index 23 and index 0, with 360 added to the first
                // centre.
                if (index >= FullCount - 1)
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
                // count consecutive angles around the left point (-1, 0, +1, +2 ...); an index
                // wrapped round the full circle moves its angle by ±360.
                List<Tuple<double, int>> result = new List<Tuple<double, int>>();
                // With FullCount 24, left index 0 and count 4, k runs from -1 to 2. For k = -1 the
                // floor gives turn -1, so the index maps to 23 and its centre is lowered by 360.
                for (int k = index - (count - 1) / 2; k < index - (count - 1) / 2 + count; k++)
                {
                    int turns = (int)Math.Floor((double)k / FullCount);
                    int i2 = k - turns * FullCount;
                    result.Add(new Tuple<double, int>(AngleRanges[i2].Center + turns * Trigonometry.fullcircle, i2));
                }
                return result.ToArray();
            }
            return points;
        }

        /// <summary>
        /// Takes the angle modulo 360 first, so 370 becomes 10 and 360 becomes 0. The sign is kept,
        /// so -10 stays -10, falls below a Min of 0 and gives -1. Equidistant and StepSize come
        /// from the stored angles, while Min and the wrap use the full circle. Angles that are not
        /// equidistant are looked up in FullAngles and its ranges, as in the base.
        /// </summary>
        public override int GetIndex(double angle)
        {
            int result = -1;
            angle %= 360d;
            if (angle >= Min && angle <= Max)
            {
                if (Equidistant)
                {
                    // The end of a full circle, e.g. 180 on planes -180 to 165, is its first plane.
                    result = (int)((angle - Min) / StepSize) % FullCount;
                }
                else
                {
                    if (FullAngles.Contains(angle))
                    {
                        result = FullAngles.IndexOf(angle);
                    }
                    else
                    {
                        for (int i = 0; i < AngleRanges.Count; i++)
                        {
                            if (AngleRanges[i].IsInRange(angle, true))
                            {
                                if (i > FullAngles.Count)
                                {
                                    throw new Exception("Index i with " + i.ToString() + " is way too high and this does not make sense");
                                }
                                else if (i == FullAngles.Count)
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
        /// Pads FullAngles rather than the stored angles, so the extended list holds three times
        /// FullCount values, from one turn below to one turn above.
        /// </summary>
        public override List<double> BuildExtendedList()
        {
            List<double> angles = this.FullAngles;
            if ((angles == null) || (angles.Count == 0))
            {
                throw new ArgumentOutOfRangeException("Angles List==0");
            }
            return this.ExtendAngleList(angles, angles.Count);
        }
    }
}
