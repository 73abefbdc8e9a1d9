using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// What a file operation on a worker thread got and did: the files it worked on.
    /// </summary>
    internal class FileOpThreadParam : ProgressOpThreadParamBase
    {
        internal string[] FileSpecs;
        internal List<string> FilesInOperation = new List<string>();
        internal bool IsAborted;
        internal bool UserAborted;
    }
}
