using System.Windows.Forms;

namespace SpeechExec.Core.WinAPI
{
    /// <summary>Facts about the Windows session the program runs in.</summary>
    public class WinApiFunctionality
    {
        /// <summary>True when the program runs in a remote desktop / terminal services session.</summary>
        public virtual bool IsRunningInTerminalServices
        {
            get { return SystemInformation.TerminalServerSession; }
        }
    }
}
