/*
 * Hosts the wizard control and drives it with Back, Next/Finish and Cancel. Each page change sets
 * the window title to the text the wizard returns for the new page. updateButtons then disables
 * Back on the first page and shows Finish instead of Next on the last. Finish calls ApplyChanges
 * and closes with OK; Cancel closes with Cancel without this form applying anything.
 * SettingsObject passes straight through to the wizard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NewUserWizard
{
    /// <summary>
    /// The window of the new-user wizard: Back and Next walk its pages, Finish on the last page
    /// stores what was entered into the settings.
    /// </summary>
    internal class FrmNewUserWizard : FrmBase
    {
        private readonly NewUserWizard m_wizard = new NewUserWizard { Dock = DockStyle.Fill };
        private readonly Button m_btnBack = new Button { Text = "< Back" };
        private readonly Button m_btnNext = new Button { Text = "Next >" };
        private readonly Button m_btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        internal FrmNewUserWizard()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterScreen, new Size(640, 480));
            // With right-to-left flow the first button added sits rightmost: Cancel on the right,
            // then Next, with Back on the left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
            buttons.Controls.Add(m_btnCancel);
            buttons.Controls.Add(m_btnNext);
            buttons.Controls.Add(m_btnBack);
            // The wizard is added first, so the button row docks at the bottom before the wizard
            // fills the rest.
            Controls.Add(m_wizard);
            Controls.Add(buttons);
            CancelButton = m_btnCancel;
            m_btnBack.Click += (s, e) => { Text = m_wizard.ShowPreviousPage(); updateButtons(); };
            m_btnNext.Click += onNextClick;
            // Button states come from the wizard's starting page before the window shows; the
            // title is first set on a page change.
            Load += (s, e) => updateButtons();
        }

        internal SettingsBase SettingsObject
        {
            get { return m_wizard.SettingsObject; }
            set { m_wizard.SettingsObject = value; }
        }

        private void onNextClick(object sender, EventArgs e)
        {
            // On the last page Next acts as Finish: the changes are applied, and setting
            // DialogResult closes the modal window.
            if (m_wizard.IsLastPage)
            {
                m_wizard.ApplyChanges();
                DialogResult = DialogResult.OK;
                return;
            }
            Text = m_wizard.ShowNextPage();
            updateButtons();
        }

        private void updateButtons()
        {
            m_btnBack.Enabled = !m_wizard.IsFirstPage;
            m_btnNext.Text = m_wizard.IsLastPage ? "Finish" : "Next >";
        }
    }
}
