namespace Photometry.Distribution
{
    using Utilities;

    /// <summary>
    /// Coordinate systems
    /// </summary>
    public enum CoordinateSystems : int
    {
        /// <summary>
        /// Not defined.
        /// </summary>
        NotDefined = 0,

        /// <summary>
        /// Projector system.
        /// </summary>
        AAlpha = 1,

        /// <summary>
        /// Spherical angles.
        /// </summary>
        BBeta = 2,

        /// <summary>
        /// Azimut-Polar System.
        /// </summary>
        CGamma = 3,

        /// <summary>
        /// Ceiling.
        /// </summary>
        LV = 4
    }
}
