using System.Globalization;
using System.Resources;

namespace SpExec.Core.UI.Resources
{
    /// <summary>
    /// The localizable texts of Strings.resx.
    /// </summary>
    public static class Strings
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(Strings));

        public static CultureInfo Culture { get; set; }

        public static string ERROR_GENERIC_TITLE => ResourceManager.GetString("ERROR_GENERIC_TITLE", Culture);
    }
}
