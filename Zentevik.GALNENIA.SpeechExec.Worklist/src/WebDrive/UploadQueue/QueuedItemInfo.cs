/*
 * Copies one upload-queue row into a snapshot whose properties can only be set by its constructor.
 */
using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue
{
    public class QueuedItemInfo
    {
        public QueuedItemInfo(DSUploadQueue.UploadQueueRow row)
        {
            DictationId = row.DictationId;
            // The cast does not validate the stored number, so a value with no matching
            // UploadState member is still kept as State.
            State = (UploadState) row.State;
            Filename = row.Filename;
            Hierarchy = row.Hierarchy;
            WebFolderId = row.WebFolderId;
        }

        public Guid DictationId { get; private set; }
        public UploadState State { get; private set; }
        public Guid WebFolderId { get; private set; }
        public string Filename { get; private set; }
        public string Hierarchy { get; private set; }
    }
}
