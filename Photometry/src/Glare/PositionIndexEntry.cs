/*
 * Stores one Index value with its two coordinates, H_R and T_R, as a mutable value type.
 */
using System;

using MathNet.Numerics;

namespace Photometry.Glare
{
    public struct PositionIndexEntry
    {
        public double H_R
        {
            get;
            set;
        }
        public double T_R
        {
            get;
            set;
        }
        public double Index
        {
            get;
            set;
        }
    }
}
