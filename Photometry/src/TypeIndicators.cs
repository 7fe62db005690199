namespace Photometry
{
    /// <summary>
    /// Contains the indicators associated with the main photometric types.
    /// </summary>
    public enum TypeIndicators : int
    {
        /// <summary>
        /// Symmetric rotational luminaires.
        /// </summary>
        Rotational = 1,

        /// <summary>
        /// (i.e., single longitudinal lamps).
        /// </summary>
        LineSource = 2,

        /// <summary>
        ///  Luminaires with other types of symmetry.
        /// </summary>
        OtherSymmetry = 3
    }
}
