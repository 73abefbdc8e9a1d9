/*
 * Holds the outcome of one file operation in mutable fields that the operation fills in and
 * callers read, as copyDictations reads UserAborted, OperationHappened and DestinationFileInfo.
 */
using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The outcome of copying, moving, renaming or encrypting one dictation file.
    /// </summary>
    internal class FileOperationResult
    {
        /// <summary>
        /// Sets only OperationHappened; the other fields keep their defaults until assigned.
        /// </summary>
        internal FileOperationResult(bool operationHappened)
        {
            OperationHappened = operationHappened;
        }

        internal bool OperationHappened;
        internal bool ErrorHappened;
        internal bool UserAborted;
        internal Exception LastException;
        internal FileInfo DestinationFileInfo;
        internal enFileOpDialogResult AlwaysOverwriteExistingDestination = enFileOpDialogResult.NONE;
        internal string FileName;
        internal string Password;
    }
}
