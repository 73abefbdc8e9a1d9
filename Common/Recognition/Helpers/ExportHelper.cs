using System.IO;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Writes the text of a finished recognition or correction to the chosen export file.
    /// </summary>
    public static class ExportHelper
    {
        /// <summary>
        /// RTF and Word files get the RTF text (Word opens RTF), text files the plain text; the
        /// first mode (no automatic export) writes nothing.
        /// </summary>
        public static void Export(SRFinishExportMode mode, string rtf, string plainText, string exportPath)
        {
            if (mode == SRFinishExportMode.DoNotAutomaticallyExport || string.IsNullOrEmpty(exportPath))
            {
                return;
            }

            File.WriteAllText(exportPath, mode == SRFinishExportMode.ExportTXT ? plainText : rtf);
        }
    }
}
