/*
 * Declares an empty abstract base class that CosineGenerator derives from; it adds no members of
 * its own.
 */
namespace Photometry.Distribution.Generators
{
    public abstract class GeneratorBase
    {
    }
}
