/*
 * Declares an empty public class CEN, which has no members and no behaviour.
 */
namespace Photometry.Distribution.IO.Formats
{
    public class CEN
    {
    }
}
