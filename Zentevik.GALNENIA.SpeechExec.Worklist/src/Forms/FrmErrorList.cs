/*
 * Shows a list of log entries (name plus description) in a read-only grid and lets the user copy
 * them to the clipboard or open one entry's full text. Callers add or update entries through
 * AddLogItem and UpdatelogItem. Each entry is kept twice: as a LogItem in m_hshLogItems and as a
 * row in the typed DSLOG.LOGENTRY table bound to the grid. The two are linked by the item key
 * stored in the row's LOG_ID column. The copy and double-click handlers read that key from a grid
 * row and fetch the LogItem from the hashtable, so both stores must stay in step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Common.GroupSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using System.Text;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    public class FrmErrorList : FrmBase
    {
        private delegate void DelLogItemVoid(LogItem prgItem);

        /// <summary>
        /// Holds the Click handler for the grid's context menu; grid_MouseClick rebuilds its
        /// subscription before each menu is shown.
        /// </summary>
        private event System.EventHandler contextMenuCopyClicked;

        private IContainer components;
        private Button btnClose;
        private Button btnCopyToClipboard;
        /// <summary>
        /// LogItems keyed by ItemKey, the same value written to each row's LOG_ID, so a grid row
        /// can be mapped back to its LogItem.
        /// </summary>
        private Hashtable m_hshLogItems;
        private ExecUltraGrid gri;
        private Infragistics.Win.Misc.UltraLabel lblErrorListDescription;
        /// <summary>
        /// Typed DataSet whose LOGENTRY table is the grid's data source; adding or changing a row
        /// here is what updates the grid.
        /// </summary>
        DSLOG m_ds_gri;
        /// <summary>
        /// Replaced with a new DataSet each time createConfFilesPathsDataSet succeeds.
        /// </summary>
        DataSet m_ds_confFilesPathsGri;

        /// <summary>
        /// Constructor
        /// </summary>
        public FrmErrorList()
        {
            Trace.LogEnter("FrmErrorList", "FrmErrorList");
            
            // Init components
            InitializeComponent();

            HelpWrapperObject = Help.I;
            // Initialize the DataSet 
            m_ds_gri = new DSLOG();
            // Binding must happen before InitGrid, because InitGrid indexes band columns by
            // position and those columns come from the bound LOGENTRY table.
            gri.DataSource = m_ds_gri.LOGENTRY;

            // Init the gris
            InitGrid();

            // Init the hashtables
            m_hshLogItems = new Hashtable(6);
        }

        internal void AddLogItem(string name, string description)
        {
            Trace.LogEnter("FrmErrorList", "AddLogItem", "{0}, {1}", new object[] { name, description });
            AddLogItem(new LogItem { ItemName = name, Description = description });
        }

        internal void AddLogItem(LogItem logItem)
        {
            Trace.LogEnter("FrmErrorList", "AddLogItem");
            // Hashtable.Add throws on a duplicate or null key, and it runs before the row is
            // added, so a duplicate key leaves the grid untouched.
            m_hshLogItems.Add(logItem.ItemKey, logItem);
            AddlogItemToGrid(logItem);
        }

        internal void UpdatelogItem(LogItem logItem)
        {
            Trace.LogEnter("FrmErrorList", "UpdatelogItem");
            // FindByLOG_ID returns null when no row carries this key, and the update is then
            // silently skipped.
            DSLOG.LOGENTRYRow row = m_ds_gri.LOGENTRY.FindByLOG_ID(logItem.ItemKey);
            if (row != null)
            {
                // Only the row is changed; m_hshLogItems keeps whatever object was stored under
                // this key, and the copy and double-click paths read that stored object.
                UpdateRowFromLogItem(row, logItem);
                // Marks the edited row as unchanged so the table holds no pending edits.
                row.AcceptChanges();
            }
        }

        /// <summary>
        /// Sets the Description of the ErrorList.
        /// </summary>
        public string Description
        {
            get
            {
                return lblErrorListDescription.Text;
            }
            set
            {
                lblErrorListDescription.Text = value;
            }
        }

        /// <summary>
        /// Initializes the grid (TASK AREA).
        /// </summary>
        private void InitGrid()
        {
            Trace.LogEnter("FrmErrorList", "InitGrid");

            // Init the taskarea grids
            UltraGridLayout gridLayout = gri.DisplayLayout;

            // AutoFree sizing together with multi-line cells lets rows grow to fit wrapped
            // descriptions; this replaces the AutoFixed sizing set in InitializeComponent.
            gridLayout.Override.RowSizing = RowSizing.AutoFree;
            gridLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            UltraGridBand band = gridLayout.Bands[0];
            // Hides the first column of the bound table, while the next two columns get a minimum
            // width of 100 pixels.
            band.Columns[0].Hidden = true;
            band.Columns[1].MinWidth = band.Columns[2].MinWidth = 100;
            // These band-level colours are set after the layout-level appearances from
            // InitializeComponent.
            band.Override.RowAppearance.BackColor = Color.FromKnownColor(KnownColor.Window);
            band.Override.RowAlternateAppearance.BackColor = Color.AliceBlue;
            // Replaces the SortMulti header action set in InitializeComponent.
            band.Override.HeaderClickAction = HeaderClickAction.Default;

            band.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            // Turns off the grid lines that InitializeComponent turned on.
            gri.GridLinesVisible = false;

            // Column captions are looked up in the Worklist string resources.
            GridHelper.setGridDBColumnCaptions(gri, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.ResourceManager);
        }

        /// <summary>
        /// Adds the list item to the the selected grid.
        /// </summary>
        /// <param name="logItem">LogItem</param>
        private void AddlogItemToGrid(LogItem logItem)
        {
            Trace.LogEnter("FrmErrorList", "AddlogItemToGrid");
            DSLOG.LOGENTRYRow newRow = m_ds_gri.LOGENTRY.NewLOGENTRYRow();
            // LOG_ID is written only here, when the row is created; UpdateRowFromLogItem never
            // changes the key.
            newRow.LOG_ID = logItem.ItemKey;
            UpdateRowFromLogItem(newRow, logItem);
            m_ds_gri.LOGENTRY.AddLOGENTRYRow(newRow);
        }

        /// <summary>
        /// Updates a row from a LogItem.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="logItem">The LogItem.</param>
        private void UpdateRowFromLogItem(DSLOG.LOGENTRYRow row, LogItem logItem)
        {
            Trace.LogEnter("FrmErrorList", "UpdateRowFromLogItem");
            row.LOG_NAME = logItem.ItemName;
            row.LOG_DESC = logItem.Description;
        }

        /// <summary>
        /// Walks gri.Rows in display order, so the copied text follows the grid's current sort. For
        /// items ("A","x") then ("B","y") the result is A, field delimiter, x, row delimiter, B,
        /// field delimiter, y. Returns null when any step throws.
        /// </summary>
        private StringBuilder getGriClipBoardString()
        {
            Trace.LogEnter("FrmErrorList", "getGriClipBoardString");
            StringBuilder strBldrClipData = new StringBuilder();

            try
            {
                for (int i = 0; i < gri.Rows.Count; i++)
                {
                    string strItemKey = gri.Rows[i].Cells["LOG_ID"].Text;
                    LogItem logItem = m_hshLogItems[strItemKey] as LogItem;
                    // Rows whose key has no hashtable entry are skipped.
                    if (logItem != null)
                    {
                        // A row delimiter goes only between entries, never before the first.
                        if (strBldrClipData.ToString() != string.Empty) { strBldrClipData.Append(PropertyHelper.CLIPBOARD_ROW_DELIMITER); }
                        // Row delimiters are removed from the description so each entry stays one
                        // record; the item name is appended unchanged.
                        strBldrClipData.Append(logItem.ItemName + PropertyHelper.CLIPBOARD_FIELD_DELIMITER + logItem.Description.Replace(PropertyHelper.CLIPBOARD_ROW_DELIMITER, ""));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                return null;
            }

            return strBldrClipData;
        }

        /// <summary>
        /// Fills two index-aligned arrays: resource labels for configuration files and the matching
        /// file paths. If an exception occurs it returns false, and col1Values may already have
        /// been replaced.
        /// </summary>
        private bool getColValuesForConfFilesPathsGrid(ref string[] col1Values, ref string[] col2Values)
        {
            Trace.LogEnter("FrmErrorList", "getColValuesForConfFilesPathsGrid");

            try
            {
                // When the user is in no group the path is an empty string, and
                // createConfFilesPathsDataSet then drops that pair.
                string strGroupDefinitionFilePath = GroupSettingsManager.I.UserIsInGroup ? GroupSettingsManager.I.GroupDefinitionFile : "";



                col1Values = 
                    new string[] 
                    { 
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.SYS_DEF_SETTINGS_CONF_FILE,
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.GROUP_DEFINITION_FILE,
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.DICT_PROP_CONF_FILE, 
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.SUPP_AUDIO_FORMATS_FILE,
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.USER_CONF_FILE,
                    };
                
                col2Values =
                    new string[]
                    {
                        SpeechExecEnvironment.I.SystemDefaultSettingsFilePath,
                        strGroupDefinitionFilePath,
                        SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath,
                        SpeechExecEnvironment.I.SupportedAudioFormatsFilePath,
                        UserSettController.OriginalUserConfigFilePath
                    };
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a two-column string table from the paired arrays. A pair is added only when both
        /// values are neither null nor empty, and the loop stops at the shorter array. For example,
        /// with five labels and an empty group path, four rows are added. It returns false if
        /// anything throws.
        /// </summary>
        private bool createConfFilesPathsDataSet(string[] col1Values, string[] col2Values)
        {
            Trace.LogEnter("FrmErrorList", "createConfFilesPathsDataSet");

            try
            {
                DataColumn objDataColumnConfigFile = new DataColumn(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.DBCOL_NAME_CONF_FILE);
                objDataColumnConfigFile.DataType = System.Type.GetType("System.String");

                DataColumn objDataColumnConfigFilePath = new DataColumn(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.DBCOL_NAME_CONF_FILE_PATH);
                objDataColumnConfigFilePath.DataType = System.Type.GetType("System.String");

                DataTable objDataTableConfFilesPaths = new DataTable("ConfFilesPathsTable");
                objDataTableConfFilesPaths.BeginInit();
                objDataTableConfFilesPaths.Columns.Clear();
                objDataTableConfFilesPaths.Columns.Add(objDataColumnConfigFile);
                objDataTableConfFilesPaths.Columns.Add(objDataColumnConfigFilePath);
                objDataTableConfFilesPaths.EndInit();

                DataRow newRow = null;
                for (int i = 0; i < col1Values.Length && i < col2Values.Length; i++)
                {
                    if (col1Values[i] != null && col1Values[i] != "" && col2Values[i] != null && col2Values[i] != "")
                    {
                        newRow = objDataTableConfFilesPaths.NewRow();
                        newRow[objDataColumnConfigFile] = col1Values[i];
                        newRow[objDataColumnConfigFilePath] = col2Values[i];
                        objDataTableConfFilesPaths.Rows.Add(newRow);
                    }
                }

                //Add DataTable to DataSet
                m_ds_confFilesPathsGri = new DataSet();
                m_ds_confFilesPathsGri.Tables.Add(objDataTableConfFilesPaths);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Trace.LogEnter("FrmSummary", "Dispose", "{0}", new object[] { disposing });
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Event handlers

        private void btnCopyToClipboard_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmErrorList", "btnCopyToClipboard_Click");
            try
            {
                StringBuilder strBldrClipData = getGriClipBoardString();
                // If getGriClipBoardString returned null, ToString throws and the catch below logs
                // it, so the clipboard is not set.
                CopyPasteController.setClipboardDataObject(new DataObject(DataFormats.UnicodeText, strBldrClipData.ToString()), true);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Runs from the context menu built in grid_MouseClick; unlike the button handler, it
        /// checks for a null result before copying.
        /// </summary>
        private void onGriContextMenuCopyClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmErrorList", "onGriContextMenuCopyClicked");
            try
            {
                StringBuilder strBldrClipData = getGriClipBoardString();
                if (strBldrClipData == null) 
                { 
                    return; 
                }
                CopyPasteController.setClipboardDataObject(new DataObject(DataFormats.UnicodeText, strBldrClipData.ToString()), true);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Handles the double click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gri_DoubleClick(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmErrorList", "gri_DoubleClick");

            if (gri.IsValidDoubleClick)
            {
                // Falls back to the active cell's row and returns when neither a row nor a cell is
                // active.
                UltraGridRow selectedRow = gri.ActiveRow;

                if (null == selectedRow)
                {
                    // use current cell's row
                    if (null != gri.ActiveCell)
                    {
                        selectedRow = gri.ActiveCell.Row;
                    }
                    else
                    {
                        return;
                    }
                }

                string strItemKey = selectedRow.Cells["LOG_ID"].Text;
                LogItem logItem = m_hshLogItems[strItemKey] as LogItem;

                // Only an exact empty FullDescription, or a key with no stored LogItem, stops the
                // dialog.
                if (null == logItem ||
                    logItem.FullDescription == "")
                {
                    return;
                }

                // The short Description goes to the dialog's constructor, the textbox shows
                // FullDescription read-only, and the item name becomes the title. The dialog is
                // shown modally and disposed on close.
                using (FrmWarningList frmWarningList = new FrmWarningList(logItem.Description))
                {
                    frmWarningList.textWarnings.Clear();
                    frmWarningList.textWarnings.AppendText(logItem.FullDescription);
                    frmWarningList.textWarnings.ReadOnly = true;
                    frmWarningList.Text = logItem.ItemName;
                    frmWarningList.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Right clicks only: builds a new one-item Copy context menu at the mouse position each
        /// time.
        /// </summary>
        private void grid_MouseClick(object sender, MouseEventArgs e)
        {
            Trace.LogEnter("FrmErrorList", "grid_MouseClick");
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    try
                    {
                        // Removing first means the event never holds more than one subscription,
                        // however often the menu opens; removing a handler that is not attached
                        // has no effect.
                        this.contextMenuCopyClicked -= new System.EventHandler(this.onGriContextMenuCopyClicked);
                    }
                    catch
                    {
                    }
                    // For any sender other than gri the handler stays removed and no menu is
                    // shown.
                    if (sender == gri)
                    {
                        try
                        {
                            this.contextMenuCopyClicked += new System.EventHandler(this.onGriContextMenuCopyClicked);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        return;
                    }

                    // The MenuItem takes the event's delegate as it stands at this moment as its
                    // Click handler.
                    MenuItem menuCopy = new System.Windows.Forms.MenuItem(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.MNU_EDIT_COPY, this.contextMenuCopyClicked);
                    ContextMenu contextMenu = new ContextMenu(new MenuItem[] { menuCopy });
                    contextMenu.Show(gri, e.Location);
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        #endregion Event handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmErrorList));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.gri = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();
            this.lblErrorListDescription = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gri)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            // 
            // btnCopyToClipboard
            // 
            resources.ApplyResources(this.btnCopyToClipboard, "btnCopyToClipboard");
            this.btnCopyToClipboard.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.Copy;
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // gri
            // 
            resources.ApplyResources(this.gri, "gri");
            this.gri.AutoApplySorting = true;
            this.gri.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gri.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gri.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gri.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gri.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gri.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gri.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.gri.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance1.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.gri.DisplayLayout.Override.RowAlternateAppearance = appearance1;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.Control;
            this.gri.DisplayLayout.Override.RowAppearance = appearance2;
            this.gri.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gri.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.gri.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gri.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gri.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gri.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gri.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gri.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.gri.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gri.GridLinesVisible = true;
            this.gri.Name = "gri";
            this.gri.TabStop = false;
            this.gri.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
            this.gri.DoubleClick += new System.EventHandler(this.gri_DoubleClick);
            // 
            // lblErrorListDescription
            // 
            resources.ApplyResources(this.lblErrorListDescription, "lblErrorListDescription");
            this.lblErrorListDescription.Name = "lblErrorListDescription";
            // 
            // FrmErrorList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblErrorListDescription);
            this.Controls.Add(this.gri);
            this.Controls.Add(this.btnCopyToClipboard);
            this.Controls.Add(this.btnClose);
            this.Name = "FrmErrorList";
            ((System.ComponentModel.ISupportInitialize)(this.gri)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
    }
}
