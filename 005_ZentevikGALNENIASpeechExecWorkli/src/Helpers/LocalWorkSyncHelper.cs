using System;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Moves the dictations that were saved to the LocalWork folder (while their own folder
    /// could not be written) on to their folders.
    /// </summary>
    internal static class LocalWorkSyncHelper
    {
        internal static void Synchronize(SynchronizationType synchronizationType)
        {
            Trace.LogEnter("LocalWorkSyncHelper", "Synchronize", "{0}", synchronizationType);

            string sLocalWorkPath = UserSettController.QuickAccess.USER_LOCALWORK_PATH;
            if (string.IsNullOrEmpty(sLocalWorkPath) || !DirectoryHelper.directoryExists(sLocalWorkPath)
                || DictContWrapper.DictPropController.GetDictationPaths(sLocalWorkPath, false, false).Length == 0)
            {
                return;
            }
            throw new NotImplementedException("W10: move dictations from LocalWork");
        }
    }
}
