/*
 * Declares an internal class that has only an empty parameterless constructor and no state.
 */
namespace Photometry.Distribution.IO.Formats
{
    class LTLI
    {
        public LTLI()
        {
        }
    }
}
