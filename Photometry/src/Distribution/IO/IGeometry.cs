namespace Photometry.Distribution.IO
{
    using System.Resources;

    using IESKeywords = Formats.IESKeywords;
    using IESKeywordContain = Formats.IESKeywordContain;

    /// <summary>
    /// Contains geometric information about the luminaire.
    /// </summary>
    public partial interface IGeometry
    {
        /// <summary>
        /// Gets or sets the Length or Diameter. (Direction 0-180).
        /// </summary>
        decimal LengthDiameter { get; set; }

        /// <summary>
        /// Gets or sets the Width.
        /// </summary>
        decimal Width { get; set; }

        /// <summary>
        /// Gets or sets the Height of the fixture
        /// </summary>
        decimal Height { get; set; }

        /// <summary>
        /// Gets or sets the Length or Diameter of the luminous opening.
        /// </summary>
        decimal LengthDiameter_Lum { get; set; }

        /// <summary>
        /// Gets or sets the Width of the luminous opening.
        /// </summary>
        decimal Width_Lum { get; set; }

        /// <summary>
        /// Gets or sets the Height for angle 0.
        /// </summary>
        decimal Height_LumC0 { get; set; }

        /// <summary>
        /// Gets or sets the Height for angle 90.
        /// </summary>
        decimal Height_LumC90 { get; set; }

        /// <summary>
        /// Gets or sets the Height for angle 180.
        /// </summary>
        decimal Height_LumC180 { get; set; }

        /// <summary>
        /// Gets or sets the Height for angle 270.
        /// </summary>
        decimal Height_LumC270 { get; set; }
    }
}
