using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>A dialog that lets the user pick one entry of a list, with OK and Cancel.</summary>
    public class FrmList : FrmBase
    {
        protected ListBox listBox;

        public FrmList()
        {
            listBox = new ListBox { Dock = DockStyle.Fill, Name = "listBox" };
            Controls.Add(listBox);
            DialogLayout.AddButtonRow(this, new Button { Text = "OK", DialogResult = DialogResult.OK }, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
        }

        /// <summary>The entries to pick from.</summary>
        public object DataSource
        {
            get { return listBox.DataSource; }
            set { listBox.DataSource = value; }
        }

        public int SelectedIndex
        {
            get { return listBox.SelectedIndex; }
            set { listBox.SelectedIndex = value; }
        }

        /// <summary>The entry picked (null if none).</summary>
        public object SelectedItem
        {
            get { return listBox.SelectedItem; }
        }
    }
}
