/*
 * Collects the inputs for starting a recording or playback: dictation and special-instruction file
 * paths, an optional password, a starting position, a workflow step and barcode scan data. The
 * starting position lives in the base class's file position field, which PlayRecResult reads back
 * as the stop position.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    // PlayRecStartingInfo class stores all information which are used to start recording/playback.
    internal class PlayRecStartingInfo : PlayRecInfoBase
    {
        /// <summary>
        /// Defaults to STOP until a caller sets another recording state.
        /// </summary>
        internal enNewDictRecordingState NewDictationRecordingState = enNewDictRecordingState.STOP;

        internal IDictationProperty DictationProperty { get; set; }

        internal bool UseStartingFilePosition;
        /// <summary>
        /// Path and password strings default to empty rather than null.
        /// </summary>
        internal String DictationFileSpec = "";
        private string m_sSpecialInstructionFileSpec = "";
        internal string SpecialInstructionFileSpec
        {
            get => m_sSpecialInstructionFileSpec;
            set => m_sSpecialInstructionFileSpec = value;
        }
        internal string DSSPassword = "";
        internal String OriginalDictationFileSpec = "";
        internal System.Windows.Controls.UserControl SequencedRecorderControl;
        internal bool CreateSequencesAutomatically;
        internal BarcodeScanArgs BarcodeScanArgs;
        /// <summary>
        /// Unlike PlayRecResult.FilePositionWhenStopped, this setter stores the value unclamped, so
        /// a negative position is kept as given.
        /// </summary>
        internal int StartingFilePosition { get => m_iFilePosition; set => m_iFilePosition = value; }
        internal bool CreateDataExchangeFileAtStart;
        internal WorkflowManager.UIWorkflowStep WorkflowStep;

        public PlayRecStartingInfo()
        {
        }
    }
}
