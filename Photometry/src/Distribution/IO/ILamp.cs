namespace Photometry.Distribution.IO
{
    /// <summary>
    /// Information about the Lamps.
    /// </summary>
    public partial interface ILamp
    {
        /// <summary>
        /// Gets or sets the lampdata.
        /// </summary>
        /// <value>The lampdata.</value>
        LampData[] Lampdata { get; set; }
    }
}
