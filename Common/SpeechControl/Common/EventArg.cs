using System;

namespace Zentevik.GALNENIA.SpeechExec.SpeechControl.Common
{
    /// <summary>
    /// Event data that carries one value, which handlers may set as their answer.
    /// </summary>
    public class EventArg<T> : EventArgs
    {
        public EventArg(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
