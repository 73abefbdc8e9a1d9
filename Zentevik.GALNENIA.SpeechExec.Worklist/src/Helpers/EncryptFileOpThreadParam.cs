using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Carries an encryption or decryption of dictation files to the worker thread: the file
    /// operation's data and the password, operation, output format and cloud mode.
    /// </summary>
    internal class EncryptFileOpThreadParam : FileOpThreadParam
    {
        internal string Password { get; set; }

        internal EncryptionHelper.enEncryptionOp EncrOperation { get; set; }

        internal enEncryptMode EncryptionMode { get; set; }

        internal enWebDriveSynchronizationMode WebDriveSynchronizationMode { get; set; }

        internal bool ConvertDS2ToDSS { get; set; }

        /// <summary>Each source file with the output files it gave.</summary>
        internal new NameValueCollection FilesInOperation = new NameValueCollection();

        /// <summary>The encryption's progress in percent, shown in the progress window.</summary>
        internal void OnProgress(int percent)
        {
            ProgressCallback?.StepTo(percent);
        }
    }
}
