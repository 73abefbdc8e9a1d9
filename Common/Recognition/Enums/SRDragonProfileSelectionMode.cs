namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>
    /// Which profile offline recognition uses: the author's own, or the one set in the SR settings.
    /// </summary>
    public enum SRDragonProfileSelectionMode
    {
        AuthorProfile = 0,
        SRManaged = 1,
    }
}
