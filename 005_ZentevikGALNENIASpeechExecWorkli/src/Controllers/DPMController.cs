using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Joins the portable recorder (DPM) to the Worklist: its drive, its tree node, the state of
    /// the download and the start-download command, and the transfer of its settings.
    /// </summary>
    internal class DPMController
    {
        private static readonly DPMController s_instance = new DPMController();

        private readonly DPMHandler _dpm = new DPMHandler();

        #region Properties

        internal static DPMController I
        {
            get { return s_instance; }
        }

        internal DPMHandler DPM
        {
            get { return _dpm; }
        }

        internal bool DPMDownloadRunning { get; set; }

        /// <summary>Set when a download at startup kept the new dictation from being created.</summary>
        internal bool DPMDownloadSupressedCreateNewDict { get; set; }

        internal bool IgnoreNextJogDialReleasedEvent { get; set; }

        /// <summary>The drive of the connected recorder; empty while none is connected.</summary>
        internal string DriveLetter
        {
            get { return _dpm.DriveLetter; }
        }

        /// <summary>The connected recorder's type for the about box, "-" while none is connected.</summary>
        internal string DPMInfoForAboutBox
        {
            get { return _dpm.ConnectedDeviceCount == 1 ? _dpm.DpmDeviceType.ToString() : "-"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the given message and answers false unless exactly one recorder is connected.
        /// </summary>
        internal bool isOnlyOneDPMConnected(string sNoDeviceMessage, string sTooManyDevicesMessage)
        {
            Trace.LogEnter("DPMController", "isOnlyOneDPMConnected");
            if (_dpm.ConnectedDeviceCount == 1)
                return true;
            MessageBox.Show(FormManager.I.TopMostForm, _dpm.ConnectedDeviceCount == 0 ? sNoDeviceMessage : sTooManyDevicesMessage,
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        /// <summary>
        /// Points the recorder node at the recorder's drive (empty while none is connected) and
        /// brings the start-download command in line.
        /// </summary>
        internal void updateDPMNodeFolder()
        {
            Trace.LogEnter("DPMController", "updateDPMNodeFolder");
            DPMNode.I.FolderPath = DriveLetter;
            updateStartDPMDownloadFunctionality();
        }

        /// <summary>The download can start while the recorder node has a folder and none runs.</summary>
        internal void updateStartDPMDownloadFunctionality()
        {
            Trace.LogEnter("DPMController", "updateStartDPMDownloadFunctionality");
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD,
                !string.IsNullOrEmpty(DPMNode.I.FolderPath) && !DPMDownloadRunning, true);
        }

        /// <summary>Downloads from the recorder's manual path unless a download already runs.</summary>
        internal void startManualPathDPMDownloadIfNotRunning()
        {
            Trace.LogEnter("DPMController", "startManualPathDPMDownloadIfNotRunning");
            if (DPMDownloadRunning || string.IsNullOrEmpty(DriveLetter))
                return;
            try
            {
                DPMDownloadRunning = true;
                DPMAutoDownloadHelper.I.performDPMAutoDownload(enDPMDownloadType.FromDPM);
            }
            finally
            {
                DPMDownloadRunning = false;
            }
        }

        internal void showSettingsDialog(bool bShowWizard, DPMAdvancedSettingsPage advSettPage = default(DPMAdvancedSettingsPage))
        {
            throw new NotImplementedException("W: DPM settings dialog");
        }

        internal void transferSettingsToDPM() { throw new NotImplementedException("W: DPM settings transfer"); }

        internal void transferSettingsFromDPM() { throw new NotImplementedException("W: DPM settings transfer"); }

        internal void importDPMSettingsFromFile() { throw new NotImplementedException("W: DPM settings file"); }

        internal void exportDPMSettingsToFile() { throw new NotImplementedException("W: DPM settings file"); }

        #endregion
    }
}
