/*
 * Gives typed access to shared localized texts, such as the words for error, warning, yes and no.
 * Each is looked up by its key in Culture whenever the property is read.
 */
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
    /// <summary>
    /// The localizable texts of CommonStrings.resx.
    /// </summary>
    public static class CommonStrings
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(CommonStrings));

        /// <summary>
        /// When null, each lookup falls back to the calling thread's UI culture. Set it to fix the
        /// language for all reads.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string ERROR => ResourceManager.GetString("ERROR", Culture);

        public static string WARNING => ResourceManager.GetString("WARNING", Culture);

        public static string BOOL_YES => ResourceManager.GetString("BOOL_YES", Culture);

        public static string BOOL_NO => ResourceManager.GetString("BOOL_NO", Culture);

        public static string MESSAGE_ERROR_FILE_CANNOT_BE_FOUND => ResourceManager.GetString("MESSAGE_ERROR_FILE_CANNOT_BE_FOUND", Culture);
    }
}
