namespace Photometry.Distribution.IO
{
    /// <summary>
    /// Provides a mean to handle Luminaire information.
    /// </summary>
    public partial interface ILuminaire : IGeometry
    {
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        string Company { get; set; }

        /// <summary>
        /// Gets or sets the name of the luminaire.
        /// </summary>
        /// <value>The name of the luminaire.</value>
        string LuminaireName { get; set; }

        /// <summary>
        /// Gets or sets the luminaire number.
        /// </summary>
        /// <value>The luminaire number.</value>
        string LuminaireNumber { get; set; }
    }
}
