using System.IO;

namespace Photometry.Tests
{
    /// <summary>
    /// Paths of the small test files under Data/.
    /// </summary>
    internal static class TestData
    {
        public static string Path(string name)
        {
            return System.IO.Path.Combine(System.AppContext.BaseDirectory, "Data", name);
        }

        public static string Text(string name)
        {
            return File.ReadAllText(Path(name));
        }
    }
}
