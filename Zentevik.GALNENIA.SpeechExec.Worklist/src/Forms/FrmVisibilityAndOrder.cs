using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Lets the user choose which items (dictation properties or list columns) are shown, ticked,
    /// and their order, moved up and down. Items are given as id and text; the choice is read
    /// back as comma-separated ids: <see cref="PropertiesOrder"/> (all, in order) and
    /// <see cref="HiddenProperties"/> (the unticked).
    /// </summary>
    internal class FrmVisibilityAndOrder : FrmBase
    {
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        internal FrmVisibilityAndOrder(string title, IEnumerable<KeyValuePair<string, string>> items, string hiddenIds, string orderIds)
        {
            Text = title;
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(360, 320));
            ShowInTaskbar = false;
            Padding = new Padding(8);

            // Items named in the stored order come first in that order, the others after them in
            // their own order.
            List<string> order = split(orderIds);
            List<string> hidden = split(hiddenIds);
            foreach (KeyValuePair<string, string> item in items.OrderBy(i => order.Contains(i.Key) ? order.IndexOf(i.Key) : order.Count))
            {
                _list.Items.Add(new ListItem(item.Key, item.Value), !hidden.Contains(item.Key));
            }

            var btnUp = new Button { Text = WLStrings.TEXT_MOVE_UP, Dock = DockStyle.Top };
            var btnDown = new Button { Text = WLStrings.TEXT_MOVE_DOWN, Dock = DockStyle.Top };
            var btnOK = new Button { Text = WLStrings.TEXT_OK, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = WLStrings.TEXT_CANCEL, Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            btnUp.Click += (s, e) => moveSelected(-1);
            btnDown.Click += (s, e) => moveSelected(1);
            var buttons = new Panel { Dock = DockStyle.Right, Width = 100, Padding = new Padding(8, 0, 0, 0) };
            buttons.Controls.AddRange(new Control[] { btnDown, btnUp, btnCancel, btnOK });
            Controls.Add(_list);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>The ids of all items in the chosen order.</summary>
        internal string PropertiesOrder => string.Join(",", _list.Items.Cast<ListItem>().Select(i => i.ID));

        /// <summary>The ids of the items not ticked.</summary>
        internal string HiddenProperties => string.Join(",", Enumerable.Range(0, _list.Items.Count).Where(i => !_list.GetItemChecked(i)).Select(i => ((ListItem)_list.Items[i]).ID));

        internal CheckedListBox List => _list;

        /// <summary>Moves the selected item one place up (-1) or down (1).</summary>
        internal void moveSelected(int step)
        {
            int index = _list.SelectedIndex;
            if (index < 0 || index + step < 0 || index + step >= _list.Items.Count)
            {
                return;
            }
            object item = _list.Items[index];
            bool isChecked = _list.GetItemChecked(index);
            _list.Items.RemoveAt(index);
            _list.Items.Insert(index + step, item);
            _list.SetItemChecked(index + step, isChecked);
            _list.SelectedIndex = index + step;
        }

        private static List<string> split(string ids)
        {
            return (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private class ListItem
        {
            internal ListItem(string id, string text)
            {
                ID = id;
                Text = text;
            }

            internal string ID { get; }

            internal string Text { get; }

            public override string ToString() => Text;
        }
    }
}
