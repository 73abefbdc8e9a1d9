using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Watches the WebDrive account while its settings are open. The settings dialog starts it
    /// and stops it when it closes; an account switch stops it for the switch.
    /// </summary>
    public class AccountScanner
    {
        public static AccountScanner I { get; } = new AccountScanner();

        public bool IsRunning { get; private set; }

        public void StartIfNeeded()
        {
            Trace.LogEnter("AccountScanner", "StartIfNeeded");
            IsRunning = true;
        }

        public void StopIfRunning()
        {
            Trace.LogEnter("AccountScanner", "StopIfRunning");
            IsRunning = false;
        }
    }
}
