/*
 * Declares an empty class with no base type and no members.
 */
namespace Photometry.Distribution.IO.Formats
{
    class TM14
    {
    }
}
