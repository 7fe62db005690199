namespace Photometry.Distribution.IO
{
    /// <summary>
    /// Provides a mean to handle with direct ratios information from an Intensity File.
    /// </summary>
    public partial interface IDirectRatios
    {
        /// <summary>
        /// Gets the number of direct ratios.
        /// </summary>
        /// <value>The direct ratio count.</value>
        int DirectRatioCount { get; }

        /// <summary>
        /// Gets or sets the direct ratios.
        /// </summary>
        /// <value>The direct ratios.</value>
        double[] DirectRatios { get; set; }
    }
}
