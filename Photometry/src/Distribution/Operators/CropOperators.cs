/*
 * Declares an empty operator class with no fields or methods.
 */
namespace Photometry.Distribution.Operators
{
    public class CropOperators
    {
    }
}
