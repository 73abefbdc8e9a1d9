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
        /// Audio files in common media formats, taken as dictations besides the dictation formats.
        /// </summary>
        public static readonly string[] MediaExtensions = { ".wav", ".mp3", ".wma", ".m4a", ".aac" };

        /// <summary>
        /// Whether the name ends in a media extension (ignoring case). "A.dss.mp3" has one,
        /// "A.dss" and ".xml" have not.
        /// </summary>
        public static bool fileHasMediaExtension(this string fileName)
        {
            return MediaExtensions.Contains(Path.GetExtension(fileName), StringComparer.OrdinalIgnoreCase);
        }
    }
}
