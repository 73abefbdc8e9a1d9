namespace Zentevik.GALNENIA.SpeechExec.Core.Exceptions
{
    /// <summary>
    /// An M4A dictation could not be converted for playback or recording.
    /// </summary>
    public class ConvertM4AException : SpeechExecLocalizedException
    {
        public ConvertM4AException(string localizedMessage) : base(localizedMessage)
        {
        }
    }
}
