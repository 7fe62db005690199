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
    /// This is created once when the class is first used. It throws if the platform lacks the code
    /// page.
    /// </summary>
    static Encoding ansiEncoding = Encoding.GetEncoding("iso-8859-15");
  }
}
