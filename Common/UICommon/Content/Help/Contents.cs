namespace Zentevik.GALNENIA.SpeechExec.UICommon.Content.Help
{
    /// <summary>Help topics a dialog opens (its HelpID).</summary>
    public enum Contents
    {
        DID_DictationFinishOptionsDialog = 1,
        DID_MultipleSpeakersTranscription = 169,
        DID_VoiceRecognitionWhenFinish = 172
    }
}
