/*
 * Defines an empty abstract base type whose only member is a protected parameterless constructor.
 */
namespace Photometry.Distribution.Systems
{
    public abstract class SystemOfPlanesBase
    {


        protected SystemOfPlanesBase()
        {
        }
    }
}
