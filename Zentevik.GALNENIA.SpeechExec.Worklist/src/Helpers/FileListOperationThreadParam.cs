using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// What an operation on a list of dictation files running on a worker thread is given: the
    /// files, and the error message per file it could not handle (keyed by the file's shown name).
    /// </summary>
    internal class FileListOperationThreadParam : ProgressOpThreadParamBase
    {
        internal string[] FileSpecs { get; set; }

        internal Dictionary<string, string> ErrorMessageList { get; } = new Dictionary<string, string>();
    }
}
