namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// How dictation properties are written: all of them, or as edited in the properties dialog.
    /// </summary>
    public enum enPropertySaveMode
    {
        Complete = 0,
        EditMode = 1,
    }
}
