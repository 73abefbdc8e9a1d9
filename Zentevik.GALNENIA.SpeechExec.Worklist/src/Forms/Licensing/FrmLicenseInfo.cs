using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing
{
    /// <summary>
    /// Shows the enterprise licence held from the smart key: whether it was requested, its state,
    /// the key's serial number and the time left.
    /// </summary>
    public class FrmLicenseInfo : FrmBase
    {
        private readonly Label _lblInfo = new Label { Dock = DockStyle.Fill };

        public FrmLicenseInfo()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(10);
            ClientSize = new Size(360, 110);
            Controls.Add(_lblInfo);
        }

        /// <summary>Shows what the last licence request got.</summary>
        public void SetLicenseInfo(bool bRequested, DongleLicenseState state, string serialNumber, TimeSpan remainingTime)
        {
            Trace.LogEnter("FrmLicenseInfo", "SetLicenseInfo");
            _lblInfo.Text = string.Join(Environment.NewLine, bRequested, state, serialNumber, remainingTime);
        }
    }
}
