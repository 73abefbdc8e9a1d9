namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
    /// <summary>
    /// Where a new dictation goes, as chosen in the target location dialog; the values are the
    /// dialog's button indexes.
    /// </summary>
    internal enum NewDictTargetLocationUIType
    {
        SpeechDrive = 0,
        LocalNetwork = 1,
        Cancel = 2,
    }
}
