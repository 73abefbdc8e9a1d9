/*
 * Handles cloud (WebDrive) folders. These handlers copy a folder's local tree into a folder the
 * user picks, refresh cloud folders on a worker thread behind a progress form, and give the local
 * path of a node's cloud folder. The refresh always ends by reporting the client state, restarting
 * the upload queue and ending the progress form, whether it completed, was aborted or failed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {
        #region WebDrive refresh and backup

        /// <summary>
        /// Copies the local copy of the selected cloud folder (with its subfolders) into a folder
        /// the user picks.
        /// </summary>
        internal static void backupEntireWebDriveFolder()
        {
            Trace.LogEnter("FunctionalityHandlers", "backupEntireWebDriveFolder");
            PhysFolderNode folderNode = FolderTreeController.SelectedFolderNode as PhysFolderNode;
            // Nothing happens, and no message is shown, when the node is not a physical folder or
            // its directory is gone.
            if (folderNode == null || !Directory.Exists(folderNode.FolderPath))
            {
                return;
            }
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = WLStrings.BACKUP_WEBDRIVE_FOLDER_SELECT_TARGET;
                if (dlg.ShowDialog(FormManager.I.TopMostForm) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    // The target is a subfolder named after the node's text, e.g. node "Inbox" and
                    // chosen "Backup" give "Backup\Inbox". The first failing file stops the copy,
                    // and files already copied stay.
                    BackupFolder(folderNode.FolderPath, Path.Combine(dlg.SelectedPath, folderNode.Text));
                }
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Copies depth-first and overwrites existing target files. Files that exist only in the
        /// target are left as they are.
        /// </summary>
        internal static void BackupFolder(string sourceFolder, string targetFolder)
        {
            Directory.CreateDirectory(targetFolder);
            foreach (string file in Directory.GetFiles(sourceFolder))
            {
                File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)), true);
            }
            foreach (string folder in Directory.GetDirectories(sourceFolder))
            {
                BackupFolder(folder, Path.Combine(targetFolder, Path.GetFileName(folder)));
            }
        }

        /// <summary>
        /// Runs in the thread of a WebDriveProcess: brings the local copies of the given cloud
        /// folders (all the account's folders when none are given) up to date with the server,
        /// then tells the client state whether the folders are refreshed and restarts the upload
        /// queue.
        /// </summary>
        internal static void RefreshWebDriveFolder(object threadParam)
        {
            Trace.LogEnter("FunctionalityHandlers", "RefreshWebDriveFolder");
            // The cast and the view come before the try, so a failure here skips the finally
            // block.
            RefreshFolderThreadParam param = (RefreshFolderThreadParam)threadParam;
            bool completed = false;
            RefreshFolderView view = new RefreshFolderView(param.ProgressForm, !param.ShowErrors);
            try
            {
                param.ProgressForm.Begin();
                // Stops any running background synchronisation and waits for its exit before this
                // refresh starts.
                view.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();
                RefreshFolderVM vm = new RefreshFolderVM(view);
                WebDriveFolder[] folders = vm.GetFoldersForBackgroundSynchronization();
                // When the list is null, completed stays false and the client state is reported as
                // not refreshed.
                if (folders != null)
                {
                    // Only null keeps every folder. A non-null array, even an empty one, keeps
                    // only folders whose ID matches one of its paths.
                    if (param.FolderPaths != null)
                    {
                        WebDriveUtility utility = ObjectFactory.GetInstance<WebDriveUtility>();
                        Guid[] folderIds = param.FolderPaths.Select(p => utility.GetWebfolderId(p)).ToArray();
                        folders = folders.Where(f => folderIds.Contains(f.FolderId)).ToArray();
                    }
                    // completed is set before the loop, so an empty folder list counts as
                    // completed.
                    completed = true;
                    for (int i = 0; i < folders.Length && !param.IsAborted; i++)
                    {
                        // An abort requested now is recorded, but this folder is still refreshed;
                        // the loop stops before the next one.
                        param.IsAborted = param.ProgressForm.IsAborting;
                        // Integer progress: with 3 folders the steps are 30, 60 and 90, and 90 is
                        // the top value.
                        RefreshFolderResultWithOperation result = vm.RefreshFolder(folders[i], folders[i].GetFriendlyName(), (i + 1) * 90 / folders.Length);
                        // A missing result or an interrupted refresh ends the loop as not
                        // completed.
                        if (result == null || result.Operation == RefreshFolderOperation.Interrupted)
                        {
                            completed = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The view shows the error unless the refresh runs without errors shown.
                view.HandleException(ex);
                // Setting this makes the finally block report the folders as not refreshed.
                param.IsAborted = true;
                completed = false;
            }
            finally
            {
                // The state is true only when every folder was refreshed and nothing was aborted.
                ObjectFactory.GetInstance<ClientStateController>().UpdateClientState(completed && !param.IsAborted);
                WebDriveQueueUploader.I.RestartUploadQueueIfNeeded();
                param.ProgressForm.End();
            }
        }

        /// <summary>
        /// The local paths of the cloud folders a folder node shows: a cloud folder node's own
        /// folder; none for other nodes (then every cloud folder is refreshed).
        /// </summary>
        internal static string[] DetermineRelevantSELiveFolderPaths(FolderNodeBase folderNode)
        {
            Trace.LogEnter("FunctionalityHandlers", "DetermineRelevantSELiveFolderPaths");
            // Only a physical node whose path is a WebDrive path yields a path; any other node
            // gets an empty array, not null.
            PhysFolderNode physFolderNode = folderNode as PhysFolderNode;
            if (physFolderNode != null && ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(physFolderNode.FolderPath))
            {
                return new[] { physFolderNode.FolderPath };
            }
            return new string[0];
        }

        #endregion
    }
}
