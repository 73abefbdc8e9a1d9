/*
 * Thrown when no smart key is connected; its fixed text is also the LocalizedMessage shown to the
 * user.
 */
namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions
{
    /// <summary>No smart key is connected.</summary>
    public class DongleNotFoundException : DongleBaseException
    {
        public DongleNotFoundException() : base("No smart key is connected.")
        {
        }
    }
}
