using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A main window that can be minimized away and brought back: restoring puts it back to its
    /// normal size, activating shows it in front.
    /// </summary>
    public class SpecialMinimizableForm : FrmSpecialRestorable
    {
        /// <summary>Brings a minimized window back to its normal size.</summary>
        public virtual void restoreSizeFromUserLocalPreferences()
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
        }

        /// <summary>Shows the window, restores it and puts it in front.</summary>
        internal virtual void activateWindow()
        {
            if (!Visible) Show();
            restoreSizeFromUserLocalPreferences();
            Activate();
        }
    }
}
