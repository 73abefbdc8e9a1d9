using System;
using System.Windows.Forms;

namespace SpeechExecLogTool.Forms.ProgressForms
{
    /// <summary>
    /// Modal progress window with a Cancel button. The job calls it from its worker thread; each
    /// call is passed to the window's thread. End closes the window.
    /// </summary>
    internal class FrmProgress : Form, IProgressCallback
    {
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top };
        private readonly Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
        private volatile bool m_bAborting;

        internal FrmProgress(string sText)
        {
            Text = sText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(360, 60);
            Controls.Add(progressBar);
            Controls.Add(btnCancel);
            btnCancel.Click += (s, e) => m_bAborting = true;
        }

        public void Begin(int minimum, int maximum)
        {
            BeginInvoke((Action)(() => { progressBar.Minimum = minimum; progressBar.Maximum = maximum; progressBar.Value = minimum; }));
        }

        public void Increment(int val)
        {
            BeginInvoke((Action)(() => progressBar.Increment(val)));
        }

        public bool IsAborting
        {
            get { return m_bAborting; }
        }

        public void End()
        {
            BeginInvoke((Action)Close);
        }
    }
}
