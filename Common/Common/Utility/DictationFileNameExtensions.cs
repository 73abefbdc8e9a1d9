using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Names of the files that make up a dictation: the sound file and its "sound file.xml".
    /// </summary>
    public static class DictationFileNameExtensions
    {
        /// <summary>
        /// The sound file name of the dictation the file belongs to ("A.dss.xml" gives "A.dss",
        /// "A.dss" stays).
        /// </summary>
        public static string GetSoundFileNameOfDictationFile(this string dictationFileName)
        {
            return dictationFileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
                ? dictationFileName.Substring(0, dictationFileName.Length - ".xml".Length)
                : dictationFileName;
        }
    }
}
