/*
 * Declares an empty operator class with no fields or methods.
 */
using Photometry.Distribution.Systems;
using Photometry.Utilities;

namespace Photometry.Distribution.Operators
{
    public class MergeOperators
    {
    }
}
