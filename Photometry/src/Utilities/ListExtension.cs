/*
 * Gives IList<T> a linear search that returns the first index whose element Equals the value, or
 * -1. A null element reached before the match makes the Equals call throw.
 */
using System;
using System.Collections.Generic;

namespace Photometry.Utilities
{
    public static class ListExtension
    {
        public static int GetIndex<T>(this IList<T> list, T value)
        {
            for (int index = 0; index < list.Count; index++)
            {
                if (list[index].Equals(value))
                {
                    return index;
                }
            }

            return -1;
        }
    }
}
