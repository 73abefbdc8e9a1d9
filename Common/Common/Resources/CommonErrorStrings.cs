/*
 * Gives typed access to localized error texts of file operations. Each property looks its key up
 * in Culture every time it is read, so a change of Culture affects every later read.
 */
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
    /// <summary>
    /// The localizable error texts of dictation file operations (CommonErrorStrings.resx).
    /// </summary>
    public static class CommonErrorStrings
    {
        /// <summary>
        /// Built from the type, so the resources are found under the type's full name in its own
        /// assembly.
        /// </summary>
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(CommonErrorStrings));

        /// <summary>
        /// Null, the default, makes each lookup use the calling thread's UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string ERROR_ACCESS_TO_THE_PATH_DENIED => ResourceManager.GetString("ERROR_ACCESS_TO_THE_PATH_DENIED", Culture);

        public static string ERROR_DEST_DIR_INACCESSIBLE_OR_NOT_EXIST => ResourceManager.GetString("ERROR_DEST_DIR_INACCESSIBLE_OR_NOT_EXIST", Culture);

        public static string ERROR_NO_DEFAULT_EMAIL_PROGRAM => ResourceManager.GetString("ERROR_NO_DEFAULT_EMAIL_PROGRAM", Culture);

        public static string ERROR_SOURCE_FILE_INACCESSIBLE_OR_NOT_EXIST => ResourceManager.GetString("ERROR_SOURCE_FILE_INACCESSIBLE_OR_NOT_EXIST", Culture);

        public static string SPX_E_INVALIDFILE => ResourceManager.GetString("SPX_E_INVALIDFILE", Culture);

        public static string SPX_E_IO => ResourceManager.GetString("SPX_E_IO", Culture);
    }
}
