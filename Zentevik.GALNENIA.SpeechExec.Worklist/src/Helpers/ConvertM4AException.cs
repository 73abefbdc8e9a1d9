using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>An m4a dictation could not be converted to WAV; LocalizedMessage is shown to the user.</summary>
    internal class ConvertM4AException : Exception
    {
        internal ConvertM4AException(string localizedMessage) : base(localizedMessage)
        {
        }

        internal string LocalizedMessage
        {
            get { return Message; }
        }
    }
}
