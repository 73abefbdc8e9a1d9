namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow
{
    /// <summary>What opening a dictation does: the window, whether it may change the dictation, and the warning to show.</summary>
    internal class WorkflowDetails
    {
        internal WorkflowDetails(WorkflowAction action, string warningMessage = null)
        {
            Action = action;
            WarningMessage = warningMessage;
        }

        internal WorkflowAction Action { get; }

        /// <summary>The dictation is only listened to.</summary>
        internal bool IsReadOnly => Action == WorkflowAction.PlayerLimited || Action == WorkflowAction.SimplePlayer;

        internal string WarningMessage { get; }

        internal bool HasWarningMessage => !string.IsNullOrEmpty(WarningMessage);
    }
}
