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
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(320, 80));
            Padding = new Padding(8);
            Controls.Add(m_txtName);
            DialogLayout.AddButtonRow(this, m_btnOK, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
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
