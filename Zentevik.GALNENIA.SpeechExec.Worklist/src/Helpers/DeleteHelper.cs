using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Deletes dictations: the audio file and its property file (the audio file's name plus
    /// ".xml"), to the recycle bin or for good.
    /// </summary>
    internal static class DeleteHelper
    {
        /// <summary>
        /// Returns the dictations that were deleted. A dictation that cannot be deleted is left
        /// out; its error is shown when <paramref name="bShowErrors"/> is set, else only logged.
        /// With a synchronisation mode, a cloud dictation is deleted on the server too (through
        /// its view, which deletes it locally).
        /// </summary>
        internal static FilesByFolderCollection deleteDictations(string[] arrFileSpecs, bool bDeleteToRecycleBin, bool bShowErrors,
            enWebDriveSynchronizationMode webDriveSyncMode = enWebDriveSynchronizationMode.Off)
        {
            Trace.LogEnter("DeleteHelper", "deleteDictations", "{0}, {1}, {2}", arrFileSpecs.Length, bDeleteToRecycleBin, webDriveSyncMode);
            FilesByFolderCollection deleted = new FilesByFolderCollection();
            DeleteFilesThreadParam param = new DeleteFilesThreadParam { FileSpecs = arrFileSpecs, DeleteToRecycleBin = bDeleteToRecycleBin };
            foreach (string fileSpec in arrFileSpecs)
            {
                try
                {
                    if (webDriveSyncMode != enWebDriveSynchronizationMode.Off && ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(fileSpec))
                    {
                        if (!new DeleteDictationVM(new DeleteDictationView(param, false)).Delete(fileSpec))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        deleteFile(fileSpec, bDeleteToRecycleBin);
                        deleteFile(fileSpec + ".xml", bDeleteToRecycleBin);
                    }
                    deleted.Add(fileSpec);
                }
                catch (Exception ex)
                {
                    if (bShowErrors)
                    {
                        ErrorHelper.ShowErrorMessage(ex);
                    }
                    else
                    {
                        Trace.LogError(ex);
                    }
                }
            }
            return deleted;
        }

        private static void deleteFile(string fileSpec, bool bToRecycleBin)
        {
            if (!File.Exists(fileSpec))
            {
                return;
            }
            File.SetAttributes(fileSpec, FileAttributes.Normal);
            if (bToRecycleBin)
            {
                FileSystem.DeleteFile(fileSpec, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
            else
            {
                File.Delete(fileSpec);
            }
        }
    }
}
