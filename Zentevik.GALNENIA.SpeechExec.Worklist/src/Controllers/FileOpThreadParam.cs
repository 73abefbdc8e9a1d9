using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// What a file operation on a worker thread got and did: the files it worked on, each with
    /// the file it became.
    /// </summary>
    internal class FileOpThreadParam : ProgressOpThreadParamBase
    {
        internal string[] FileSpecs;
        internal NameValueCollection FilesInOperation = new NameValueCollection();
        internal bool IsAborted;
        internal bool UserAborted;
    }
}
