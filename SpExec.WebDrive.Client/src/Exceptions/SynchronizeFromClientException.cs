using System;

namespace SpExec.WebDrive.Client.Exceptions
{
    /// <summary>
    /// Synchronising local changes to the server failed; the cause is the inner exception.
    /// </summary>
    public class SynchronizeFromClientException : Exception
    {
        public SynchronizeFromClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
