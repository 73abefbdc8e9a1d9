namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The workflow events about which the author may be told by mail.
    /// </summary>
    public enum enNotificationStates
    {
        PlayingStarted = 0,
        PlayingSuspended = 1,
        PlayingFinished = 2,
        SR_Offline_Doc_Arrived_Ready_ToWork = 3,
    }
}
