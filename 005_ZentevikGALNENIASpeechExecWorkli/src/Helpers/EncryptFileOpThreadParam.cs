using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using SpExec.WebDrive.Client;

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
    }
}
