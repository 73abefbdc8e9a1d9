using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Common.Forms
{
    /// <summary>
    /// The about box: the product picture beside the product name and the information lines
    /// (devices, site licence) its caller hands in.
    /// </summary>
    public class FrmAboutBoxBase : Form
    {
        private readonly PictureBox _picture = new PictureBox { Dock = DockStyle.Left, SizeMode = PictureBoxSizeMode.AutoSize };
        private readonly Label _info = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
        private string _siteLicInfo;
        private string _remainingOfflineDays;

        public FrmAboutBoxBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(480, 260);
            Controls.Add(_info);
            Controls.Add(_picture);
        }

        public string GALNENIAProdName { get; set; }

        public string DPMInfo { get; set; }

        public string SpeechMikeInfo { get; set; }

        public string SpeechAirInfo { get; set; }

        public Image Picture
        {
            get { return _picture.Image; }
            set { _picture.Image = value; }
        }

        public void SetSiteLicenseInfo(string siteLicInfo, string remainingOfflineDays)
        {
            _siteLicInfo = siteLicInfo;
            _remainingOfflineDays = remainingOfflineDays;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Lines left empty (a source that failed or has nothing) are not shown.
            _info.Text = string.Join("\n\n", new[] { GALNENIAProdName, _siteLicInfo, _remainingOfflineDays, DPMInfo, SpeechMikeInfo, SpeechAirInfo }
                .Where(s => !string.IsNullOrEmpty(s)));
            base.OnLoad(e);
        }
    }
}
