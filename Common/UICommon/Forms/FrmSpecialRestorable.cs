using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// A resizable window that opens again with the size and place it was closed with.
    /// </summary>
    public class FrmSpecialRestorable : FrmBase
    {
        private static readonly Dictionary<string, Rectangle> LastBounds = new Dictionary<string, Rectangle>();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Rectangle bounds;
            if (LastBounds.TryGetValue(GetType().FullName, out bounds))
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = bounds;
            }
        }

        /// <summary>Shows the window again at its normal size.</summary>
        public void RestoreWindow()
        {
            if (!Visible) Show();
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            Activate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                LastBounds[GetType().FullName] = Bounds;
            }
            base.OnFormClosed(e);
        }
    }
}
