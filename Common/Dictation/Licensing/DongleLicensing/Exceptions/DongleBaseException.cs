using System;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions
{
    /// <summary>
    /// A smart-key licensing failure; LocalizedMessage is the text shown to the user.
    /// </summary>
    public class DongleBaseException : Exception
    {
        public DongleBaseException(string localizedMessage) : base(localizedMessage)
        {
            LocalizedMessage = localizedMessage;
        }

        public string LocalizedMessage { get; private set; }
    }
}
