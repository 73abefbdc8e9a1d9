using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Renaming dictations: all their files take the new name in their folder; asking the user for
    /// a name (job W10) comes with that job.
    /// </summary>
    internal static class DictRenameHelper
    {
        internal static void renameDictation(string dictFileSpec, string newName)
        {
            Trace.LogEnter("DictRenameHelper", "renameDictation", "{0}, {1}", dictFileSpec, newName);
            DictContWrapper.moveDictation(dictFileSpec, Path.Combine(Path.GetDirectoryName(dictFileSpec), newName + Path.GetExtension(dictFileSpec)));
        }

        internal static string askForNewName(string dictFileSpec, bool multiple, bool showHint) { throw new NotImplementedException(); }

        internal static string ShowChooseNewDictationName(string dictFileSpec) { throw new NotImplementedException(); }
    }
}
