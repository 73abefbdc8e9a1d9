using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The search panel of the dictation list: the text to look for, and a button that selects
    /// the next dictation of the list that holds it (<see cref="DictSearchHelper.findNext"/>).
    /// </summary>
    internal class FrmDictSearch : FrmBase
    {
        private readonly TextBox _txtSearch = new TextBox { Dock = DockStyle.Top };
        private readonly Label _lblResult = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };

        internal FrmDictSearch()
        {
            Text = WLStrings.TEXT_SEARCH_DICTATIONS;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Padding = new Padding(8);
            ClientSize = new Size(320, 90);
            var btnFindNext = new Button { Text = WLStrings.TEXT_FIND_NEXT, Dock = DockStyle.Right, Width = 100 };
            var btnClose = new Button { Text = WLStrings.TEXT_CANCEL, Dock = DockStyle.Right, Width = 100, DialogResult = DialogResult.Cancel };
            btnFindNext.Click += (s, e) => FindNext();
            btnClose.Click += (s, e) => Close();
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(btnFindNext);
            buttons.Controls.Add(btnClose);
            Controls.Add(_lblResult);
            Controls.Add(_txtSearch);
            Controls.Add(buttons);
            AcceptButton = btnFindNext;
            CancelButton = btnClose;
        }

        internal string SearchText
        {
            get { return _txtSearch.Text; }
            set { _txtSearch.Text = value; }
        }

        /// <summary>What the last search found ("" after a search that found a dictation).</summary>
        internal string ResultText => _lblResult.Text;

        /// <summary>Selects the next dictation that holds the text, or tells that none does.</summary>
        internal void FindNext()
        {
            Trace.LogEnter("FrmDictSearch", "FindNext");
            if (SearchText.Trim().Length == 0)
            {
                return;
            }
            _lblResult.Text = DictSearchHelper.findNext(SearchText.Trim()) != null ? "" : string.Format(WLStrings.MESSAGE_NO_DICTATION_CONTAINS_X, SearchText.Trim());
        }
    }
}
