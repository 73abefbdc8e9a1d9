using System;
using System.Globalization;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The archive of finished dictations: one subfolder per day in the role's archive folder.
    /// </summary>
    internal static class ArchiveHelper
    {
        /// <summary>
        /// Creates (when missing) today's folder in the archive and gives its path: in the
        /// archive of the cloud (SpeechDrive) or of this computer.
        /// </summary>
        internal static string createTodaysArchiveFolder(bool isSpeechDrive)
        {
            Trace.LogEnter("ArchiveHelper", "createTodaysArchiveFolder", "{0}", isSpeechDrive);
            FolderType archiveType = AppType.I.IsAuthor ? FolderType.AUTH_ARCHIVE_FOLDER : FolderType.TRAN_ARCHIVE_FOLDER;
            string archivePath = isSpeechDrive
                ? UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(true, archiveType)
                : DirectoryHelper.resolvePath(UserSettController.I.getFolderItem(archiveType).Path);
            string path = Path.Combine(archivePath, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Copies the main document of the archived dictation to the external folder of the
        /// settings, when they ask for it: a ".rtf" document named ".doc" when so set, and one
        /// encrypted with the dictation's password decrypted when so set.
        /// </summary>
        internal static void ArchiveDocument(string dictFileSpec, string password)
        {
            Trace.LogEnter("ArchiveHelper", "ArchiveDocument", "{0}", dictFileSpec);
            if (!UserSettController.QuickAccess.WL_Archive_CopyAttachedDocumentToAnExternalFolder)
            {
                return;
            }
            IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(dictFileSpec);
            if (dictProp == null || string.IsNullOrEmpty(dictProp.MainDocumentFileName))
            {
                return;
            }
            string sourceFile = Path.Combine(Path.GetDirectoryName(dictFileSpec), Path.GetFileName(dictProp.MainDocumentFileName));
            if (!File.Exists(sourceFile))
            {
                return;
            }
            string targetFolder = DirectoryHelper.resolvePath(UserSettController.QuickAccess.WL_Archive_ExternalFolderPath);
            Directory.CreateDirectory(targetFolder);
            string targetName = Path.GetFileName(sourceFile);
            if (UserSettController.QuickAccess.WL_Archive_RenameCopiedDocumentToDocIfRtf && string.Equals(Path.GetExtension(targetName), ".rtf", StringComparison.OrdinalIgnoreCase))
            {
                targetName = Path.ChangeExtension(targetName, ".doc");
            }
            string targetFile = Path.Combine(targetFolder, targetName);
            DirectoryHelper.copyFileWithReadOnlyClear(sourceFile, targetFile);
            if (UserSettController.QuickAccess.WL_Archive_DecryptEncryptedDocument && !string.IsNullOrEmpty(password)
                && DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(targetFile))
            {
                DictContWrapper.DictFileMan.DecryptFileWithSpeechExecEncryption(targetFile, FrmPwdDlg.EncryptionObject.DecryptString(password));
            }
        }
    }
}
