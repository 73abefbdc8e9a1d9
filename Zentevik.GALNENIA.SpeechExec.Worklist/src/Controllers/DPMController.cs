using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Joins the portable recorder (DPM) to the Worklist: its drive, its tree node, the state of
    /// the download and the start-download command, and the transfer of its settings (the
    /// Worklist's DPM_ settings, kept on the recorder in DPM_SETTINGS_FILE_NAME).
    /// </summary>
    internal class DPMController
    {
        private const string DPM_SETTINGS_FILE_NAME = "DPMSettings.xml";

        private static readonly DPMController s_instance = new DPMController();

        private readonly DPMHandler _dpm = new DPMHandler();

        private DPMController()
        {
            _dpm.DeviceReady += onDeviceReady;
            _dpm.DeviceDisconnected += onDeviceDisconnected;
        }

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

        /// <summary>Runs the automatic download (from the recorder or its manual path) unless one already runs.</summary>
        internal void startManualPathDPMDownloadIfNotRunning()
        {
            Trace.LogEnter("DPMController", "startManualPathDPMDownloadIfNotRunning");
            if (DPMDownloadRunning)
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

        /// <summary>
        /// The wizard lets the user pick the recorder type (locked to the connected recorder's);
        /// the advanced settings open the recorder's settings file (written first from the
        /// Worklist's when the recorder holds none) in its program.
        /// </summary>
        internal void showSettingsDialog(bool bShowWizard, DPMAdvancedSettingsPage advSettPage = default(DPMAdvancedSettingsPage))
        {
            Trace.LogEnter("DPMController", "showSettingsDialog", "{0}, {1}", bShowWizard, advSettPage);
            if (bShowWizard)
            {
                using (FrmDPMDeviceList frm = new FrmDPMDeviceList())
                {
                    EnumValueCollection types = new EnumValueCollection();
                    types.AddRange(Enum.GetValues(typeof(enDpmDeviceType)).Cast<enDpmDeviceType>().Select(t => new EnumValue((int)t, t.ToString())));
                    frm.DataSource = types;
                    frm.SelectedIndex = types.GetIndexToValue(new ExecId((int)UserSettController.QuickAccess.DPM_DeviceType));
                    if (frm.ShowDialog(FormManager.I?.TopMostForm) == DialogResult.OK && frm.SelectedItem is EnumValue)
                        UserSettController.QuickAccess.DPM_DeviceType = (enDpmDeviceType)((ExecId)((EnumValue)frm.SelectedItem).Value).Id;
                }
                return;
            }
            if (!isOnlyOneDPMConnected(WLStrings.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLStrings.MESSAGE_ERROR_TOO_MUCH_DEVICES))
                return;
            if (!File.Exists(RecorderSettingsFile))
                writeSettings(RecorderSettingsFile);
            Process.Start(new ProcessStartInfo(RecorderSettingsFile) { UseShellExecute = true });
        }

        internal void transferSettingsToDPM()
        {
            Trace.LogEnter("DPMController", "transferSettingsToDPM");
            if (isOnlyOneDPMConnected(WLStrings.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLStrings.MESSAGE_ERROR_TOO_MUCH_DEVICES))
                writeSettings(RecorderSettingsFile);
        }

        internal void transferSettingsFromDPM()
        {
            Trace.LogEnter("DPMController", "transferSettingsFromDPM");
            if (isOnlyOneDPMConnected(WLStrings.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLStrings.MESSAGE_ERROR_TOO_MUCH_DEVICES) && File.Exists(RecorderSettingsFile))
                readSettings(RecorderSettingsFile);
        }

        /// <summary>Puts the settings of a file the user picks on the recorder.</summary>
        internal void importDPMSettingsFromFile()
        {
            Trace.LogEnter("DPMController", "importDPMSettingsFromFile");
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "XML (*.xml)|*.xml" })
            {
                if (dlg.ShowDialog(FormManager.I?.TopMostForm) == DialogResult.OK)
                    File.Copy(dlg.FileName, RecorderSettingsFile, true);
            }
        }

        /// <summary>Saves the recorder's settings (the Worklist's when it holds none) to a file the user picks.</summary>
        internal void exportDPMSettingsToFile()
        {
            Trace.LogEnter("DPMController", "exportDPMSettingsToFile");
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", FileName = DPM_SETTINGS_FILE_NAME })
            {
                if (dlg.ShowDialog(FormManager.I?.TopMostForm) != DialogResult.OK)
                    return;
                if (File.Exists(RecorderSettingsFile))
                    File.Copy(RecorderSettingsFile, dlg.FileName, true);
                else
                    writeSettings(dlg.FileName);
            }
        }

        private string RecorderSettingsFile
        {
            get { return Path.Combine(DriveLetter, DPM_SETTINGS_FILE_NAME); }
        }

        private static SettingID[] DPMSettingIDs
        {
            get
            {
                return typeof(SettingIDs).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.Name.StartsWith("DPM_")).Select(f => (SettingID)f.GetValue(null)).ToArray();
            }
        }

        private static void writeSettings(string fileSpec)
        {
            new XElement("DPMSettings", DPMSettingIDs.Select(id => new XElement("Setting", new XAttribute("ID", id.ID),
                new XAttribute("Value", UserSettController.I.getStringItem(id).Value)))).Save(fileSpec);
        }

        private static void readSettings(string fileSpec)
        {
            SettingID[] ids = DPMSettingIDs;
            foreach (XElement setting in XElement.Load(fileSpec).Elements("Setting"))
            {
                SettingID id = ids.FirstOrDefault(i => i.ID == (string)setting.Attribute("ID"));
                if (id != null)
                    UserSettController.I.setStringItemValue(id, (string)setting.Attribute("Value"), false);
            }
            UserSettController.I.save();
        }

        /// <summary>
        /// A recorder was connected: its settings are loaded when so set, its node shows it and
        /// the automatic download starts.
        /// </summary>
        private void onDeviceReady(long id)
        {
            Trace.LogEnter("DPMController", "onDeviceReady", "{0}", id);
            Form mainForm = WorklistMainClass.I?.MainForm;
            if (mainForm != null && mainForm.InvokeRequired)
            {
                mainForm.BeginInvoke(new Action<long>(onDeviceReady), id);
                return;
            }
            if (UserSettController.QuickAccess.DPM_LoadDPMSettingsAutomatically && _dpm.ConnectedDeviceCount == 1 && File.Exists(RecorderSettingsFile))
                readSettings(RecorderSettingsFile);
            updateDPMNodeFolder();
            startManualPathDPMDownloadIfNotRunning();
        }

        private void onDeviceDisconnected(long id)
        {
            Trace.LogEnter("DPMController", "onDeviceDisconnected", "{0}", id);
            Form mainForm = WorklistMainClass.I?.MainForm;
            if (mainForm != null && mainForm.InvokeRequired)
            {
                mainForm.BeginInvoke(new Action<long>(onDeviceDisconnected), id);
                return;
            }
            updateDPMNodeFolder();
        }

        #endregion
    }
}
