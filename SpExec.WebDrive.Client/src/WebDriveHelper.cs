using System.IO;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// Questions about a cloud dictation's local files.
    /// </summary>
    public class WebDriveHelper
    {
        /// <summary>
        /// True for a cloud dictation of which only the information file is here (its audio is
        /// not downloaded).
        /// </summary>
        public bool IsDictationWebDrivenAndOnlyItsXmlExists(string dictationFilePath)
        {
            var utility = ObjectFactory.GetInstance<WebDriveUtility>();
            return utility.IsWebDrivePath(dictationFilePath)
                && File.Exists(utility.GetXMLFileNameForDictation(dictationFilePath))
                && !File.Exists(utility.GetAudioFileNameForDictation(dictationFilePath));
        }
    }
}
