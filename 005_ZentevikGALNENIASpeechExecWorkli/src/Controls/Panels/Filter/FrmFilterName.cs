using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter
{
    /// <summary>
    /// Asks for the name a filter is saved under; OK stays off while the name is empty or
    /// already taken by another filter (compared without case).
    /// </summary>
    internal class FrmFilterName : FrmBase
    {
        private readonly TextBox m_txtName = new TextBox { Dock = DockStyle.Top };
        private readonly Button m_btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly List<string> m_existingNames;

        internal FrmFilterName(string sFilterName, List<string> existingNamesLowerCase)
        {
            m_existingNames = existingNamesLowerCase ?? new List<string>();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 80);
            Padding = new Padding(8);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(m_btnOK);
            Controls.Add(m_txtName);
            Controls.Add(buttons);
            AcceptButton = m_btnOK;
            CancelButton = cancel;
            m_txtName.TextChanged += (s, e) => updateOK();
            m_txtName.Text = sFilterName ?? "";
            updateOK();
        }

        /// <summary>The name entered, without surrounding blanks.</summary>
        internal string FilterName
        {
            get { return m_txtName.Text.Trim(); }
        }

        private void updateOK()
        {
            m_btnOK.Enabled = FilterName != "" && !m_existingNames.Contains(FilterName.ToLower());
        }
    }
}
