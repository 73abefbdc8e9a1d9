/*
 * A dialog where the user picks the audio format, the output folder and the sequence options
 * before a sequenced recording starts. All values live in the shared SequencedRecordingManager.I
 * object. The constructor fills the folder combo box first and then copies the manager's settings
 * into the controls, because choosing the saved folder needs the list to be filled already. When
 * Start is clicked, the control values are written back to the manager, the chosen folder is
 * checked for write access, and the dialog closes with OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    public class FrmSeqRecording : FrmBase
    {
        #region Private fields and properties
        /// <summary>
        /// Created in the constructor to watch the auto-sequence checkbox together with the
        /// interval editor; disposed in Dispose.
        /// </summary>
        UICommon.UIHelper.ControlAccessHelper _controlAccessHelper;

        #region FolderComboItem class

        /// <summary>
        /// Wraps a FolderItem so the combo box shows its DisplayName through ToString. It can later
        /// be compared against either another wrapper or a bare FolderItem.
        /// </summary>
        internal class FolderComboItem
        {
            private FolderItem m_FolderItem;
            public FolderComboItem(FolderItem folderItem)
            {
                Trace.LogEnter("FolderComboItem", "FolderComboItem");
                m_FolderItem = folderItem;
            }
            public FolderItem FolderItem 
            { 
                get
                {
                    return m_FolderItem;
                }
                set
                {
                    m_FolderItem = value;
                }
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>
            /// Two wrappers are equal when they hold the same FolderItem by ==, and a wrapper also
            /// equals the FolderItem it holds. Any other object falls back to base equality.
            /// </summary>
            public override bool Equals(object obj)
            {
                FolderComboItem comboItem = obj as FolderComboItem;
                FolderItem fldItem = obj as FolderItem;
                if (comboItem != null)
                {
                    return comboItem.FolderItem == this.FolderItem;
                }
                else if (fldItem != null)
                {
                    return fldItem == this.FolderItem;
                }
                else
                {
                    return base.Equals(obj);
                }
            }
            /// <summary>
            /// The combo box is bound without a DisplayMember, so this text is what each entry
            /// shows.
            /// </summary>
            public override string ToString()
            {
                return m_FolderItem.DisplayName;
            }
        }

        #endregion

        #endregion
        GroupBox grpAudioSettings;
        Label lblAudioFormatDescription;
        CheckBox chkCreateFullDictationFromParts;
        Label lblCreatFullDictationDescription;
        Button btnCancel;
        RadioButton radDSSQualityPlay;
        RadioButton radDSSStandardPlay;
        Button btnHelp;
        GroupBox grpOuputFolder;
        ComboBox cmbOutputFolder;
        Label lblOutputFolderDescription;
        Button btnStart;
        Panel panAutoSequenceOptions;
        CheckBox chkAutoCreateSequences;
        Label lblAutoSequenceInterval;
        Label lblMinutes;
        UICommon.Controls.ExecUltraNumEditor unumAutoSequenceInterval;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The order matters: the list must exist before TransferSettingsToControls tries to select
        /// the saved folder by its text.
        /// </summary>
        public FrmSeqRecording(bool isWebDriveTargetLocation)
        {
            Trace.LogEnter("FrmSeqRecording", "FrmSeqRecording");
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            FillOutputFolderComboBox(isWebDriveTargetLocation);
            TransferSettingsToControls();

            HelpID = (int)enHelpTopic.RECORD_IN_SEQ_MODE;

            _controlAccessHelper = new UICommon.UIHelper.ControlAccessHelper();
            // Registers the checkbox and the interval editor as a pair with the helper.
            _controlAccessHelper.AddCheckWatch(chkAutoCreateSequences, unumAutoSequenceInterval);
        }

        /// <summary>
        /// Refill the combobox with matching folders for the Output folder
        /// </summary>
        private void FillOutputFolderComboBox(bool isWebDriveTargetLocation)
        {
            Trace.LogEnter("FrmSeqRecording", "FillOutputFolderComboBox");
            // If any step throws, the error is logged and shown. DataSource is then never
            // assigned, so the combo keeps the single item set up in InitializeComponent.
            try
            {
                ArrayList lstOutputFolders = new ArrayList();

                // From the finished-folder type, only the first returned folder is offered.
                FolderItem[] itemLst = UserSettController.QuickAccess.GetFoldersForType(FolderType.AUTH_FINISH_FOLDER,
                                                                                        isWebDriveTargetLocation);
                if (itemLst.Length > 0)
                {
                    if (isWebDriveTargetLocation) //Change it to first node display name whichever it is (SpeechLive or Local)
                    {// and the format to display name will be firstlevelnode + " (" + second level node + ")"
                        // Changes the returned item's DisplayName in place. For example, "X"
                        // becomes "X (" plus the top node name plus ")", and the combo shows that
                        // combined text.
                        itemLst[0].DisplayName += " (" + FolderTreeController.SpeechLiveTopNodeWithAccountName + ")";
                    }
                    lstOutputFolders.Add(new FolderComboItem(itemLst[0]));
                }

                // Suspended folder
                itemLst = UserSettController.QuickAccess.GetFoldersForType(FolderType.AUTH_SUSPENDED_FOLDER,
                                                                                isWebDriveTargetLocation);
                // Like the finished folder, only the first suspended folder is added.
                if (itemLst.Length > 0)
                {
                    if (isWebDriveTargetLocation) //Change it to first node display name whichever it is (SpeechLive or Local)
                    {
                        itemLst[0].DisplayName += " (" + FolderTreeController.SpeechLiveTopNodeWithAccountName + ")";
                    }
                    lstOutputFolders.Add(new FolderComboItem(itemLst[0]));
                }

                // All other generic folders with detination type recording
                FolderItem[] folderList = UserSettController.QuickAccess.GetFoldersForType(FolderType.GENERIC_FOLDER,
                                                                                        isWebDriveTargetLocation);

                // Generic folders follow the two special folders in list order; a null or empty
                // result adds nothing.
                if (folderList != null && folderList.Length > 0)
                {
                    foreach (FolderItem itemFolder in folderList)
                    {
                        // Two generic folders identified by fixed IDs are never offered as output
                        // folders.
                        if ((itemFolder.ID != "adaptationfoldidauth23zt5fzu3gpo") && (itemFolder.ID != "adaptationfoldidtran8fgh4j75sh16"))
                            lstOutputFolders.Add(new FolderComboItem(itemFolder));
                    }
                }

                // Binding the list replaces the combo's designer item with the FolderComboItem
                // entries.
                cmbOutputFolder.DataSource = lstOutputFolders;
            }
            catch (Exception e)
            {
                Trace.LogError(e);
                FormManager.MsgBoxError(e.Message);
            }
        }

        /// <summary>
        /// Transfer settings from the SeqRecordingManager object to the controls
        /// </summary>
        private void TransferSettingsToControls()
        {
            Trace.LogEnter("FrmSeqRecording", "TransferSettingsToControls");

            // A format other than DSS_SP or DSS_QP leaves both radio buttons unchecked.
            radDSSStandardPlay.Checked = SequencedRecordingManager.I.RecordingFormat == enAudioFormat.DSS_SP;
            radDSSQualityPlay.Checked = SequencedRecordingManager.I.RecordingFormat == enAudioFormat.DSS_QP;

            // Setting Text on the drop-down list selects the entry whose displayed text matches.
            // Any exception is swallowed so the dialog still opens; the current selection is
            // simply left as it is.
            try
            {
                if (SequencedRecordingManager.I.SelectedOutputFolderItem != null)
                {
                    cmbOutputFolder.Text = SequencedRecordingManager.I.SelectedOutputFolderItem.DisplayName;
                }
            }
            catch
            {
            }
            // Now recording properties
            chkCreateFullDictationFromParts.Checked = SequencedRecordingManager.I.CreateFullDictationFromParts;
            chkAutoCreateSequences.Checked = SequencedRecordingManager.I.CreateSequencesAutomatically;
            // The editor accepts values from 1 to 120 and starts at 10 until this line sets it.
            unumAutoSequenceInterval.Value = SequencedRecordingManager.I.AutomaticSequencesInterval;
        }

        /// <summary>
        /// Transfer settings from the controls to the SeqRecordingManager object
        /// </summary>
        private void TransferSettingsFromControls()
        {
            Trace.LogEnter("FrmSeqRecording", "TransferSettingsFromControls");

            // Any state other than standard play checked is stored as DSS_QP, including the case
            // where neither button is checked.
            SequencedRecordingManager.I.RecordingFormat = radDSSStandardPlay.Checked ? enAudioFormat.DSS_SP 
                                                                                     : enAudioFormat.DSS_QP;

            FolderComboItem foldItem = cmbOutputFolder.SelectedItem as FolderComboItem;
            // With no folder selected, the manager keeps its previous output folder.
            if (foldItem != null)
            {
                SequencedRecordingManager.I.SelectedOutputFolderItem = foldItem.FolderItem;
            }
            SequencedRecordingManager.I.CreateFullDictationFromParts = chkCreateFullDictationFromParts.Checked;
            SequencedRecordingManager.I.CreateSequencesAutomatically = chkAutoCreateSequences.Checked;
            // The editor's Value is cast to int for the manager's interval.
            SequencedRecordingManager.I.AutomaticSequencesInterval = (int)unumAutoSequenceInterval.Value;
        }

        /// <summary>
        /// Handle the start-button
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmSeqRecording", "btnStart_Click");
            // Settings are written to the manager before validation. If the write check fails, the
            // manager already holds the new values while the dialog stays open.
            TransferSettingsFromControls();
            try
            {
                // The write check runs only when a folder is set, on its path after resolvePath.
                if ((SequencedRecordingManager.I.SelectedOutputFolderItem != null) && !Common.Utility.DirectoryHelper.directoryWritable(Common.Utility.DirectoryHelper.resolvePath(SequencedRecordingManager.I.SelectedOutputFolderItem.Path)))
                {
                    FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_UNABLE_TO_WRITE_TO_OUTPUT_FOLDER);   
                    // Returning here leaves DialogResult unset, so the dialog stays open for
                    // another choice.
                    return;
                }
            }
            catch (Exception ex)
            {
                // After an exception is logged and shown, execution continues below and the dialog
                // still closes with OK.
                Trace.LogError(ex);
                FormManager.MsgBoxError(ex.Message);   
            }

            // Setting DialogResult on a modal form closes it, and the caller reads OK as the start
            // signal.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed resources, the access helper and the designer container, are released only
            // on an explicit dispose.
            if( disposing )
            {
                if (_controlAccessHelper != null)
                {
                    _controlAccessHelper.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSeqRecording));
            this.grpAudioSettings = new System.Windows.Forms.GroupBox();
            this.radDSSQualityPlay = new System.Windows.Forms.RadioButton();
            this.radDSSStandardPlay = new System.Windows.Forms.RadioButton();
            this.lblAudioFormatDescription = new System.Windows.Forms.Label();
            this.chkCreateFullDictationFromParts = new System.Windows.Forms.CheckBox();
            this.lblCreatFullDictationDescription = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.grpOuputFolder = new System.Windows.Forms.GroupBox();
            this.cmbOutputFolder = new System.Windows.Forms.ComboBox();
            this.lblOutputFolderDescription = new System.Windows.Forms.Label();
            this.panAutoSequenceOptions = new System.Windows.Forms.Panel();
            this.unumAutoSequenceInterval = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraNumEditor();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.lblAutoSequenceInterval = new System.Windows.Forms.Label();
            this.chkAutoCreateSequences = new System.Windows.Forms.CheckBox();
            this.grpAudioSettings.SuspendLayout();
            this.grpOuputFolder.SuspendLayout();
            this.panAutoSequenceOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unumAutoSequenceInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // grpAudioSettings
            // 
            resources.ApplyResources(this.grpAudioSettings, "grpAudioSettings");
            this.grpAudioSettings.Controls.Add(this.radDSSQualityPlay);
            this.grpAudioSettings.Controls.Add(this.radDSSStandardPlay);
            this.grpAudioSettings.Controls.Add(this.lblAudioFormatDescription);
            this.grpAudioSettings.Name = "grpAudioSettings";
            this.grpAudioSettings.TabStop = false;
            // 
            // radDSSQualityPlay
            // 
            resources.ApplyResources(this.radDSSQualityPlay, "radDSSQualityPlay");
            this.radDSSQualityPlay.Name = "radDSSQualityPlay";
            this.radDSSQualityPlay.TabStop = true;
            this.radDSSQualityPlay.UseVisualStyleBackColor = true;
            // 
            // radDSSStandardPlay
            // 
            resources.ApplyResources(this.radDSSStandardPlay, "radDSSStandardPlay");
            this.radDSSStandardPlay.Name = "radDSSStandardPlay";
            this.radDSSStandardPlay.TabStop = true;
            this.radDSSStandardPlay.UseVisualStyleBackColor = true;
            // 
            // lblAudioFormatDescription
            // 
            resources.ApplyResources(this.lblAudioFormatDescription, "lblAudioFormatDescription");
            this.lblAudioFormatDescription.Name = "lblAudioFormatDescription";
            // 
            // chkCreateFullDictationFromParts
            // 
            resources.ApplyResources(this.chkCreateFullDictationFromParts, "chkCreateFullDictationFromParts");
            this.chkCreateFullDictationFromParts.Name = "chkCreateFullDictationFromParts";
            // 
            // lblCreatFullDictationDescription
            // 
            resources.ApplyResources(this.lblCreatFullDictationDescription, "lblCreatFullDictationDescription");
            this.lblCreatFullDictationDescription.Name = "lblCreatFullDictationDescription";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // grpOuputFolder
            // 
            resources.ApplyResources(this.grpOuputFolder, "grpOuputFolder");
            this.grpOuputFolder.Controls.Add(this.cmbOutputFolder);
            this.grpOuputFolder.Controls.Add(this.lblOutputFolderDescription);
            this.grpOuputFolder.Name = "grpOuputFolder";
            this.grpOuputFolder.TabStop = false;
            // 
            // cmbOutputFolder
            // 
            resources.ApplyResources(this.cmbOutputFolder, "cmbOutputFolder");
            this.cmbOutputFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutputFolder.FormattingEnabled = true;
            this.cmbOutputFolder.Items.AddRange(new object[] {
            resources.GetString("cmbOutputFolder.Items")});
            this.cmbOutputFolder.Name = "cmbOutputFolder";
            // 
            // lblOutputFolderDescription
            // 
            resources.ApplyResources(this.lblOutputFolderDescription, "lblOutputFolderDescription");
            this.lblOutputFolderDescription.Name = "lblOutputFolderDescription";
            // 
            // panAutoSequenceOptions
            // 
            resources.ApplyResources(this.panAutoSequenceOptions, "panAutoSequenceOptions");
            this.panAutoSequenceOptions.Controls.Add(this.unumAutoSequenceInterval);
            this.panAutoSequenceOptions.Controls.Add(this.lblMinutes);
            this.panAutoSequenceOptions.Controls.Add(this.lblAutoSequenceInterval);
            this.panAutoSequenceOptions.Controls.Add(this.chkAutoCreateSequences);
            this.panAutoSequenceOptions.Name = "panAutoSequenceOptions";
            // 
            // unumAutoSequenceInterval
            // 
            resources.ApplyResources(this.unumAutoSequenceInterval, "unumAutoSequenceInterval");
            this.unumAutoSequenceInterval.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.unumAutoSequenceInterval.MaxValue = 120;
            this.unumAutoSequenceInterval.MinValue = 1;
            this.unumAutoSequenceInterval.Name = "unumAutoSequenceInterval";
            this.unumAutoSequenceInterval.PromptChar = ' ';
            this.unumAutoSequenceInterval.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.unumAutoSequenceInterval.Value = 10;
            // 
            // lblMinutes
            // 
            resources.ApplyResources(this.lblMinutes, "lblMinutes");
            this.lblMinutes.Name = "lblMinutes";
            // 
            // lblAutoSequenceInterval
            // 
            resources.ApplyResources(this.lblAutoSequenceInterval, "lblAutoSequenceInterval");
            this.lblAutoSequenceInterval.Name = "lblAutoSequenceInterval";
            // 
            // chkAutoCreateSequences
            // 
            resources.ApplyResources(this.chkAutoCreateSequences, "chkAutoCreateSequences");
            this.chkAutoCreateSequences.Name = "chkAutoCreateSequences";
            // 
            // FrmSeqRecording
            // 
            this.AcceptButton = this.btnStart;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panAutoSequenceOptions);
            this.Controls.Add(this.grpOuputFolder);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.chkCreateFullDictationFromParts);
            this.Controls.Add(this.lblCreatFullDictationDescription);
            this.Controls.Add(this.grpAudioSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmSeqRecording";
            this.grpAudioSettings.ResumeLayout(false);
            this.grpOuputFolder.ResumeLayout(false);
            this.panAutoSequenceOptions.ResumeLayout(false);
            this.panAutoSequenceOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unumAutoSequenceInterval)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
