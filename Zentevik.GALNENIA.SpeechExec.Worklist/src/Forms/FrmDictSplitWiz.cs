/*
 * Runs a wizard that splits one dictation file into a chosen number of parts. The form moves
 * through an intro tab, a parameters tab, a results tab and an error tab. On the parameters tab
 * the user picks the part count, an optional overlap and a file-name prefix. Next then calls
 * SplitDictation into a temporary directory, lists the parts in a grid and gives each part a copy
 * of the original's XML properties and spoken-instruction file. Finish copies the parts next to
 * the original and removes the temporary directory. The m_sTmpFilesDir, m_partsName and
 * _PartsCreated/_NumberOfCreatedParts/_PrefixOfCreatedParts fields let a Back-then-Next reuse an
 * earlier split. FormClosing deletes leftover temporary data.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;
    using System.Collections.Generic;

    using Resources;
    using Settings;
    using System.ComponentModel;
    using System.Data;
    using UICommon.Forms;
    using Helpers;
    using Analytics.Log;
    using Zentevik.GALNENIA.SpeechExec.Analytics;
    using Zentevik.GALNENIA.SpeechExec.AudioManager;
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.CheckID;
    using Zentevik.GALNENIA.SpeechExec.Common.Logging;
    using Zentevik.GALNENIA.SpeechExec.Common.Resources;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;
    using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
    using Zentevik.GALNENIA.SpeechExec.DictationManagement;
    using Zentevik.GALNENIA.SpeechExec.Exceptions.FileOperation;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
    using Zentevik.GALNENIA.SpeechExec.UICommon.Common;
    using Zentevik.GALNENIA.SpeechExec.UICommon.FormElements;
    using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
    using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
    using Zentevik.GALNENIA.SpeechExec.Delivery.Helpers;
    using Zentevik.GALNENIA.SpeechExec.DPM.DPM;
    using Zentevik.GALNENIA.SpeechExec.DictController;
    using Zentevik.GALNENIA.SpeechExec.DictPropUI;
    using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
    using Zentevik.GALNENIA.SpeechExec.Shared;
    using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions.FileOperation;
    using Zentevik.GALNENIA.SpeechExec.Common.Contracts;

    internal class FrmDictSplitWiz : FrmBase
    {
        #region Private Fields

        /// <summary>
        /// Full path handed to the constructor; it is the source of the length, the extension, the
        /// default prefix, the lock check and the target directory for Finish.
        /// </summary>
        private string m_sDictFilename; // filename
        /// <summary>
        /// Whole seconds, because the millisecond length is divided by 1000 with integer division,
        /// so 125900 ms becomes 125.
        /// </summary>
        private int m_iDictLength; // dictation length in seconds
        /// <summary>
        /// Lower-cased extension including its dot, for example ".ds2"; appended to the example
        /// part names.
        /// </summary>
        private string m_sDictExtension = "";
        /// <summary>
        /// Directory returned by SplitDictation; the empty string means no split has produced a
        /// directory yet, and every delete or copy checks for it first.
        /// </summary>
        private string m_sTmpFilesDir = "";
        /// <summary>
        /// Full paths of the split parts in the order GetDictationParts returned them; reused by
        /// the XML and spoken-instruction copies and by the final copy.
        /// </summary>
        private string[] m_partsName;
        /// <summary>
        /// Column key for the part's file name, shared by m_dt, the grid band and the row lookups.
        /// </summary>
        private const string PART_NAME = "PART_NAME";
        /// <summary>
        /// Column key for the clickable edit column; a mouse click in this column opens the
        /// property dialog.
        /// </summary>
        private const string PART_PROPERTY = "PART_PROPERTY";
        /// <summary>
        /// Grid data source holding one row per part; it is cleared only when a new split replaces
        /// the previous one.
        /// </summary>
        private DataTable m_dt;
        /// <summary>
        /// Set just before Close on a successful Finish so that FormClosing neither asks for
        /// confirmation nor deletes the temporary directory a second time.
        /// </summary>
        private bool m_bFinishButtonPressed = false;

        /// <summary>
        /// True once a split has filled the grid; together with the next two fields it decides
        /// whether Next on the parameters tab can skip splitting again.
        /// </summary>
        private bool _PartsCreated;
        private ControlAccessHelper _controlAccessHelper;

        /// <summary>
        /// Part count of the last successful split; -1 can never equal the editor value, whose
        /// minimum is 2.
        /// </summary>
        private int _NumberOfCreatedParts = -1;
        private string _PrefixOfCreatedParts = string.Empty;
        /// <summary>
        /// Path of the part currently open in the property dialog; the play handler reads it
        /// because the audio event does not pass a file.
        /// </summary>
        private string m_sFileNameForPropertyDialog = "";

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run before any control is touched. m_iDictLength must be set
        /// before UpdateCalculatedLength, which divides it and caps the part-count editor. The
        /// table columns must exist and be bound before InitializeGridLayout looks them up by key.
        /// </summary>
        internal FrmDictSplitWiz(string filename)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(FrmDictSplitWiz), "{0}", filename);
            HelpID = 104;

            InitializeComponent();

            // Makes the first 100 characters of the overlap label clickable, so the link opens the
            // overlap help topic.
            lblWhatIsOverlap.LinkArea = new LinkArea(0, 100);
            RestoreSizeInFirstPaint = false;           
            m_sDictFilename = filename;
            _controlAccessHelper = new ControlAccessHelper();
            _controlAccessHelper.AddCheckWatch(chkEnableOverlap, nupdOverlapTime);

            m_iDictLength = DictContWrapper.getDictationPropertyObject(filename).DictationLength / 1000;
            m_sDictExtension = Path.GetExtension(filename).ToLower();
            UpdateCalculatedLength();
           
            // The default prefix is the original name without its extension plus the resource
            // postfix; UpdateSplitnameExamples later cleans whatever the user types.
            txtSplittedFilenamePrefix.Text = Path.GetFileNameWithoutExtension(filename) + WLStrings.DICT_SPLIT_NEW_FILENAME_POSTFIX;

			// The two string columns carry exactly the keys InitializeGridLayout and the click
			// handlers expect.
			m_dt = new DataTable();
            m_dt.Columns.Add(PART_NAME, typeof(string));
            m_dt.Columns.Add(PART_PROPERTY, typeof(string));
            griDictationParts.DataSource = m_dt;
      
            InitializeGridLayout();
        }

        protected override void OnShown(EventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(OnShown));
            base.OnShown(e);

            // for the case this dialog is opened as child of, e.g., Ps2Editor - MDI child, we need to set the focus
            tabControl.SelectedTab = tpIntro.Tab;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Locks the height and the minimum width to the designed size, and lets the width grow
            // up to 1024 pixels.
            this.MinimumSize = new Size(this.Width, this.Height);
            this.MaximumSize = new Size(1024, this.Height);
        }
     
        #endregion

        #region Event Handlers

        private void btnBack_Click(object sender, EventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(btnBack_Click));

            // Back from the parameters tab returns to the intro tab and disables itself. Back from
            // the results tab returns to parameters and restores the Next caption that was
            // switched to Finish. On the error tab Back is disabled, so no branch handles it.
            if (tabControl.SelectedTab == tpParams.Tab)
            {
                btnBack.Enabled = false;
                btnNext.Enabled = true;    
                tabControl.SelectedTab = tpIntro.Tab;
            }
            else if (tabControl.SelectedTab == tpResults.Tab)
            {
                tabControl.SelectedTab = tpParams.Tab;
                btnNext.Text = WLStrings.BUTTON_LABEL_NEXT;
            }
        }

        /// <summary>
        /// Dispatches on the selected tab: intro fills the parameters tab, parameters splits and
        /// shows results, error closes, and any other tab (results) finishes.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(btnNext_Click));

            if (tabControl.SelectedTab == tpIntro.Tab)
            {
                #region Welcome Tab

                // Set on Save parameters Tab
                ComponentResourceManager cmpResources = new ComponentResourceManager(typeof(FrmDictSplitWiz));

                // Despite their names, dSeconds holds whole minutes and dMinutes whole hours. For
                // 3725 s: dSeconds = 62, dRest = 5, dMinutes = 1, which shows "01:02:05". For 125
                // s it shows "02:05".
                double dSeconds = Math.Floor(m_iDictLength / 60.0);
                double dRest = m_iDictLength - (dSeconds * 60);
                double dMinutes = Math.Floor(dSeconds/60);
                
                this.lblDictationFileName.Text = cmpResources.GetString("lblDictationFileName.Text") + " " + Path.GetFileName(m_sDictFilename);
                // The label prefix is read fresh from the form's resources each time, so repeated
                // visits never append the time twice.
                this.lblDictationLength.Text = cmpResources.GetString("lblDictationLength.Text") + " " + (dMinutes > 0 ? String.Format("{0:00}:{1:00}:{2:00}", dMinutes, dSeconds - (dMinutes * 60), dRest) : String.Format("{0:00}:{1:00}", dSeconds, dRest));

                this.tabControl.SelectedTab = tpParams.Tab;

                // Called here as well as from the change handlers, so Next is disabled on the
                // parameters tab when the prefix is empty.
                UpdateSplitnameExamples();

                this.btnBack.Enabled = true;

                #endregion
            }
            else if (tabControl.SelectedTab == tpParams.Tab)
            {
                #region Save Params Tab

                // A previous split whose count or prefix no longer matches the inputs is discarded
                // along with its grid rows. A deletion failure is only logged. m_sTmpFilesDir
                // keeps its old value until SplitDictation replaces it.
                if (m_sTmpFilesDir != "" && Directory.Exists(m_sTmpFilesDir) && (_NumberOfCreatedParts != (int) nupdSplitNumber.Value || _PrefixOfCreatedParts != txtSplittedFilenamePrefix.Text))
                {
                    try
                    {
                        DeleteTempData();
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                    }
                    m_dt.Clear();
                }

                // Reuse happens only when a split succeeded with the same count and prefix. The
                // overlap checkbox and overlap time are not part of this comparison.
                var partsCreated = _PartsCreated && _NumberOfCreatedParts == (int) nupdSplitNumber.Value && _PrefixOfCreatedParts == txtSplittedFilenamePrefix.Text;
                // A missing source file goes straight to the error tab, with the message followed
                // by a blank line and the path.
                if (!DirectoryHelper.CommonFastFileExists(m_sDictFilename))
                {
                    var error = CommonErrorStrings.SPX_E_INVALIDFILE;
                    error = error + Environment.NewLine + Environment.NewLine + m_sDictFilename;
                    ShowErrorInformation(error);
                    return;
                }

                // The placeholder is filled only once; after the first substitution the text no
                // longer contains "{0}", so later visits leave it unchanged.
                lblDictationPartsExplanation.Text = lblDictationPartsExplanation.Text.Contains("{0}") ? String.Format(lblDictationPartsExplanation.Text, WLStrings.TEXT_EDIT) : lblDictationPartsExplanation.Text;

                // results tab
                this.tabControl.SelectedTab = tpResults.Tab;
              
                // Hides the grid and shows the marquee progress while splitting, and disables
                // navigation until a result is known.
                this.grpDictationParts.Visible = false;
                this.lblProgress.Visible = this.progressBar.Visible = true;

                // change of button availability
                this.btnBack.Enabled = false;
                this.btnNext.Enabled = false;

                //dictation may be locked, because of upload/download processes
                IDictationProperty pDictationInformation = DictContWrapper.getDictationPropertyObject(m_sDictFilename);

                // The lock check runs on a fresh property object. If that object is null the check
                // is skipped and splitting proceeds.
                if (pDictationInformation != null && DictContWrapper.isLockedForCurrentUser(pDictationInformation.Locked, pDictationInformation.State, pDictationInformation.LastUserName))
                {
                    string s = Path.GetFileName(m_sDictFilename);
                    DictationLockedException ex =
                        new DictationLockedException(
                            String.Format("The {0} dictation cannot be split, because it is locked.", s),
                            String.Format(WLStrings.MESSAGE_ERROR_DICTATION_SPLIT_FAILED_BECAUSE_IT_IS_LOCKED, s));
                    ShowErrorInformation(ex);
                    return;
                }
                // split dictation only when it's necessary
                if (partsCreated == false)
                {
                    try
                    {
                        // The arguments are the source, the prefix, an empty string, the part
                        // count and the overlap in seconds (0 when overlap is unchecked). The
                        // returned directory becomes m_sTmpFilesDir. Any exception shows the error
                        // tab and leaves the old directory value in place.
                        m_sTmpFilesDir = DictContWrapper.DictFileMan.SplitDictation(m_sDictFilename,
                            txtSplittedFilenamePrefix.Text, "",
                            (int) nupdSplitNumber.Value,
                            chkEnableOverlap.Checked ? (int) nupdOverlapTime.Value : 0);
                    }
                    catch (Exception ex)
                    {
                        ShowErrorInformation(ex);  
                        return;
                    }

                }

                // If no directory came back, nothing is re-enabled: the progress stays visible and
                // Back and Next stay disabled, so only Cancel or closing remains.
                if (m_sTmpFilesDir != "")
                {
                    this.grpDictationParts.Visible = true;
                    this.lblProgress.Visible = this.progressBar.Visible = false;
                    this.btnBack.Enabled = true;
                    btnNext.Text = WLStrings.BUTTON_LABEL_FINISH;
                    this.btnNext.Enabled = true;
                    this.btnNext.Focus();

                    // add the dictation parts to the view
                    if (partsCreated == false)
                    {
                        // Runs only for a fresh split. On reuse, the rows from the earlier visit
                        // are still in m_dt because it was not cleared.
                        m_partsName = GetDictationParts(m_sTmpFilesDir);

                        // entries of the XML file need to be updatet to the newly created dictation parts (eg. filesize)
                        createNewXMLFilesForSplitParts(m_partsName);
                        // create the split dss2 instr files
                        createNewSpecInstrFilesForSplitParts(m_sDictFilename, m_partsName);

                        // Records the inputs of this split so a later Back-then-Next with the same
                        // count and prefix skips splitting again.
                        _PartsCreated = true;
                        _NumberOfCreatedParts = (int) nupdSplitNumber.Value;
                        _PrefixOfCreatedParts = txtSplittedFilenamePrefix.Text;
                    }
                } // parts created

                #endregion
            } 
            else if (tabControl.SelectedTab == tpError.Tab)
            {
                // The error tab's Next is labelled Finish. Closing from here reaches FormClosing's
                // non-results branch, which deletes any temporary data.
                this.Close();                  
            } 
            else
            {  
                // Finish on the results tab: copy the parts next to the original file, then delete
                // the temporary directory.
                string error = "";
                try
                {
                    //finish it. If the process fails the D* contains error message, so resources should be cleared in any case.
                    if (m_sTmpFilesDir != "")
                    {
                        // The target is the original file's directory. Its writability is checked
                        // before the temporary directory's accessibility.
                        if (DirectoryHelper.directoryWritable(Path.GetDirectoryName(m_sDictFilename)))
                        {
                            if (DirectoryHelper.isPathAccessible(m_sTmpFilesDir))
                            {
                                // Hands the part paths and the target directory to the shared copy
                                // helper, with backup logging and the split flag set.
                                DictCopyHelper.copyDictations(Path.GetDirectoryName(m_sDictFilename), m_partsName,
                                    logBackup: true, isDictationSplit: true);
                            }
                            else
                            {
                                // This error path returns without deleting the temporary directory
                                // or setting the finish flag. The later close from the error tab
                                // runs DeleteTempData.
                                error = WLStrings.MESSAGE_ERROR_TEMP_DIRECTORY_MISSING;
                                ShowErrorInformation(error);
                                return;
                            }
                        }
                        else // READ-ONLY Drive
                        {
                            // For a read-only target, the parts are deleted before the error is
                            // shown, because they can no longer be delivered.
                            DirectoryHelper.deleteDirectorySafe(m_sTmpFilesDir, true);
                            error = WLStrings.MESSAGE_ERROR_DRIVE_READ_ONLY;
                            ShowErrorInformation(error);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the copy are only logged. The code then still removes the
                    // temporary directory and closes as finished.
                    Trace.LogError(ex);
                }

                // remove the tmp dir
                DirectoryHelper.deleteDirectorySafe(m_sTmpFilesDir, true);
                
                // Set before Close so FormClosing, which still sees the results tab, skips the
                // confirmation and the second deletion.
                m_bFinishButtonPressed = true;
                this.Close();
            }
        }
        
        /// <summary>
        /// A new part count changes both the estimated part length and the example file names.
        /// </summary>
        private void nupdSplitNumber_ValueChanged(object sender, EventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(nupdSplitNumber_ValueChanged));
            UpdateCalculatedLength();
            UpdateSplitnameExamples();
        }

        private void txtSplittedFilenamePrefix_TextChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(txtSplittedFilenamePrefix_TextChanged));
            UpdateSplitnameExamples();
        }

        /// <summary>
        /// Runs only for editable dialogs, because ShowPropertyDialog subscribes it only when the
        /// dialog is not shown as locked; it delegates the check of required properties.
        /// </summary>
        private void DictPropUI_CloseDialogBox(Zentevik.GALNENIA.SpeechExec.DictPropUI.DictPropDialogButtonPressedEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(DictPropUI_CloseDialogBox));
            FunctionalityHandlers.validateRequiredDictPropsInDialog(e);
        }

        /// <summary>
        /// On the results tab before Finish, the user must confirm. Yes deletes the parts; No
        /// cancels the close. Any exception is swallowed and the close goes ahead. On every other
        /// tab, temporary data is deleted without asking.
        /// </summary>
        private void FrmDictSplitWiz_FormClosing(object sender, FormClosingEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(FrmDictSplitWiz_FormClosing));

            // Ask for cancel confirmation, when form closes but WL_3_DictationSplitWizard has not finished
            if (tabControl.SelectedTab == tpResults.Tab)
            {
                try
                {
                    if (m_bFinishButtonPressed == false)
                    {
                        if (DialogResult.Yes == FormManager.MsgBox(WLStrings.MESSAGE_DICTATION_SPLIT_WIZARD_CLOSE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                           DeleteTempData();
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                DeleteTempData();
            }
        }

        /// <summary>
        /// Does nothing when no split directory was recorded or it is already gone. The path is not
        /// reset afterwards, so later checks still see it.
        /// </summary>
        private void DeleteTempData()
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(DeleteTempData));

            if (m_sTmpFilesDir != "" && Directory.Exists(m_sTmpFilesDir))
            {
                DirectoryHelper.deleteDirectorySafe(m_sTmpFilesDir, true);
            }
        }

        #endregion

        #region Event Handlers for the griDictationParts grid
        /// <summary>
        /// Only double-clicks the grid reports as valid open the dialog. Any exception from the
        /// dialog is reported as a missing split part.
        /// </summary>
        private void griDictationParts_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(griDictationParts_DoubleClickRow));

            try
            {
                if (griDictationParts.IsValidDoubleClick)
                {
                    ShowPropertyDialog(griDictationParts.SelectedDataRow);
                }
            }
            catch (Exception)
            {
                FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_SELECTED_SPLIT_MISSING);
            }
        }

        /// <summary>
        /// A single click opens the dialog only when it lands on a cell of the edit column. Clicks
        /// on the name column or outside cells are ignored.
        /// </summary>
        private void griDictationParts_MouseClick(object sender, MouseEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(griDictationParts_MouseClick));
            Infragistics.Win.UltraWinGrid.CellUIElement cellElement;

            cellElement = griDictationParts.getCellUIElementFromPoint(e);

            try
            {
                if (cellElement != null && cellElement.Column != null && cellElement.Column.Key == PART_PROPERTY)
                {
                    ShowPropertyDialog(griDictationParts.SelectedDataRow);
                }
            }
            catch (Exception)
            {
                FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_SELECTED_SPLIT_MISSING);
            }
        }

        private void griDictationParts_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(griDictationParts_AfterSelectChange));
            if (griDictationParts.SelectedDataRow != null && griDictationParts.SelectedDataRow.RowState != DataRowState.Deleted)
            {
                bool fileexists = File.Exists(Path.Combine(m_sTmpFilesDir, griDictationParts.SelectedDataRow[PART_NAME] as string));
            }
        }

        /// <summary>
        /// Cancels every row deletion, so the grid keeps listing every part that Finish will copy.
        /// </summary>
        private void griDictationParts_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(griDictationParts_BeforeRowsDeleted));
            e.Cancel = true;   // No deletion wanted
        }
        #endregion

        /// <summary>
        /// Plays the part whose dialog is open, since m_sFileNameForPropertyDialog is set before
        /// the handlers are registered.
        /// </summary>
        private void OnCommonPlayButtonClick(bool specialInst)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(OnCommonPlayButtonClick), "{0}", specialInst);
            PlayStopToggleHelper.playSelectedDictation(m_sFileNameForPropertyDialog, specialInst);
        }

        /// <summary>
        /// DictPropUI is shared, so removing the handlers first keeps repeated dialog openings from
        /// attaching this form twice.
        /// </summary>
        private void RegisterAudioClickHandlers(DictationPropertyUI dictPropUI)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(RegisterAudioClickHandlers));
            UnRegisterAudioClickHandlers(dictPropUI);
            dictPropUI.AudioCommonPlayButtonClick += this.OnCommonPlayButtonClick;            
            dictPropUI.AudioStopPlayback += PlayStopToggleHelper.stop;
        }

        /// <summary>
        /// Each removal has its own try, so a failure on the first handler does not leave the stop
        /// handler attached.
        /// </summary>
        private void UnRegisterAudioClickHandlers(DictationPropertyUI dictPropUI)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(UnRegisterAudioClickHandlers));
            try
            {
                dictPropUI.AudioCommonPlayButtonClick -= this.OnCommonPlayButtonClick;
            }
            catch
            { }
            try
            {
                dictPropUI.AudioStopPlayback -= PlayStopToggleHelper.stop;
            }
            catch { }
        }

        /// <summary>
        /// Get the dictation parts from the directory
        /// </summary>
        /// <param name="tempDir"></param>
        private string[] GetDictationParts(string tempDir)
        {
            // Reads the properties of every dictation in the temporary directory. It adds one grid
            // row per part (file name only, plus the edit text) and returns the full paths in the
            // same order.
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(GetDictationParts), "{0}", tempDir);

            IDictationProperty[] properties = null;
            DictContWrapper.DictPropController.GetDictationPropertiesOfAllFiles(tempDir, out properties);

            List<string> partNames = new List<string>();
            foreach (var property in properties)
            {
                DataRow newRow = m_dt.NewRow();
                newRow[PART_NAME] = Path.GetFileName(property.DictationFileName);
                newRow[PART_PROPERTY] = WLStrings.TEXT_EDIT;
                m_dt.Rows.Add(newRow);
                partNames.Add(property.DictationFileName);
            }

            return partNames.ToArray();
        }

        private void InitializeGridLayout()
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(InitializeGridLayout));
            // Column captions come from the resource manager by column key. The per-column
            // settings below need the columns that the constructor bound first.
            GridHelper.setGridDBColumnCaptions(this.griDictationParts, WLStrings.ResourceManager);

            Infragistics.Win.UltraWinGrid.UltraGridLayout layout = griDictationParts.DisplayLayout;
            Infragistics.Win.UltraWinGrid.UltraGridBand band = layout.Bands[0];

            //False - multi scroll region is not displayed
            layout.MaxColScrollRegions = 1;
            layout.MaxRowScrollRegions = 1;
           
            band.Columns[PART_NAME].AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            // ActivateOnly lets cells be selected but not edited; together with the designer's
            // AllowUpdate=False, part names cannot be changed.
            band.Columns[PART_NAME].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            band.Columns[PART_NAME].Width = 155;
            band.Columns[PART_NAME].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;

            // row selector for the first column is hidden
            band.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
           
            // Styles the edit column like a link, with underline, an edit icon and a hand cursor;
            // the click itself is handled in griDictationParts_MouseClick.
            band.Columns[PART_PROPERTY].CellAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
            band.Columns[PART_PROPERTY].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            band.Columns[PART_PROPERTY].Width = 145;
            band.Columns[PART_PROPERTY].CellAppearance.Image = global::Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.mnu_edit_dict_properties_s;
            band.Columns[PART_PROPERTY].CellAppearance.Cursor = Cursors.Hand;
         }

        /// <summary>
        /// Updates the length of the splitted dictation parts
        /// </summary>
        private void UpdateCalculatedLength()
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(UpdateCalculatedLength));
            // The integer division happens before conversion to double, so the estimate is
            // truncated to whole seconds: 125 s over 2 parts gives 62 s, shown as "01:02".
            double dNewLength = m_iDictLength / (int)nupdSplitNumber.Value;
            double dSeconds = Math.Floor(dNewLength / 60.0);
            double dRest = dNewLength - (dSeconds * 60);
            double dMinutes = Math.Floor(dSeconds / 60);

            var maxValue = 0;
            // Caps the part count at the dictation's whole minutes when that is below the designer
            // maximum of 100, so parts cannot be shorter than a minute. For 250 s the maximum
            // becomes 4.
            maxValue = m_iDictLength/60;           
            if (maxValue < 100)
            {
                nupdSplitNumber.MaxValue = maxValue;   
            }
            this.lblCalculatedLength.Text = dMinutes > 0 ? String.Format("{0:00}:{1:00}:{2:00}", dMinutes, dSeconds - (dMinutes * 60), dRest) : String.Format("{0:00}:{1:00}", dSeconds, dRest);
        }

        private void UpdateSplitnameExamples()
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(UpdateSplitnameExamples));
            // The prefix is trimmed, stripped of characters invalid in file names, then made
            // DPM-compatible with '_' as the replacement.
            string prefix = txtSplittedFilenamePrefix.Text.Trim();

            //filter function to cut out invalid characters from the first string
            prefix = StringHelper.cleanFileNameString(prefix);
            //filter characters for DB compatibility (length 20 for DB, and no special characters)
            prefix = StringHelper.getValidStringForDPM(prefix, '_');

            this.lblPrefixExampleValue.Text = "";            

            // The comparison is against the raw text, so trailing spaces also trigger a rewrite.
            // TextChanged is detached during the write to avoid re-entering this method, and the
            // caret position is restored afterwards.
            if (prefix != txtSplittedFilenamePrefix.Text)
            {
                var curserStart = this.txtSplittedFilenamePrefix.SelectionStart;
                this.txtSplittedFilenamePrefix.TextChanged -= this.txtSplittedFilenamePrefix_TextChanged;
                this.txtSplittedFilenamePrefix.Text = prefix;
                this.txtSplittedFilenamePrefix.TextChanged += this.txtSplittedFilenamePrefix_TextChanged;
                this.txtSplittedFilenamePrefix.SelectionStart = curserStart;
            }

            if (prefix != "")
            {
                btnNext.Enabled = true;
                // Shows at most three sample names built as prefix, three-digit number and
                // extension. With prefix "abc", ".ds2" and 5 parts: abc001.ds2, abc002.ds2,
                // abc003.ds2 and then "...". With exactly 4 parts, the fourth line is abc004.ds2.
                decimal iCount = Math.Min((int)nupdSplitNumber.Value,3);
                for (int i = 1; i <= iCount; i++)
                {
                    this.lblPrefixExampleValue.Text += prefix + i.ToString("000") + m_sDictExtension + Environment.NewLine;
                }

                if ((int)nupdSplitNumber.Value > 3)
                {
                    this.lblPrefixExampleValue.Text += (int)nupdSplitNumber.Value == 4 ? (prefix + "004" + m_sDictExtension) : "...";
                }
            }
            else
            {
                this.lblPrefixExampleValue.Text = "";
                // An empty cleaned prefix blocks Next, because no part names could be formed.
                btnNext.Enabled = false;
            }
        }
       
        private void ShowPropertyDialog(DataRow dataRow)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(ShowPropertyDialog));

            // Ignores null or deleted rows, which can occur when no row is selected.
            if (dataRow == null || dataRow.RowState == DataRowState.Deleted)
            {
                return;
            }

            // Parts are edited in the temporary directory, before Finish copies them. The shared
            // DictPropUI is configured with all properties allowed, the user role, a locked view
            // when the user cannot edit, and a locked author per user setting.
            string sFileName = Path.Combine(m_sTmpFilesDir, dataRow[PART_NAME] as string);
            DictContWrapper.DictPropUI.AllowedDictPropIDs = null;
            DictContWrapper.DictPropUI.Role = RoleInfo.UserRole;
            DictContWrapper.DictPropUI.ShowAsLocked = !DictContWrapper.isDictPropEditableByUser(sFileName);
            DictContWrapper.DictPropUI.ShowAuthorAsLocked = UserSettController.QuickAccess.WL_ProhibitToModifyAllFile;
            m_sFileNameForPropertyDialog = sFileName;
            DictContWrapper.DictPropUI.SetAudioPanelVisible(true);
            RegisterAudioClickHandlers(DictContWrapper.DictPropUI);

            // Hidden property IDs come from the user setting; when that yields none, the role's
            // local preferences are loaded instead.
            HiddenDictPropertiesInfo hiddenInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_HiddenDictPropIDs);
            if (hiddenInfo.HiddenPropertyIDs == null)
            {
                hiddenInfo =
                    LocalPreferencesManager.I.loadHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt);
            }

            // The main-document file name is offered only when MainDocumentFileName is not among
            // the hidden properties.
            DictContWrapper.DictPropUI.PrepareDialogBox(sFileName, !hiddenInfo.HiddenPropertyIDs.Contains("MainDocumentFileName"));
            if(hiddenInfo!=null)
            {
                DictContWrapper.DictPropUI.HiddenPropertyIDs = hiddenInfo.HiddenPropertyIDs;
            }
            
            // The same type parses the property order setting, which is applied only when it
            // yields a list.
            hiddenInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_DictPropsOrder);
            if (hiddenInfo != null && hiddenInfo.HiddenPropertyIDs != null) 
            DictContWrapper.DictPropUI.PropertiesOrder =hiddenInfo.HiddenPropertyIDs;
           
            if (!DictContWrapper.DictPropUI.ShowAsLocked)
            {
                DictContWrapper.DictPropUI.CloseDialogBox += DictPropUI_CloseDialogBox;
            }

            DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder += ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder;
            
            try
            {
                // Modal dialog; the properties are saved only when the dialog was not cancelled.
                DictContWrapper.DictPropUI.ShowDialogBox(this);

                if (!DictContWrapper.DictPropUI.DialogCanceled)
                {
                    DictContWrapper.DictPropUI.SaveDictationProperties();
                }
            }
            finally
            {
                // Each detachment is guarded separately. Because DictPropUI is shared, leaving
                // this form's handlers or the audio panel attached would affect its next user.
                try
                {
                    DictContWrapper.DictPropUI.CloseDialogBox -= DictPropUI_CloseDialogBox;
                }
                catch { }

                try
                {
                   DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder -=
                    ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder;
                }
                catch { }
               
                try
                {
                    if (DictContWrapper.DictPropUI != null)
                    {
                        DictContWrapper.DictPropUI.SetAudioPanelVisible(false);
                        UnRegisterAudioClickHandlers(DictContWrapper.DictPropUI);
                    }
                }
                catch
                { }
            }
        }

       /// <summary>
       /// Every failure ends here: the error tab shows the text, Cancel and Back are disabled, and
       /// Next becomes Finish, which closes the form.
       /// </summary>
       private void ShowErrorInformation(string error)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(ShowErrorInformation), "{0}", error);
            this.tabControl.SelectedTab = tpError.Tab;
            this.btnCancel.Enabled = false;
            txtErrorResults.Text = error;  
            this.btnNext.Text = WLStrings.BUTTON_LABEL_FINISH;
            this.btnNext.Enabled = true;
            this.btnBack.Enabled = false;
        }

        /// <summary>
        /// Turns the exception into display text with ErrorHelper and reuses the string overload.
        /// </summary>
        private void ShowErrorInformation(Exception ex)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(ShowErrorInformation));
            ShowErrorInformation(ErrorHelper.ErrorString(ex));
         }

        #region WhatisLinkLabel
        private void lblWhatIsOverlap_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(lblWhatIsOverlap_LinkClicked));
            // Opens help topic 105 through the Worklist help singleton.
            Worklist.Help.I.Show(105);
        }
        #endregion
                
        /// <summary>
        /// The help is not background-supported, so call this method for dss1, dss2 only 
        /// </summary>
        /// <param name="sOrigDictFileSpec"></param>
        /// <param name="partsName"></param>
        private void createNewSpecInstrFilesForSplitParts(string sOrigDictFileSpec, string[] partsName)
        {
            // Only .dss and .ds2 sources are handled, and only when their spoken-instruction file
            // exists. Each part receives a full copy of the original instruction file in the
            // temporary directory, named after the part with "i" before the extension: abc001.ds2
            // gives abc001i.ds2. A failure on one part is swallowed and the next part is still
            // tried.
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(createNewSpecInstrFilesForSplitParts), "{0}", sOrigDictFileSpec);
            // no need to care about it for ds files
            string sOrigDictExt = Path.GetExtension(sOrigDictFileSpec).ToLower();
            if (sOrigDictExt != ".dss" && sOrigDictExt != ".ds2")
                return;

            // if there is no spoken help then return
            IDictationProperty pDictationInformation = DictContWrapper.getDictationPropertyObject(sOrigDictFileSpec);

            if (pDictationInformation == null)
                return;

            string sOrigSpecInstrName = pDictationInformation.SpecialInstructionFileName;

            // no spoken help for this dictation
            if (sOrigSpecInstrName == "" || DirectoryHelper.CommonFastFileExists(sOrigSpecInstrName) == false)
                return;
          
            string sNewSpecInstrName = "";

            foreach (string sNewDictName in partsName)
            {
                try
                {
                    sNewSpecInstrName = Path.Combine(m_sTmpFilesDir, Path.GetFileNameWithoutExtension(sNewDictName) + "i" + Path.GetExtension(sNewDictName));
                    DirectoryHelper.deleteFileSafe(sNewSpecInstrName);
                    DirectoryHelper.copyFile(sOrigSpecInstrName, sNewSpecInstrName, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Create XML entries for newly splitted files and update the dictation properties, do it only if a corresponding dictation properties file exists (XML and DP2 are used)
        /// </summary>
        /// <param name="partsName"></param>
        private void createNewXMLFilesForSplitParts(string[] partsName)
        {
            // Runs only when "<original>.xml" exists. For each part, any existing "<part>.xml" is
            // deleted, the original's XML is copied in its place, and its properties are updated
            // from the part's sound file. Failures inside the try are swallowed per part.
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(createNewXMLFilesForSplitParts));
            string sOrigXMLDictFileSpec = m_sDictFilename + ".xml";
            if (!DirectoryHelper.CommonFastFileExists(sOrigXMLDictFileSpec))
                return;

            string sNewXMLDictFileSpec = "";

            foreach (string sNewDictName in partsName)
            {
                sNewXMLDictFileSpec = sNewDictName + ".xml";
                DirectoryHelper.deleteFileSafe(sNewXMLDictFileSpec);

                try
                {
                    //copy the original XML file.
                    DirectoryHelper.copyFile(sOrigXMLDictFileSpec, sNewXMLDictFileSpec, true);
                    
                    //update to the new length
                    DictContWrapper.DictFileMan.UpdateDictationPropertiesWithSoundfileInformation(sNewXMLDictFileSpec, sNewDictName, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Clean up resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources (the control access helper and the designer components) are
            // released only on an explicit dispose.
            if (disposing)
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

            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpError;
        private System.Windows.Forms.Label lblErrorInformation;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpResults;
        private GroupBox grpDictationParts;
        private System.Windows.Forms.Label lblDictationPartsExplanation;
        private UICommon.Controls.ExecUltraGrid griDictationParts;
        private Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpParams;
        private Label lblDictationLength;
        private Label lblDictationFileName;
        private GroupBox grpOverlap;
        private UICommon.Controls.ExecUltraNumEditor nupdOverlapTime;
        private LinkLabel lblWhatIsOverlap;
        private Label lblOverlapTime;
        private CheckBox chkEnableOverlap;
        private GroupBox grpParts;
        private UICommon.Controls.ExecUltraNumEditor nupdSplitNumber;
        private Label lblCalculatedLength;
        private Label lblEstPartLength;
        private Label lblNumOfParts;
        private GroupBox grpFileNameMask;
        private Label lblPrefixExampleValue;
        private System.Windows.Forms.Label lblPrefixExampleText;
        private System.Windows.Forms.Label lblFileNamePrefix;
        private System.Windows.Forms.TextBox txtSplittedFilenamePrefix;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpIntro;
        private System.Windows.Forms.Label lblWelcomeTitle;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
        private System.Windows.Forms.TextBox txtErrorResults;
        private System.Windows.Forms.Label lblWelcome;
        private Button btnBack;
        /// <summary>
        /// Designer layout: four tabs in the order intro, parameters, results and error. The part
        /// count ranges from 2 to 100 with a default of 2, and the overlap from 0 to 60 with a
        /// default of 10. The grid disallows updates. Cancel carries DialogResult.Cancel, so it
        /// closes the dialog and passes through FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmDictSplitWiz));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();

            this.tpIntro = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.lblWelcomeTitle = new System.Windows.Forms.Label();
            this.tpParams = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblDictationLength = new System.Windows.Forms.Label();
            this.lblDictationFileName = new System.Windows.Forms.Label();
            this.grpOverlap = new System.Windows.Forms.GroupBox();
            this.nupdOverlapTime = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraNumEditor();
            this.lblWhatIsOverlap = new System.Windows.Forms.LinkLabel();
            this.lblOverlapTime = new System.Windows.Forms.Label();
            this.chkEnableOverlap = new System.Windows.Forms.CheckBox();
            this.grpParts = new System.Windows.Forms.GroupBox();
            this.nupdSplitNumber = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraNumEditor();
            this.lblCalculatedLength = new System.Windows.Forms.Label();
            this.lblEstPartLength = new System.Windows.Forms.Label();
            this.lblNumOfParts = new System.Windows.Forms.Label();
            this.grpFileNameMask = new System.Windows.Forms.GroupBox();
            this.lblPrefixExampleValue = new System.Windows.Forms.Label();
            this.lblPrefixExampleText = new System.Windows.Forms.Label();
            this.lblFileNamePrefix = new System.Windows.Forms.Label();
            this.txtSplittedFilenamePrefix = new System.Windows.Forms.TextBox();
            this.tpResults = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpDictationParts = new System.Windows.Forms.GroupBox();
            this.lblDictationPartsExplanation = new System.Windows.Forms.Label();
            this.griDictationParts = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tpError = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.txtErrorResults = new System.Windows.Forms.TextBox();
            this.lblErrorInformation = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.btnBack = new System.Windows.Forms.Button();
            this.tpIntro.SuspendLayout();
            this.tpParams.SuspendLayout();
            this.grpOverlap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOverlapTime)).BeginInit();
            this.grpParts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdSplitNumber)).BeginInit();
            this.grpFileNameMask.SuspendLayout();
            this.tpResults.SuspendLayout();
            this.grpDictationParts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.griDictationParts)).BeginInit();
            this.tpError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpIntro
            // 
            this.tpIntro.Controls.Add(this.lblWelcome);
            this.tpIntro.Controls.Add(this.lblWelcomeTitle);
            resources.ApplyResources(this.tpIntro, "tpIntro");
            this.tpIntro.Name = "tpIntro";
            // 
            // lblWelcome
            // 
            resources.ApplyResources(this.lblWelcome, "lblWelcome");
            this.lblWelcome.Name = "lblWelcome";
            // 
            // lblWelcomeTitle
            // 
            resources.ApplyResources(this.lblWelcomeTitle, "lblWelcomeTitle");
            this.lblWelcomeTitle.Name = "lblWelcomeTitle";
            // 
            // tpParams
            // 
            this.tpParams.Controls.Add(this.lblDictationLength);
            this.tpParams.Controls.Add(this.lblDictationFileName);
            this.tpParams.Controls.Add(this.grpOverlap);
            this.tpParams.Controls.Add(this.grpParts);
            this.tpParams.Controls.Add(this.grpFileNameMask);
            resources.ApplyResources(this.tpParams, "tpParams");
            this.tpParams.Name = "tpParams";
            // 
            // lblDictationLength
            // 
            resources.ApplyResources(this.lblDictationLength, "lblDictationLength");
            this.lblDictationLength.Name = "lblDictationLength";
            // 
            // lblDictationFileName
            // 
            resources.ApplyResources(this.lblDictationFileName, "lblDictationFileName");
            this.lblDictationFileName.Name = "lblDictationFileName";
            // 
            // grpOverlap
            // 
            resources.ApplyResources(this.grpOverlap, "grpOverlap");
            this.grpOverlap.Controls.Add(this.nupdOverlapTime);
            this.grpOverlap.Controls.Add(this.lblWhatIsOverlap);
            this.grpOverlap.Controls.Add(this.lblOverlapTime);
            this.grpOverlap.Controls.Add(this.chkEnableOverlap);
            this.grpOverlap.Name = "grpOverlap";
            this.grpOverlap.TabStop = false;
            // 
            // nupdOverlapTime
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.nupdOverlapTime.Appearance = appearance1;
            this.nupdOverlapTime.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.nupdOverlapTime, "nupdOverlapTime");
            this.nupdOverlapTime.MaxValue = 60;
            this.nupdOverlapTime.MinValue = 0;
            this.nupdOverlapTime.Name = "nupdOverlapTime";
            this.nupdOverlapTime.PromptChar = ' ';
            this.nupdOverlapTime.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.nupdOverlapTime.Value = 10;
            // 
            // lblWhatIsOverlap
            // 
            resources.ApplyResources(this.lblWhatIsOverlap, "lblWhatIsOverlap");
            this.lblWhatIsOverlap.Name = "lblWhatIsOverlap";
            this.lblWhatIsOverlap.TabStop = true;
            this.lblWhatIsOverlap.UseCompatibleTextRendering = true;
            this.lblWhatIsOverlap.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWhatIsOverlap_LinkClicked);
            // 
            // lblOverlapTime
            // 
            resources.ApplyResources(this.lblOverlapTime, "lblOverlapTime");
            this.lblOverlapTime.Name = "lblOverlapTime";
            // 
            // chkEnableOverlap
            // 
            resources.ApplyResources(this.chkEnableOverlap, "chkEnableOverlap");
            this.chkEnableOverlap.Name = "chkEnableOverlap";
            this.chkEnableOverlap.UseVisualStyleBackColor = true;
            // 
            // grpParts
            // 
            resources.ApplyResources(this.grpParts, "grpParts");
            this.grpParts.Controls.Add(this.nupdSplitNumber);
            this.grpParts.Controls.Add(this.lblCalculatedLength);
            this.grpParts.Controls.Add(this.lblEstPartLength);
            this.grpParts.Controls.Add(this.lblNumOfParts);
            this.grpParts.Name = "grpParts";
            this.grpParts.TabStop = false;
            // 
            // nupdSplitNumber
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.nupdSplitNumber.Appearance = appearance2;
            this.nupdSplitNumber.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.nupdSplitNumber, "nupdSplitNumber");
            this.nupdSplitNumber.MaxValue = 100;
            this.nupdSplitNumber.MinValue = 2;
            this.nupdSplitNumber.Name = "nupdSplitNumber";
            this.nupdSplitNumber.PromptChar = ' ';
            this.nupdSplitNumber.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.nupdSplitNumber.Value = 2;
            this.nupdSplitNumber.ValueChanged += new System.EventHandler(this.nupdSplitNumber_ValueChanged);
            // 
            // lblCalculatedLength
            // 
            resources.ApplyResources(this.lblCalculatedLength, "lblCalculatedLength");
            this.lblCalculatedLength.Name = "lblCalculatedLength";
            // 
            // lblEstPartLength
            // 
            resources.ApplyResources(this.lblEstPartLength, "lblEstPartLength");
            this.lblEstPartLength.Name = "lblEstPartLength";
            // 
            // lblNumOfParts
            // 
            resources.ApplyResources(this.lblNumOfParts, "lblNumOfParts");
            this.lblNumOfParts.Name = "lblNumOfParts";
            // 
            // grpFileNameMask
            // 
            resources.ApplyResources(this.grpFileNameMask, "grpFileNameMask");
            this.grpFileNameMask.Controls.Add(this.lblPrefixExampleValue);
            this.grpFileNameMask.Controls.Add(this.lblPrefixExampleText);
            this.grpFileNameMask.Controls.Add(this.lblFileNamePrefix);
            this.grpFileNameMask.Controls.Add(this.txtSplittedFilenamePrefix);
            this.grpFileNameMask.Name = "grpFileNameMask";
            this.grpFileNameMask.TabStop = false;
            // 
            // lblPrefixExampleValue
            // 
            resources.ApplyResources(this.lblPrefixExampleValue, "lblPrefixExampleValue");
            this.lblPrefixExampleValue.Name = "lblPrefixExampleValue";
            // 
            // lblPrefixExampleText
            // 
            resources.ApplyResources(this.lblPrefixExampleText, "lblPrefixExampleText");
            this.lblPrefixExampleText.Name = "lblPrefixExampleText";
            // 
            // lblFileNamePrefix
            // 
            resources.ApplyResources(this.lblFileNamePrefix, "lblFileNamePrefix");
            this.lblFileNamePrefix.Name = "lblFileNamePrefix";
            // 
            // txtSplittedFilenamePrefix
            // 
            resources.ApplyResources(this.txtSplittedFilenamePrefix, "txtSplittedFilenamePrefix");
            this.txtSplittedFilenamePrefix.Name = "txtSplittedFilenamePrefix";
            this.txtSplittedFilenamePrefix.TextChanged += new System.EventHandler(this.txtSplittedFilenamePrefix_TextChanged);
            // 
            // tpResults
            // 
            this.tpResults.Controls.Add(this.grpDictationParts);
            this.tpResults.Controls.Add(this.lblProgress);
            this.tpResults.Controls.Add(this.progressBar);
            resources.ApplyResources(this.tpResults, "tpResults");
            this.tpResults.Name = "tpResults";
            // 
            // grpDictationParts
            // 
            this.grpDictationParts.Controls.Add(this.lblDictationPartsExplanation);
            this.grpDictationParts.Controls.Add(this.griDictationParts);
            resources.ApplyResources(this.grpDictationParts, "grpDictationParts");
            this.grpDictationParts.Name = "grpDictationParts";
            this.grpDictationParts.TabStop = false;
            // 
            // lblDictationPartsExplanation
            // 
            resources.ApplyResources(this.lblDictationPartsExplanation, "lblDictationPartsExplanation");
            this.lblDictationPartsExplanation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDictationPartsExplanation.Name = "lblDictationPartsExplanation";
            // 
            // griDictationParts
            // 
            resources.ApplyResources(this.griDictationParts, "griDictationParts");
            this.griDictationParts.AutoApplySorting = true;
            this.griDictationParts.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BorderColor = System.Drawing.SystemColors.Control;
            this.griDictationParts.DisplayLayout.Override.RowAppearance = appearance3;
            this.griDictationParts.GridLinesVisible = true;
            this.griDictationParts.Name = "griDictationParts";
            this.griDictationParts.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.griDictationParts_AfterSelectChange);
            this.griDictationParts.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.griDictationParts_BeforeRowsDeleted);
            this.griDictationParts.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.griDictationParts_DoubleClickRow);
            this.griDictationParts.MouseClick += new System.Windows.Forms.MouseEventHandler(this.griDictationParts_MouseClick);
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Name = "lblProgress";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // tpError
            // 
            this.tpError.Controls.Add(this.txtErrorResults);
            this.tpError.Controls.Add(this.lblErrorInformation);
            resources.ApplyResources(this.tpError, "tpError");
            this.tpError.Name = "tpError";
            // 
            // txtErrorResults
            // 
            resources.ApplyResources(this.txtErrorResults, "txtErrorResults");
            this.txtErrorResults.Name = "txtErrorResults";
            this.txtErrorResults.ReadOnly = true;
            // 
            // lblErrorInformation
            // 
            resources.ApplyResources(this.lblErrorInformation, "lblErrorInformation");
            this.lblErrorInformation.Name = "lblErrorInformation";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControl.Controls.Add(this.tpIntro);
            this.tabControl.Controls.Add(this.tpParams);
            this.tabControl.Controls.Add(this.tpResults);
            this.tabControl.Controls.Add(this.tpError);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2010;
            ultraTab1.TabPage = this.tpIntro;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.TabPage = this.tpParams;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            ultraTab3.TabPage = this.tpResults;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab3.ForceApplyResources = "";
            ultraTab4.TabPage = this.tpError;
            resources.ApplyResources(ultraTab4, "ultraTab4");
            ultraTab4.ForceApplyResources = "";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // FrmDictSplitWiz
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Name = "FrmDictSplitWiz";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDictSplitWiz_FormClosing);
            this.tpIntro.ResumeLayout(false);
            this.tpParams.ResumeLayout(false);
            this.grpOverlap.ResumeLayout(false);
            this.grpOverlap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOverlapTime)).EndInit();
            this.grpParts.ResumeLayout(false);
            this.grpParts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdSplitNumber)).EndInit();
            this.grpFileNameMask.ResumeLayout(false);
            this.grpFileNameMask.PerformLayout();
            this.tpResults.ResumeLayout(false);
            this.grpDictationParts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.griDictationParts)).EndInit();
            this.tpError.ResumeLayout(false);
            this.tpError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
