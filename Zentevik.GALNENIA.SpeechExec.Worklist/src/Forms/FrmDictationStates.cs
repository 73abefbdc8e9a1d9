using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Lets the user choose one of the state options of <see cref="ChangeDictationStateVM"/> for
    /// the selected dictations, and whether their positions are reset. OK is enabled once an
    /// option is chosen; the choice is stored in the view model's SelectedStateOption.
    /// </summary>
    internal class FrmDictationStates : FrmBase
    {
        private readonly ListBox lstStates = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Label lblWarning = new Label { Dock = DockStyle.Bottom, Height = 40, ForeColor = Color.DarkRed };
        private readonly CheckBox chkResetPosition = new CheckBox { Dock = DockStyle.Bottom, Height = 24, Text = "Reset dictation position" };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };

        public FrmDictationStates()
        {
            Trace.LogEnter("FrmDictationStates", "FrmDictationStates");
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(360, 300));
            ShowInTaskbar = false;
            Padding = new Padding(8);
            Text = WLStrings.MESSAGE_TITLE_CHANGING_DICT_STATES;
            Controls.Add(lstStates);
            Controls.Add(lblWarning);
            Controls.Add(chkResetPosition);
            DialogLayout.AddButtonRow(this, btnOK, new Button { Text = WLStrings.TEXT_CANCEL, DialogResult = DialogResult.Cancel });

            ChangeDictationStateVM.I.SelectedStateOption = null;
            lstStates.DisplayMember = "Name";
            foreach (DictationStateOption option in ChangeDictationStateVM.I.StateOptions)
            {
                lstStates.Items.Add(option);
            }
            lstStates.ClearSelected();
            lstStates.SelectedIndexChanged += (s, e) =>
            {
                DictationStateOption option = lstStates.SelectedItem as DictationStateOption;
                ChangeDictationStateVM.I.SelectedStateOption = option;
                lblWarning.Text = option != null && option.HasWarning ? option.WarningMessage : "";
                btnOK.Enabled = option != null;
            };
            lstStates.DoubleClick += (s, e) => { if (btnOK.Enabled) btnOK.PerformClick(); };
        }

        /// <summary>The initial state of the reset check box.</summary>
        public bool AutomaticallyResetDictationPositions
        {
            set { chkResetPosition.Checked = value; }
        }

        /// <summary>Whether the user chose to reset the dictation positions.</summary>
        public bool ResetDictationPosition
        {
            get { return chkResetPosition.Checked; }
        }
    }
}
