namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    /// <summary>
    /// What opening a dictation leads to, whether it opens read-only, and the warning the user
    /// gets first.
    /// </summary>
    internal class WorkflowDetails
    {
        internal WorkflowAction Action;
        internal bool IsReadOnly;
        internal string WarningMessage;

        internal bool HasWarningMessage
        {
            get { return !string.IsNullOrEmpty(WarningMessage); }
        }
    }
}
