/*
 * Defines a fixed set of folder kinds as shared instances, each with the ID the settings store and
 * a display text. The private constructor keeps the set closed, and Equals is not overridden, so
 * instances compare by reference. FromID maps a stored ID back to its instance through the All
 * table, and ToString gives the text shown in lists.
 */
using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.IDs
{
    /// <summary>
    /// The kinds of folders the settings define; each is stored under its <see cref="ID"/>.
    /// </summary>
    public class FolderType
    {
        public static readonly FolderType GENERIC_FOLDER = new FolderType("GENERIC_FOLDER", "Folder");
        public static readonly FolderType VIRTUAL_FOLDER = new FolderType("VIRTUAL_FOLDER", "Virtual folder");
        public static readonly FolderType AUTH_SUSPENDED_FOLDER = new FolderType("AUTH_SUSPENDED_FOLDER", "Suspended dictations");
        public static readonly FolderType AUTH_FINISH_FOLDER = new FolderType("AUTH_FINISH_FOLDER", "Finished dictations");
        public static readonly FolderType AUTH_ARCHIVE_FOLDER = new FolderType("AUTH_ARCHIVE_FOLDER", "Archive");
        public static readonly FolderType TRAN_PENDING_FOLDER = new FolderType("TRAN_PENDING_FOLDER", "Pending dictations");
        public static readonly FolderType TRAN_SUSPENDED_FOLDER = new FolderType("TRAN_SUSPENDED_FOLDER", "Suspended transcriptions");
        public static readonly FolderType TRANSCRIBE_FINISHED_FOLDER = new FolderType("TRANSCRIBE_FINISHED_FOLDER", "Finished transcriptions");
        /// <summary>
        /// Shares its display text with AUTH_ARCHIVE_FOLDER, so the two differ only by ID.
        /// </summary>
        public static readonly FolderType TRAN_ARCHIVE_FOLDER = new FolderType("TRAN_ARCHIVE_FOLDER", "Archive");
        public static readonly FolderType INBOX_FOLDER = new FolderType("INBOX_FOLDER", "Inbox");
        public static readonly FolderType OUTBOX_FOLDER = new FolderType("OUTBOX_FOLDER", "Outbox");
        public static readonly FolderType SENT_FOLDER = new FolderType("SENT_FOLDER", "Sent items");
        public static readonly FolderType DPM_FOLDER = new FolderType("DPM_FOLDER", "Portable recorder");
        public static readonly FolderType LOCAL_WORK_FOLDER = new FolderType("LOCAL_WORK_FOLDER", "Local work folder");
        public static readonly FolderType TEMP_FOLDER = new FolderType("TEMP_FOLDER", "Temporary folder");
        public static readonly FolderType BACKUP_FOLDER = new FolderType("BACKUP_FOLDER", "Backup folder");

        /// <summary>
        /// FromID searches only this table, so a new folder kind must be added here too, or its ID
        /// will load as GENERIC_FOLDER.
        /// </summary>
        private static readonly FolderType[] All =
        {
            GENERIC_FOLDER, VIRTUAL_FOLDER, AUTH_SUSPENDED_FOLDER, AUTH_FINISH_FOLDER, AUTH_ARCHIVE_FOLDER, TRAN_PENDING_FOLDER,
            TRAN_SUSPENDED_FOLDER, TRANSCRIBE_FINISHED_FOLDER, TRAN_ARCHIVE_FOLDER, INBOX_FOLDER, OUTBOX_FOLDER, SENT_FOLDER,
            DPM_FOLDER, LOCAL_WORK_FOLDER, TEMP_FOLDER, BACKUP_FOLDER
        };

        private FolderType(string id, string text)
        {
            ID = id;
            Text = text;
        }

        public string ID { get; }

        public string Text { get; }

        /// <summary>
        /// The type stored under the ID; an unknown ID is a generic folder.
        /// </summary>
        public static FolderType FromID(string id)
        {
            // IDs match exactly and with case. "INBOX_FOLDER" gives INBOX_FOLDER, while
            // "inbox_folder", null or an unknown ID give GENERIC_FOLDER.
            return Array.Find(All, t => t.ID == id) ?? GENERIC_FOLDER;
        }

        /// <summary>
        /// Lists that show a FolderType directly show its Text, not its ID.
        /// </summary>
        public override string ToString() => Text;
    }
}
