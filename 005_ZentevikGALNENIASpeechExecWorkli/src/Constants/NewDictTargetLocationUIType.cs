namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
    /// <summary>
    /// Where the user chose to create a new dictation.
    /// </summary>
    internal enum NewDictTargetLocationUIType
    {
        Cancel = 0,
        LocalNetwork = 1,
        SpeechDrive = 2,
    }
}
