/*
 * Sets the workflow state of one dictation file per call, using a target state and a
 * position-reset flag taken from a thread parameter.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using SpExec.WebDrive.Client.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class ChangeDictationStateView : WebDriveViewBase, IChangeDictationStateView
    {
        private enDictationState _newState;
        private bool _resetDictPos;

        /// <summary>
        /// Built this way, neither field is assigned, so the target state keeps its enum default
        /// and the reset flag stays false.
        /// </summary>
        public ChangeDictationStateView(IProgressCallback progressForm)
            : base(progressForm)
        {
        }

        /// <summary>
        /// Both settings are copied once, and SetDictationState reuses them for every file path it
        /// is called with.
        /// </summary>
        internal ChangeDictationStateView(ChangeDictationStateThreadParam changeDictationStateThreadParam)
            : base(changeDictationStateThreadParam.ProgressCallback)
        {
            _newState = changeDictationStateThreadParam.NewState;
            _resetDictPos = changeDictationStateThreadParam.ResetDictationPosition;
        }

        public void SetDictationState(string dictationFilePath)
        {
            // Throws on failure and keeps the last user (null); the position reset comes from the
            // thread parameter.
            WorkflowManager.setDictationState(dictationFilePath, _newState, true, null, _resetDictPos);
        }
    }
}
