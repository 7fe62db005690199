using System.Text;

namespace Photometry.Utilities
{
  /// <summary>
  /// Holds a shared single-byte Western encoding.
  /// </summary>
  public static class EncodingHelper
  {
    /// <summary>
    /// ANSI-Codierung
    /// </summary>
    public static Encoding ANSIEncoding
    {
      get { return ansiEncoding; }
    }
    /// <summary>
    /// This is created once when the class is first used, after the code-page provider that .NET
    /// needs for it is registered.
    /// </summary>
    static Encoding ansiEncoding = GetANSIEncoding();

    static Encoding GetANSIEncoding()
    {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      return Encoding.GetEncoding("iso-8859-15");
    }
  }
}
