using System;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.WebLicensing
{
    /// <summary>
    /// No valid web licence was found for the function asked for.
    /// </summary>
    public class WebLicenseNotFoundException : Exception
    {
        public WebLicenseNotFoundException() : base("No valid web licence was found.")
        {
        }
    }
}
