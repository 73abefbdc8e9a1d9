using System;
using System.Globalization;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The archive of finished dictations: one subfolder per day in the role's archive folder.
    /// </summary>
    internal static class ArchiveHelper
    {
        /// <summary>
        /// Creates (when missing) today's folder in the archive and gives its path; the archive of
        /// the cloud (SpeechDrive) comes with job W17.
        /// </summary>
        internal static string createTodaysArchiveFolder(bool isSpeechDrive)
        {
            Trace.LogEnter("ArchiveHelper", "createTodaysArchiveFolder", "{0}", isSpeechDrive);
            if (isSpeechDrive)
            {
                throw new NotImplementedException();
            }
            FolderType archiveType = AppType.I.IsAuthor ? FolderType.AUTH_ARCHIVE_FOLDER : FolderType.TRAN_ARCHIVE_FOLDER;
            string path = Path.Combine(DirectoryHelper.resolvePath(UserSettController.I.getFolderItem(archiveType).Path), DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Archives the document attached to the dictation (job W10).
        /// </summary>
        internal static void ArchiveDocument(string dictFileSpec, string password) { throw new NotImplementedException(); }
    }
}
