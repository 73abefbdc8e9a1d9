using System;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
    /// <summary>
    /// An argument that cannot be used (a missing thread parameter, a password that does not match).
    /// </summary>
    public class ExArgument : ArgumentException
    {
        public ExArgument(string message) : base(message)
        {
        }
    }
}
