using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>Brings archived dictations back, and takes over (or recalls) dictations of others.</summary>
    internal static class DictUnarchiveHelper
    {
        /// <summary>
        /// Moves the selected dictations that lie in the archive back to the role's finished
        /// folder (of the cloud for a cloud dictation); others stay where they are.
        /// </summary>
        internal static void UnarchiveDictation()
        {
            Trace.LogEnter("DictUnarchiveHelper", "UnarchiveDictation");
            string[] arrFileSpecs = FileListController.Instance.SelectedDictationFileSpecs;
            FolderType finishedType = RoleInfo.IsAuthor ? FolderType.AUTH_FINISH_FOLDER : FolderType.TRANSCRIBE_FINISHED_FOLDER;
            foreach (string sDictFileSpec in arrFileSpecs)
            {
                if (!isInArchive(sDictFileSpec))
                {
                    continue;
                }
                string sTargetFolder = UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(sDictFileSpec, finishedType);
                if (WorkflowManager.copyFile(sDictFileSpec, sTargetFolder, true, true, enFileOpDialogResult.NONE, arrFileSpecs.Length > 1).UserAborted)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Makes the selected dictations the current user's: those another user works on or
        /// locked are unlocked and taken over. A recall takes back the dictations requested from
        /// the transcription service: they are pending again, as before the request.
        /// </summary>
        internal static void TakeOverDictation(bool bRecallFromTranscription)
        {
            Trace.LogEnter("DictUnarchiveHelper", "TakeOverDictation", "{0}", bRecallFromTranscription);
            foreach (string sDictFileSpec in FileListController.Instance.SelectedDictationFileSpecs)
            {
                IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
                if (dictProp == null)
                {
                    continue;
                }
                if (bRecallFromTranscription)
                {
                    if (dictProp.State != enDictationState.STATE_REQTS)
                    {
                        continue;
                    }
                    dictProp.State = enDictationState.Pending;
                }
                else if (!isHeldByOtherUser(dictProp))
                {
                    continue;
                }
                dictProp.Locked = false;
                dictProp.LastUserName = SpeechExecEnvironment.I.UserName;
                dictProp.SaveDictationProperties();
                // A cloud dictation's change goes to the server with the upload queue.
                WebDriveQueueUploader.I.AddDictationToQueue(sDictFileSpec);
            }
            FileListController.Instance.RefreshSelectedRows();
        }

        /// <summary>Whether the dictation is locked, or in work by another user.</summary>
        internal static bool isHeldByOtherUser(string sDictFileSpec)
        {
            return isHeldByOtherUser(DictContWrapper.getDictationPropertyObject(sDictFileSpec));
        }

        private static bool isHeldByOtherUser(IDictationProperty dictProp)
        {
            return dictProp != null && DictContWrapper.isLockedForCurrentUser(dictProp.Locked, dictProp.State, dictProp.LastUserName);
        }

        /// <summary>Whether the dictation lies in an archive folder.</summary>
        internal static bool isInArchive(string sDictFileSpec)
        {
            foreach (FolderType archiveType in new[] { FolderType.AUTH_ARCHIVE_FOLDER, FolderType.TRAN_ARCHIVE_FOLDER })
            {
                string sArchive = UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(sDictFileSpec, archiveType);
                if (!string.IsNullOrEmpty(sArchive) && Path.GetFullPath(sDictFileSpec).StartsWith(DirectoryHelper.addMissingBackslash(Path.GetFullPath(sArchive)), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
