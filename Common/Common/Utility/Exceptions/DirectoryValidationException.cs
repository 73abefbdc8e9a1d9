using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility.Exceptions
{
    /// <summary>
    /// A folder path that cannot be used; the inner exception tells why (e.g. the path is too long).
    /// </summary>
    public class DirectoryValidationException : Exception
    {
        public DirectoryValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
