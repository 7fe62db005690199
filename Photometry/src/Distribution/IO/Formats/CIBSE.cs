/*
 * Declares an empty class CIBSE with no members. It is internal by default because it has no
 * access modifier.
 */
namespace Photometry.Distribution.IO.Formats
{
    class CIBSE
    {
    }
}
