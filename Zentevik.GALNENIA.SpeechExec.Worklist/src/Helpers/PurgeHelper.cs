/*
 * startPurge runs purgeFolder for the archive path and then for the backup path, each only when
 * its flag is set, with its own age limit and keep-documents choice. Each run deletes the old
 * dictations' documents first, unless they are kept, and then hands the dictations to
 * DeleteHelper, so each document is looked for beside a dictation that still exists.
 */
using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Deletes the dictations of the archive and backup folders (and of their subfolders, such as
    /// the archive's day folders) that were last changed more than the set number of days ago;
    /// their documents stay when asked to.
    /// </summary>
    internal static class PurgeHelper
    {
        internal static void startPurge(bool bPurgeArchive, int iArchiveDays, bool bArchiveKeepDocs,
            bool bPurgeBackup, int iBackupDays, bool bBackupKeepDocs)
        {
            Trace.LogEnter("PurgeHelper", "startPurge", "{0} {1} {2} {3} {4} {5}", bPurgeArchive, iArchiveDays, bArchiveKeepDocs, bPurgeBackup, iBackupDays, bBackupKeepDocs);

            if (bPurgeArchive)
            {
                purgeFolder(UserSettController.QuickAccess.COMMON_ARCHIVE_PATH, iArchiveDays, bArchiveKeepDocs);
            }
            if (bPurgeBackup)
            {
                purgeFolder(UserSettController.QuickAccess.USER_BACKUP_PATH, iBackupDays, bBackupKeepDocs);
            }
        }

        private static void purgeFolder(string sFolder, int iDays, bool bKeepDocs)
        {
            // A folder that is unset or missing ends only this run, and startPurge goes on to the
            // other folder.
            if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder))
            {
                return;
            }
            // With iDays 30 at 10:00 the limit is 10:00 thirty days ago, and a file last written a
            // minute before that is purged; iDays 0 puts the limit at now.
            DateTime limit = DateTime.Now.AddDays(-iDays);
            string[] arrOld = DictContWrapper.DictPropController.GetDictationPaths(sFolder, true, false)
                .Where(s => File.GetLastWriteTime(s) < limit).ToArray();
            if (!bKeepDocs)
            {
                foreach (string sDictFileSpec in arrOld)
                {
                    IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
                    // The main document comes first, then the attachments; a null property object
                    // gives a sequence holding one null, which the next line skips.
                    foreach (string sDoc in new[] { dictProp?.MainDocumentFileName }.Concat(dictProp?.AttachedDocuments ?? new string[0]))
                    {
                        // Only the document's file name is kept, and it is looked for in the
                        // dictation's own folder, so a document stored anywhere else is left
                        // alone.
                        string sDocFileSpec = string.IsNullOrEmpty(sDoc) ? null : Path.Combine(Path.GetDirectoryName(sDictFileSpec), Path.GetFileName(sDoc));
                        if (sDocFileSpec != null && File.Exists(sDocFileSpec))
                        {
                            File.Delete(sDocFileSpec);
                        }
                    }
                }
            }
            DeleteHelper.deleteDictations(arrOld, false, false);
        }
    }
}
