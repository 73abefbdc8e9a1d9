using System;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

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

            string sChosenFolder = null;
            if (synchronizationType == SynchronizationType.AskBeforeMovingDictations
                && FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_MOVE_DICTATIONS_FROM_LOCAL_WORK, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            if (synchronizationType == SynchronizationType.AlwaysShowFolderChoosingDialog)
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.Description = WLStrings.DESCRIPTION_MOVE_DICTATIONS_TO_FOLDER;
                    if (dlg.ShowDialog(FormManager.I.TopMostForm) != DialogResult.OK)
                    {
                        return;
                    }
                    sChosenFolder = dlg.SelectedPath;
                }
            }

            foreach (string sDictFileSpec in DictContWrapper.DictPropController.GetDictationPaths(sLocalWorkPath, false, false))
            {
                // Without a chosen folder a suspended dictation goes to the suspended folder and
                // every other one to the finished folder; a folder that still cannot be written
                // leaves the dictation in LocalWork.
                string sTargetFolder = sChosenFolder;
                if (sTargetFolder == null)
                {
                    IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
                    FolderType folderType = dictProp != null && dictProp.State == enDictationState.DR_SUSPEND ? FolderType.AUTH_SUSPENDED_FOLDER : FolderType.AUTH_FINISH_FOLDER;
                    sTargetFolder = UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(false, folderType);
                }
                if (string.IsNullOrEmpty(sTargetFolder) || !DirectoryHelper.directoryWritable(sTargetFolder))
                {
                    continue;
                }
                try
                {
                    DictContWrapper.moveDictation(sDictFileSpec, Path.Combine(sTargetFolder, Path.GetFileName(sDictFileSpec)));
                }
                catch (Exception ex)
                {
                    // A dictation that cannot be moved (for example one of that name is there) stays.
                    Trace.LogError(ex);
                }
            }
        }
    }
}
