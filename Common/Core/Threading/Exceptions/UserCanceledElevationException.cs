using System;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading.Exceptions
{
    /// <summary>
    /// The user declined to run a program with administrator rights.
    /// </summary>
    public class UserCanceledElevationException : Exception
    {
        public UserCanceledElevationException(Exception innerException) : base(innerException.Message, innerException)
        {
        }
    }
}
