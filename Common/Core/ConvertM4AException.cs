namespace Zentevik.GALNENIA.SpeechExec.Core
{
    /// <summary>
    /// An M4A dictation could not be converted for playback or recording.
    /// </summary>
    public class ConvertM4AException : Exceptions.SpeechExecLocalizedException
    {
        public ConvertM4AException(string localizedMessage) : base(localizedMessage)
        {
        }
    }
}
