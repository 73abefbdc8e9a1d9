/*
 * Carries what attaching or detaching a document on one cloud dictation is given into the thread
 * that runs it. The constructors chain, each setting the fields of the shorter one before its own,
 * so anything not passed keeps its default.
 */
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;

namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>What attaching a document to a cloud dictation, or detaching it, is given.</summary>
    public class AttachDetachDocumentThreadParam : WebDriveThreadParamBase
    {
        /// <summary>
        /// The document path and password stay null, and OperationType stays
        /// default(DocumentOperationType).
        /// </summary>
        public AttachDetachDocumentThreadParam(string dictationFileSpec)
        {
            DictationFileSpec = dictationFileSpec;
        }

        public AttachDetachDocumentThreadParam(string dictationFileSpec, string documentFilePath, string password)
            : this(dictationFileSpec)
        {
            DocumentFilePath = documentFilePath;
            Password = password;
        }

        public AttachDetachDocumentThreadParam(string dictationFileSpec, string documentFilePath, string password, DocumentOperationType operationType)
            : this(dictationFileSpec, documentFilePath, password)
        {
            OperationType = operationType;
        }

        public string DictationFileSpec { get; private set; }

        public string DocumentFilePath { get; private set; }

        public string Password { get; private set; }

        /// <summary>
        /// Only the four-argument constructor sets this.
        /// </summary>
        public DocumentOperationType OperationType { get; private set; }
    }
}
