using System;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.Common.Environment;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow
{
    /// <summary>
    /// Decides how a dictation is opened, from the role, the edition, the dictation's state and
    /// recognition data and who worked on it last.
    /// </summary>
    internal static class WorkflowHelper
    {
        internal static WorkflowDetails GetWorkflowDetails(IDictationProperty dictProp)
        {
            return GetWorkflowDetails(dictProp.DictationFileName, dictProp.IsSrDictation, !string.IsNullOrEmpty(dictProp.MainDocumentFileName), dictProp.State, dictProp.LastUserName);
        }

        internal static WorkflowDetails GetWorkflowDetails(DSFILELIST.DICTATIONRow row)
        {
            return GetWorkflowDetails(row.FILESPEC, (bool)row["IsSrDictation"], false, (enDictationState)Convert.ToInt32(row["Status"]), row["LastUserName"] as string);
        }

        private static WorkflowDetails GetWorkflowDetails(string fileSpec, bool isSrDictation, bool hasAttachedDocument, enDictationState state, string lastUserName)
        {
            bool dragonAvailable = SingletonManager.DragonEnvironment.IsDragonAvailable && UserSettController.QuickAccess.SR_UseDragonRecognition;
            bool lastUserIsCurrentUser = string.IsNullOrEmpty(lastUserName)
                || string.Equals(lastUserName, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, StringComparison.OrdinalIgnoreCase);
            return GetWorkflowDetails(ApplicationInfo.I.IsStandard, ApplicationInfo.I.Id == AppId.RSO, fileSpec, isSrDictation, hasAttachedDocument, state,
                dragonAvailable, lastUserIsCurrentUser, UserSettController.QuickAccess.SR_CorrectionUseDigitalTranscriptionWorkflowForPending);
        }

        /// <summary>
        /// No file: nothing opens. A dictation that someone else is working on: nothing opens,
        /// with a warning. An author records it, or dictates it with recognition when it is a
        /// recognition dictation and recognition is available, and only listens to it once its
        /// transcription is finished. A transcriptionist corrects a recognised dictation when
        /// recognition is available (a pending one goes the digital way when so set), listens
        /// only to a finished one and transcribes the others in the player, the simple player in
        /// the Standard edition.
        /// </summary>
        internal static WorkflowDetails GetWorkflowDetails(bool isStandard, bool isRSO, string fileSpec, bool isSrDictation, bool hasAttachedDocument,
            enDictationState state, bool dragonAvailable, bool lastUserIsCurrentUser, bool useDigitalTranscriptionWorkflowForPending)
        {
            if (string.IsNullOrEmpty(fileSpec))
            {
                return new WorkflowDetails(WorkflowAction.None_CannotFile);
            }
            if (Utilities.isDictationInProgress(state) && !lastUserIsCurrentUser)
            {
                return new WorkflowDetails(WorkflowAction.None_DictationUsedBySomeoneElse, WLStrings.MESSAGE_WARNING_DICTATION_USED_BY_SOMEONE_ELSE);
            }

            bool finished = state == enDictationState.Finished;
            if (RoleInfo.IsAuthor)
            {
                if (finished)
                {
                    return new WorkflowDetails(WorkflowAction.PlayerLimited);
                }
                return new WorkflowDetails(isSrDictation && dragonAvailable ? WorkflowAction.OnlineRecognizer : WorkflowAction.Recorder);
            }

            bool recognised = state == enDictationState.Recognized || state == enDictationState.Corrected
                || state == enDictationState.SR_TRANSCRIBE || state == enDictationState.EP_SR_SUSPEND
                || (state == enDictationState.Pending && !useDigitalTranscriptionWorkflowForPending);
            if (isSrDictation && dragonAvailable && recognised)
            {
                return new WorkflowDetails(WorkflowAction.CorrectionWindow);
            }
            if (finished)
            {
                return new WorkflowDetails(WorkflowAction.PlayerLimited);
            }
            return new WorkflowDetails(isStandard ? WorkflowAction.SimplePlayer : WorkflowAction.Player);
        }
    }
}
