using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Resources
{
    /// <summary>
    /// The localizable error texts of dictation playback and licensing (ErrorStrings.resx).
    /// </summary>
    public static class ErrorStrings
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(ErrorStrings));

        /// <summary>
        /// Left null, GetString uses the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Null when the resources have no entry of this name.
        /// </summary>
        public static string CannotPlayVBRMP3File => ResourceManager.GetString("CannotPlayVBRMP3File", Culture);

        public static string WebLicenseNotFound => ResourceManager.GetString("WebLicenseNotFound", Culture);
    }
}
