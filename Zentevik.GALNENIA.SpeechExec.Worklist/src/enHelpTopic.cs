namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>Topics of the Worklist's help file (<see cref="Help"/>) that windows open by name.</summary>
    internal enum enHelpTopic
    {
        RECORD_IN_SEQ_MODE = 106,
    }
}
