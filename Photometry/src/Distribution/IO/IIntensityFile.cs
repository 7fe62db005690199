namespace Photometry.Distribution.IO
{
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides a mean to handle with Intensity distribution files.
    /// </summary>
    public partial interface IIntensityFile
    {
        /// <summary>
        /// Gets the supported file extensions for the specified File.
        /// </summary>
        /// <value>The supported extensions.</value>
        List<string> SupportedExtensions { get; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets or sets the intensity distribution.
        /// </summary>
        /// <value>The intensity distribution.</value>
        IntensityDistribution IntensityDistribution { get; set; }

        /// <summary>
        /// Reads the specified file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="stream">The stream.</param>
        Task<bool> ReadFileAsync(string filename, Stream stream);

        /// <summary>
        /// Reads the specified string representing an IFile.
        /// </summary>
        /// <param name="allines">The allines.</param>
        bool ReadString(string allines);

        /// <summary>
        /// Writes the specified file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="stream">The stream.</param>
        Task<bool> WriteFileAsync(string filename, Stream stream);

        /// <summary>
        /// Writes this instance as string.
        /// </summary>
        /// <returns>This distribution as a string in the file's format.</returns>
        string WriteString();
    }
}
