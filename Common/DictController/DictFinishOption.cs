namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// How the author finished a dictation (the finish button's choice).
    /// </summary>
    public enum DictFinishOption
    {
        SendLater = 0,
        ADD_TO_SR_QUEUE = 1,
        SendToOfflineVoiceRecognition = 2,
        SendForTranscriptionAndVoiceRecognition = 3,
        SendForTranscriptionAndOfflineVoiceRecognition = 4,
        DELIVER_WITH_EMAIL = 5,
        DELIVER_WITH_FTP = 6,
        Misrecognized = 7,
        BadAudioQuality = 8,
        Close_DictWithEP = 9,
        Close_DictWithEPAndSR = 10,
    }
}
