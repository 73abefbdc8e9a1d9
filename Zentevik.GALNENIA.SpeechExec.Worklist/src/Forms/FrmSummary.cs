/*
 * Lists log items in two columns, one row per AddLogItem call, and keeps each LogItem in its row's
 * Tag. A double click on a selected row whose FullDescription is not empty opens that text modally
 * in a FrmWarningList over this window. A single OK button serves as both accept and cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Lists log items (name and result, e.g. the tested delivery plugins); a double click on an
    /// item with a detailed text shows that text.
    /// </summary>
    internal class FrmSummary : FrmBase
    {
        /// <summary>
        /// The header is hidden, so the two columns have no titles.
        /// </summary>
        private readonly ListView _lvItems = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };

        public FrmSummary()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            _lvItems.Columns.Add("", 200);
            _lvItems.Columns.Add("", 300);
            // It is added after the list, so it docks first at the bottom and the filling list
            // takes the rest of the window.
            Button close = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_lvItems);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;
            _lvItems.DoubleClick += (s, e) => showFullDescription();
        }

        /// <summary>Adds the item to the list.</summary>
        internal void AddLogItem(LogItem li)
        {
            // The name goes in the first column and the description in the second; Tag keeps the
            // item for the double click.
            ListViewItem item = new ListViewItem(new[] { li.ItemName, li.Description }) { Tag = li };
            _lvItems.Items.Add(item);
        }

        private void showFullDescription()
        {
            // A double click with no row selected does nothing.
            if (_lvItems.SelectedItems.Count == 0) return;
            LogItem li = (LogItem)_lvItems.SelectedItems[0].Tag;
            if (string.IsNullOrEmpty(li.FullDescription)) return;
            // The using block disposes the detail window once its modal display ends.
            using (FrmWarningList frm = new FrmWarningList(li.ItemName))
            {
                frm.textWarnings.Text = li.FullDescription;
                frm.ShowDialog(this);
            }
        }
    }
}
