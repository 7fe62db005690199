namespace Photometry.Glare
{
    using Photometry.Distribution;
    using Photometry.Distribution.Systems;
    using Utilities;

    /// <summary>
    /// The viewing direction.
    /// </summary>
    public enum ViewingDirection
    {
        /// <summary>
        /// End-on view.
        /// </summary>
        Endwise,

        /// <summary>
        /// Crosswise.
        /// </summary>
        Crosswise
    }
}
