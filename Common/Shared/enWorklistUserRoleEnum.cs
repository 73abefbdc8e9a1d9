namespace Zentevik.GALNENIA.SpeechExec.Shared
{
    /// <summary>
    /// The Worklist user's role; the two naming styles of the code share the values.
    /// </summary>
    public enum enWorklistUserRoleEnum
    {
        Author = 0,
        enWLAuthorRole = Author,
        Typist = 1,
        enWLTranscriptionistRole = Typist,
    }
}
