using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A main window that can be minimized away to its tray icon and brought back: restoring puts
    /// it back to its normal size, activating shows it in front.
    /// </summary>
    public class SpecialMinimizableForm : FrmSpecialRestorable
    {
        /// <summary>The window's tray icon; a double click on it brings the window back.</summary>
        protected TrayIconWrapper m_trayIconWrapper = new TrayIconWrapper();

        /// <summary>The window state to go back to when the window is shown again.</summary>
        protected FormWindowState m_prevWindowState = FormWindowState.Normal;

        /// <summary>Whether the window keeps its taskbar button while minimized.</summary>
        protected bool m_bShowInTaskbarWhenMinimized = true;

        public SpecialMinimizableForm()
        {
            m_trayIconWrapper.IconDoubleClick += (s, e) => activateWindow();
        }

        /// <summary>Shows the tray icon with the window's icon and title.</summary>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            m_trayIconWrapper.Icon = Icon;
            m_trayIconWrapper.Text = Text;
            m_trayIconWrapper.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_trayIconWrapper.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>Removes the data bindings of the control and all controls in it.</summary>
        protected void clearChildBindings(Control control)
        {
            control.DataBindings.Clear();
            foreach (Control child in control.Controls)
            {
                clearChildBindings(child);
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (WindowState == FormWindowState.Minimized) ShowInTaskbar = m_bShowInTaskbarWhenMinimized;
            else if (!ShowInTaskbar) ShowInTaskbar = true;
        }

        /// <summary>Whether the window is minimized.</summary>
        public bool Minimized => WindowState == FormWindowState.Minimized;

        /// <summary>Whether the window is minimized or hidden (e.g. in the tray).</summary>
        public bool MinimizedOrInvisible => Minimized || !Visible;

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
