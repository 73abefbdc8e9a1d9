using System;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Decides what opening a dictation leads to (recorder, player, simple player, recognizer,
    /// correction window or nothing); the rules come with job W8.
    /// </summary>
    internal static class WorkflowHelper
    {
        internal static WorkflowDetails GetWorkflowDetails(IDictationProperty dict) { throw new NotImplementedException(); }

        internal static WorkflowDetails GetWorkflowDetails(DSFILELIST.DICTATIONRow row) { throw new NotImplementedException(); }

        internal static WorkflowDetails GetWorkflowDetails(bool isStandard, bool isRSO, string dictFileSpec, bool isSrDictation, bool hasAttachedDocument, enDictationState state,
            bool dragonAvailable, bool isOwnDictation, bool useDigitalTranscriptionForPendingSr) { throw new NotImplementedException(); }
    }
}
