namespace Photometry.Distribution.IO
{
    /// <summary>
    /// Copies only the nine shown dimension properties; any other IGeometry member keeps the
    /// target's own value.
    /// </summary>
    public class GeometryHelper
    {
        /// <summary>
        /// Copies geometric dimensions from source to target.
        /// </summary>
        /// <param name="source">Source providing geometric dimensions.</param>
        /// <param name="target">Target to receive geometric dimensions.</param>
        public static void CopyGeometry(IGeometry source, IGeometry target)
        {
            // Plain assignment in a fixed order; a null source or target throws before any value
            // is copied.
            target.LengthDiameter = source.LengthDiameter;
            target.Width = source.Width;
            target.Height = source.Height;
            target.LengthDiameter_Lum = source.LengthDiameter_Lum;
            target.Width_Lum = source.Width_Lum;
            target.Height_LumC0 = source.Height_LumC0;
            target.Height_LumC90 = source.Height_LumC90;
            target.Height_LumC180 = source.Height_LumC180;
            target.Height_LumC270 = source.Height_LumC270;
        }
    }
}
