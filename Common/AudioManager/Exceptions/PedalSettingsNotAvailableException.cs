using System;

namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Exceptions
{
    /// <summary>The connected foot control does not support pedal style changes.</summary>
    public class PedalSettingsNotAvailableException : Exception
    {
        public PedalSettingsNotAvailableException(string message) : base(message)
        {
        }

        public string LocalizedMessage
        {
            get { return Message; }
        }
    }
}
