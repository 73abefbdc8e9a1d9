using System;
using System.IO;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Common.Constants
{
    /// <summary>
    /// File extensions of dictation files.
    /// </summary>
    public static class ExtensionConstants
    {
        public const string XML_FILE_EXTENSION = ".xml";

        /// <summary>
        /// Audio files of dictations: the dictation formats and the common media formats.
        /// </summary>
        public static readonly string[] MediaExtensions = { ".dss", ".ds2", ".wav", ".mp3", ".wma", ".m4a", ".aac" };

        /// <summary>
        /// Whether the name ends in a media extension (ignoring case). "A.dss.mp3" and "A.dss" have one,
        /// ".xml" has not.
        /// </summary>
        public static bool fileHasMediaExtension(this string fileName)
        {
            return MediaExtensions.Contains(Path.GetExtension(fileName), StringComparer.OrdinalIgnoreCase);
        }
    }
}
