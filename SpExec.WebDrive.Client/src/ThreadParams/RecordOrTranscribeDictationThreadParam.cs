/*
 * Carries the dictation paths and the step type into the step's thread. The paths and flags can be
 * changed after construction, unlike OperationType.
 */
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;

namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>
    /// One step of recording or transcribing a cloud dictation, run in its own thread.
    /// </summary>
    public class RecordOrTranscribeDictationThreadParam : WebDriveThreadParamBase
    {
        public RecordOrTranscribeDictationThreadParam(string dictationFileSpec, RecordOrTranscribeDictationType operationType)
        {
            DictationFileSpec = dictationFileSpec;
            OperationType = operationType;
        }

        /// <summary>
        /// Chains to the two-argument constructor, then adds the new path; with the shorter
        /// constructor NewDictationFileSpec stays null.
        /// </summary>
        public RecordOrTranscribeDictationThreadParam(string dictationFileSpec, string newDictationFileSpec, RecordOrTranscribeDictationType operationType)
            : this(dictationFileSpec, operationType)
        {
            NewDictationFileSpec = newDictationFileSpec;
        }

        public string DictationFileSpec { get; set; }

        public string NewDictationFileSpec { get; set; }

        public RecordOrTranscribeDictationType OperationType { get; private set; }

        /// <summary>
        /// Both flags start false, since no constructor sets them; they match the same-named
        /// properties of IRecordOrTranscribeDictationView.
        /// </summary>
        public bool SimplePlayerRequested { get; set; }

        public bool IsCheckOutStopped { get; set; }
    }
}
