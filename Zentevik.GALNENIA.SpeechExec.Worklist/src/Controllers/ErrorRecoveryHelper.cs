using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Remembers the dictation in work (its original and its temporary working copy) so that the
    /// work is not lost when the program ends abnormally: the next start copies the working copy
    /// back.
    /// </summary>
    internal static class ErrorRecoveryHelper
    {
        private static string InfoFileSpec
        {
            get { return Path.Combine(SpeechExecEnvironment.I.UserDataDirectory, "LastFileInfo.txt"); }
        }

        internal static void storeLastFileInfo(string origDictFileSpec, string tmpDictFileSpec)
        {
            Trace.LogEnter("ErrorRecoveryHelper", "storeLastFileInfo", "{0}, {1}", origDictFileSpec, tmpDictFileSpec);
            Directory.CreateDirectory(SpeechExecEnvironment.I.UserDataDirectory);
            File.WriteAllLines(InfoFileSpec, new[] { origDictFileSpec, tmpDictFileSpec });
        }

        internal static void clearLastFileInfo()
        {
            Trace.LogEnter("ErrorRecoveryHelper", "clearLastFileInfo");
            if (File.Exists(InfoFileSpec))
            {
                File.Delete(InfoFileSpec);
            }
        }

        /// <summary>
        /// When a dictation was left in work, copies its working copy (if newer) over the original
        /// and forgets it; with overwriteOlderOnly false the working copy always wins.
        /// </summary>
        internal static void recoverLostFile(bool overwriteOlderOnly)
        {
            Trace.LogEnter("ErrorRecoveryHelper", "recoverLostFile", "{0}", overwriteOlderOnly);
            if (!File.Exists(InfoFileSpec))
            {
                return;
            }
            string[] info = File.ReadAllLines(InfoFileSpec);
            string orig = info.Length > 0 ? info[0] : "";
            string tmp = info.Length > 1 ? info[1] : "";
            try
            {
                if (tmp != "" && File.Exists(tmp) && !String.Equals(Path.GetFullPath(tmp), Path.GetFullPath(orig), StringComparison.OrdinalIgnoreCase)
                    && (!overwriteOlderOnly || !File.Exists(orig) || File.GetLastWriteTimeUtc(tmp) > File.GetLastWriteTimeUtc(orig)))
                {
                    File.Copy(tmp, orig, true);
                    if (File.Exists(tmp + DictationProperty.XML_EXTENSION))
                    {
                        File.Copy(tmp + DictationProperty.XML_EXTENSION, orig + DictationProperty.XML_EXTENSION, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
            clearLastFileInfo();
        }
    }
}
