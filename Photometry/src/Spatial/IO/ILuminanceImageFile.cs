namespace Photometry.Spatial.IO
{
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides a mean to handle with mathematical image representation.
    /// </summary>
    public partial interface ILuminanceImageFile
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; set; }

        /// <summary>
        /// Gets the supported extensions.
        /// </summary>
        /// <value>The supported extensions.</value>
        List<string> SupportedExtensions { get; }

        /// <summary>
        /// Gets or sets the luminance image.
        /// </summary>
        /// <value>The luminance image.</value>
        LuminanceImage LuminanceImage { get; set; }

        /// <summary>
        /// Reads the file asynchronous.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="stream">The stream.</param>
        Task<bool> ReadFileAsync(string filename, Stream stream);

        /// <summary>
        /// Reads the bytes.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="bytes">The bytes.</param>
        /// <returns><c>true</c> if the bytes were read; otherwise, <c>false</c>.</returns>
        bool ReadBytes(string filename, byte[] bytes);

        /// <summary>
        /// Writes the file asynchronous.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="stream">The stream.</param>
        /// <returns><c>true</c> if the file was written; otherwise, <c>false</c>.</returns>
        Task<bool> WriteFileAsync(string filename, Stream stream);
    }
}
