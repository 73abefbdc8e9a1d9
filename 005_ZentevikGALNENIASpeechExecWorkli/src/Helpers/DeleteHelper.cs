using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;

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
        /// Passing the deletion on to the cloud (<paramref name="webDriveSyncMode"/>) belongs to
        /// the cloud job (W17).
        /// </summary>
        internal static FilesByFolderCollection deleteDictations(string[] arrFileSpecs, bool bDeleteToRecycleBin, bool bShowErrors,
            enWebDriveSynchronizationMode webDriveSyncMode = enWebDriveSynchronizationMode.Off)
        {
            Trace.LogEnter("DeleteHelper", "deleteDictations", "{0}, {1}, {2}", arrFileSpecs.Length, bDeleteToRecycleBin, webDriveSyncMode);
            FilesByFolderCollection deleted = new FilesByFolderCollection();
            foreach (string fileSpec in arrFileSpecs)
            {
                try
                {
                    deleteFile(fileSpec, bDeleteToRecycleBin);
                    deleteFile(fileSpec + ".xml", bDeleteToRecycleBin);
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
