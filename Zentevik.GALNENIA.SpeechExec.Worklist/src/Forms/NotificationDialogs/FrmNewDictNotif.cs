/*
 * Shows a notification popup listing new dictations in a grid, with urgent ones placed first, plus
 * counts of waiting and total dictations for the local and web drive to-do lists. Callers feed it
 * through SetNotificationDictations, AddNotificationDication, RemoveNotificationDication and the
 * count setters. Each of these calls Invoke when called off the UI thread, so the grid's data set
 * and the labels are only touched on the form's own thread. The context menu and links start a
 * transcription or bring up the worklist. The menu's check items start from the user settings and
 * report changes back through NotificationSettingChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using SpExec.Core.UI;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs
{
    public partial class FrmNewDictNotif : FrmNotifyWindowBase
    {
        #region Fields

        /// <summary>
        /// Counts shown in the value labels and their tooltips. The setters clamp them to zero or
        /// more, and they stay 0 until a caller sets them.
        /// </summary>
        private Int32 _iNumOfWaitingDictValueLocal;
        private Int32 _iNumOfAllDictValueLocal;
        private Int32 _iNumOfWaitingDictValueWebDrive;
        private Int32 _iNumOfAllDictValueWebDrive;

        /// <summary>
        /// Receives the setting IDs and new values when a notification menu item's check state
        /// changes. It is only raised when it is non-null and at least one entry was collected.
        /// </summary>
        internal Action<Dictionary<Common.IDs.SettingID, Boolean>> NotificationSettingChanged;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before the style methods
        /// and images touch them. The context menu handlers are attached last, so the Checked
        /// values loaded from settings do not raise NotificationSettingChanged.
        /// </summary>
        internal FrmNewDictNotif()
        {
            Trace.LogEnter("FrmNewDictNotif", "FrmNewDictNotif");

            InitializeComponent();
            initializeCustomStyles();
            initializeCustomStyles2019();

            RestoreSizeInFirstPaint = false;

            Image = Resources.WLResources.mnu_file_open_dictation_l;
            picStartTran.Image = Resources.WLResources.mnu_file_open_dictation_s;

            Bitmap bmpAppIconToShowWorklist = Zentevik.GALNENIA.SpeechExec.Worklist.Properties.AppSpecificResources.AppIcon.ToBitmap();
            // new Bitmap(image, 16, 16) makes a separate, scaled copy of the application icon for
            // the small worklist picture.
            bmpAppIconToShowWorklist = new Bitmap(bmpAppIconToShowWorklist, 16, 16);
            picShowWorklist.Image = bmpAppIconToShowWorklist;

            lblSuspendedValueLocal.Image = lblToDoAllValueLocal.Image = Resources.WLResources.LocalDictations;
            lblSuspendedValueWebDrive.Image = lblToDoAllValueWebDrive.Image = Resources.WLResources.WebDriveDictations;

            // All four counters are still 0 here, so the initial tooltips report zero dictations
            // until the count setters run.
            toolTipManager.SetToolTip(lblSuspendedValueLocal, labSuspInToDoText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_LOCAL_TODO, _iNumOfWaitingDictValueLocal));
            toolTipManager.SetToolTip(lblToDoAllValueLocal, lblToDoAllText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_LOCAL_TODO, _iNumOfAllDictValueLocal));
            toolTipManager.SetToolTip(lblSuspendedValueWebDrive, labSuspInToDoText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_WEBDRIVE_TODO, _iNumOfWaitingDictValueWebDrive));
            toolTipManager.SetToolTip(lblToDoAllValueWebDrive, lblToDoAllText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_WEBDRIVE_TODO, _iNumOfAllDictValueWebDrive));

            InitializeTimers();
            // Must come before AttachContextMenuEventHandlers, so assigning Checked from settings
            // stays silent.
            SetAndLockCheckboxesByUserSettings();

            // The matching unsubscription is in Dispose, which stops the settings controller from
            // holding on to a closed popup.
            UserSettController.UserSettingsChanged += onUserSettingsChanged;

            // Puts the criteria label 5 pixels right of whichever link ends further right and
            // stretches it to the right edge of the local waiting-count label. For example, links
            // ending at 120 and 140 with that label ending at 300 give Left 145 and Width 155.
            System.Int32 maxLeft = Math.Max(llGotoWorklist.Right, llStartTrans.Right);
            lblNotifCriteria.Left = maxLeft + 5;
            lblNotifCriteria.Width = lblSuspendedValueLocal.Right - lblNotifCriteria.Left;

            griDictations.DrawFilter = new UICommon.UIHelper.InfragisticsControlNoFocusRectDrawFilter();

            // Pairs DateTime.MinValue with the unknown-text item in the Created column's value
            // list. Other dates use the system short date format.
            Infragistics.Win.ValueList valueListCreated = new Infragistics.Win.ValueList();
            valueListCreated.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.Picture;
            valueListCreated.ValueListItems.Add(DateTime.MinValue, Resources.WLStrings.TEXT_UNKNOWN);
            this.griDictations.DisplayLayout.Bands[dsNotifDictations.Dictations.TableName].Columns[dsNotifDictations.Dictations.CreatedColumn.ColumnName].ValueList = valueListCreated;
            this.griDictations.DisplayLayout.Bands[dsNotifDictations.Dictations.TableName].Columns[dsNotifDictations.Dictations.CreatedColumn.ColumnName].Format = DateHelper.SystemShortDateFormat;

            // Maps the IsPriority column to "!" for urgent rows and an empty string otherwise, in
            // the narrow first column.
            Infragistics.Win.ValueList valueListIsPriority = new Infragistics.Win.ValueList();
            valueListIsPriority.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.Picture;
            valueListIsPriority.ValueListItems.Add(true, "!");
            valueListIsPriority.ValueListItems.Add(false, "");
            this.griDictations.DisplayLayout.Bands[dsNotifDictations.Dictations.TableName].Columns[dsNotifDictations.Dictations.IsPriorityColumn.ColumnName].ValueList = valueListIsPriority;

            panContextMenuButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            panCloseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // Both title-bar button images are re-created at the current DPI scale factor and
            // centred, so they keep their proportions on scaled displays.
            var scaleFactor = DpiHelper.GetScaleFactor(true);
            panContextMenuButton.BackgroundImage = ImageHelper.ResizeBitmap(new Bitmap(panContextMenuButton.BackgroundImage), scaleFactor);
            panCloseButton.BackgroundImage = ImageHelper.ResizeBitmap(new Bitmap(panCloseButton.BackgroundImage), scaleFactor);

            AttachContextMenuEventHandlers();
        }
        #endregion Constructor

        #region Internal Methodes

        /// <summary>Initializing window styles.</summary>
        private void initializeCustomStyles2019()
        {
            // Runs after initializeCustomStyles and overrides colours the designer set, including
            // the blue link colour. StyleSetName is cleared before the separator's own border
            // colour is set.
            panMain.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ForeColor;
            lblSeparator.StyleSetName = "";
            lblSeparator.Appearance.BorderColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.BorderColor;
            griDictations.DisplayLayout.Override.CellAppearance.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ForeColor;
            llGotoWorklist.ForeColor = llStartTrans.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ForeColor;
        }

        /// <summary>Initializing window styles.</summary>
        private void initializeCustomStyles()
        {
            Trace.LogEnter("FrmNewDictNotif", "initializeCustomStyles");
            // Despite the variable name, the list also holds the context menu strip, which gets
            // the same fore colour before its back colour is set to white.
            var labels = new List<Control>{
                this.lblNotifCriteria,
                this.lblSuspendedValueLocal,
                this.lblSuspendedValueWebDrive,
                this.lblToDoAllText,
                this.lblToDoAllValueLocal,
                this.lblToDoAllValueWebDrive,
                this.labSuspInToDoText,
                this.ctx
            };
            labels.ForEach(l =>
            {
                l.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ForeColor;
            });
            this.ctx.BackColor = System.Drawing.Color.White;
            // Resets the tooltip text colour to the default control colour, so the styled fore
            // colour used elsewhere does not apply to it.
            this.toolTipManager.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
        }

        /// <summary>Initializing timers for in-window timings.</summary>
        internal void InitializeTimers()
        {
            Trace.LogEnter("FrmNewDictNotif", "InitializeTimers");

            // Read at construction and again on every user-settings change, so auto-close follows
            // the current settings. The seconds value is turned into milliseconds, so 5 becomes
            // 5000.
            base.AutomaticallyClose = UserSettController.I.getBoolItem(SettingIDs.Notif_AutoCloseNotificationEnabled).BoolValue;
            base.ShowBeforeFadeOut = UserSettController.I.getIntItem(SettingIDs.Notif_AutoCloseNotificationSeconds).IntValue * 1000; //based on tech doc that it's seconds not ms
        }

        /// <summary>
        /// Replaces the grid contents with the given table. When the table is empty the grid is
        /// cleared but the row layout is left as it was.
        /// </summary>
        internal void SetNotificationDictations(Forms.DataSets.DSNotifDictations.DictationsDataTable dictations)
        {
            Trace.LogEnter("FrmNewDictNotif", "SetNotificationDictations");

            if (InvokeRequired)
            {
                Invoke(new Action<Forms.DataSets.DSNotifDictations.DictationsDataTable>(SetNotificationDictations), new Object[] { dictations });
                return;
            }

            dsNotifDictations.Dictations.Clear();
            if (dictations.Count > 0)
            {
                // last given should be shown first
                for (Int32 iRow = dictations.Count - 1; iRow >= 0; iRow--)
                {
                    Forms.DataSets.DSNotifDictations.DictationsRow row = dictations[iRow];
                    AddNotificationDictation(row.FilePath, row.Author, row.Created, row.AudioLength, row.IsPriority);
                }

                SetGridRowLayout();
            }
        }

        /// <summary>
        /// Adds a single dictation unless a row with the same file path already exists. The row
        /// layout is applied again either way.
        /// </summary>
        internal void AddNotificationDication(IDictationProperty dictProp)
        {
            Trace.LogEnter("FrmNewDictNotif", "AddNotificationDication");

            if (InvokeRequired)
            {
                Invoke(new Action<IDictationProperty>(AddNotificationDication), new Object[] { dictProp });
                return;
            }

            if (dsNotifDictations.Dictations.FindByFilePath(dictProp.DictationFileName) == null)
            {
                // DictationLength is treated as milliseconds, so 90500 becomes a TimeSpan of 1
                // minute 30.5 seconds.
                TimeSpan audioLength = new System.TimeSpan(0, 0, 0, 0, dictProp.DictationLength);
                // Urgency comes from the priority value through DictContWrapper.isUrgent, and that
                // flag decides where the row is inserted.
                AddNotificationDictation(dictProp.DictationFileName, dictProp.Author, dictProp.CreationDateTime, audioLength, Controllers.DictContWrapper.isUrgent(dictProp.Priority));
            }

            SetGridRowLayout();
        }

        /// <summary>
        /// An unknown path leaves the table unchanged, but the layout is still applied again for
        /// the current row count.
        /// </summary>
        internal void RemoveNotificationDication(String dictationFilePath)
        {
            Trace.LogEnter("FrmNewDictNotif", "RemoveNotificationDication", "{0}", dictationFilePath);

            if (InvokeRequired)
            {
                Invoke(new Action<String>(RemoveNotificationDication), new Object[] { dictationFilePath });
                return;
            }

            Forms.DataSets.DSNotifDictations.DictationsRow row = dsNotifDictations.Dictations.FindByFilePath(dictationFilePath);
            if (row != null)
                dsNotifDictations.Dictations.Rows.Remove(row);

            SetGridRowLayout();
        }

        #endregion Internal Methodes

        #region Internal Properties

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_NOACTIVATE keeps the popup from becoming the foreground window when it is
                // shown or clicked, so focus stays with the window the user is working in.
                cp.ExStyle |= (int)CreateParamExTypes.WS_EX_NOACTIVATE;
                return cp;
            }
        }

        /// <summary>
        /// Write-only and passes the text straight to the base Title shown in the title bar.
        /// </summary>
        [Browsable(false)]
        internal String ExplanationText { set { base.Title = value; } }

        [Browsable(false)]
        internal String CriteriaText
        {
            set
            {
                // The prefix is read from the form's resources on every set. A null value is not
                // equal to "", so it produces the prefix and ": " with nothing after it.
                if (value != "")
                {
                    lblNotifCriteria.Text = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewDictNotif)).GetString("lblNotifCriteria.Text") + ": " + value;
                }
                else
                    lblNotifCriteria.Text = "";
            }
        }

        /// <summary>
        /// Both waiting-count properties share SetNumOfWaitingDictValue. The Boolean argument picks
        /// the local (true) or web drive (false) labels.
        /// </summary>
        [Browsable(false)]
        internal Int32 NumOfWaitingDictValueLocal
        {
            get { return _iNumOfWaitingDictValueLocal; }
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<Int32, Boolean>(SetNumOfWaitingDictValue), new Object[] { value, true });
                    return;
                }
                SetNumOfWaitingDictValue(value, true);
            }
        }

        [Browsable(false)]
        internal Int32 NumOfWaitingDictValueWebDrive
        {
            get { return _iNumOfWaitingDictValueWebDrive; }
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<Int32, Boolean>(SetNumOfWaitingDictValue), new Object[] { value, false });
                    return;
                }
                SetNumOfWaitingDictValue(value, false);
            }
        }

        /// <summary>
        /// Returns early once the form is disposed, so a count update arriving after the popup
        /// closed does not touch disposed labels.
        /// </summary>
        private void SetNumOfWaitingDictValue(Int32 value, Boolean local)
        {
            Trace.LogEnter("FrmNewDictNotif", "SetNumOfWaitingDictValue", "{0}, {1}", value, local);

            if (IsDisposed)
                return;

            if (local)
            {
                // Negative input is clamped, so -3 is stored and shown as 0.
                _iNumOfWaitingDictValueLocal = (value > 0 ? value : 0);
                lblSuspendedValueLocal.Text = _iNumOfWaitingDictValueLocal.ToString();
                // While web drive display is off, the local tooltips are cleared by
                // IsWebDriveEnabled. Skipping them here keeps them cleared.
                if (_isShowingWebDriveDictations)
                    toolTipManager.SetToolTip(lblSuspendedValueLocal, labSuspInToDoText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_LOCAL_TODO, _iNumOfWaitingDictValueLocal));
            }
            else
            {
                _iNumOfWaitingDictValueWebDrive = (value > 0 ? value : 0);
                lblSuspendedValueWebDrive.Text = _iNumOfWaitingDictValueWebDrive.ToString();
                toolTipManager.SetToolTip(lblSuspendedValueWebDrive, labSuspInToDoText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_WEBDRIVE_TODO, _iNumOfWaitingDictValueWebDrive));
            }
        }

        internal Int32 NumOfAllDictValueLocal
        {
            get { return _iNumOfAllDictValueLocal; }
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<Int32, Boolean>(SetNumOfAllDictValue), new Object[] { value, true });
                    return;
                }
                SetNumOfAllDictValue(value, true);
            }
        }

        internal Int32 NumOfAllDictValueWebDrive
        {
            get { return _iNumOfAllDictValueWebDrive; }
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<Int32, Boolean>(SetNumOfAllDictValue), new Object[] { value, false });
                    return;
                }
                SetNumOfAllDictValue(value, false);
            }
        }

        /// <summary>
        /// Works like SetNumOfWaitingDictValue, but for the total to-do counts and their labels.
        /// </summary>
        private void SetNumOfAllDictValue(Int32 value, Boolean local)
        {
            Trace.LogEnter("FrmNewDictNotif", "SetNumOfAllDictValue", "{0}, {1}", value, local);

            if (IsDisposed)
                return;

            if (local)
            {
                _iNumOfAllDictValueLocal = (value > 0 ? value : 0);
                lblToDoAllValueLocal.Text = _iNumOfAllDictValueLocal.ToString();
                if (_isShowingWebDriveDictations)
                    toolTipManager.SetToolTip(lblToDoAllValueLocal, lblToDoAllText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_LOCAL_TODO, _iNumOfAllDictValueLocal));
            }
            else
            {
                _iNumOfAllDictValueWebDrive = (value > 0 ? value : 0);
                lblToDoAllValueWebDrive.Text = _iNumOfAllDictValueWebDrive.ToString();
                toolTipManager.SetToolTip(lblToDoAllValueWebDrive, lblToDoAllText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_WEBDRIVE_TODO, _iNumOfAllDictValueWebDrive));
            }
        }

        /// <summary>
        /// Starts as true, so setting IsWebDriveEnabled to true first does nothing, and only a
        /// change of value resizes the window. Repeated sets of the same value therefore never add
        /// up width changes.
        /// </summary>
        private Boolean _isShowingWebDriveDictations = true;
        internal Boolean IsWebDriveEnabled
        {
            set
            {
                if (value)
                {
                    if (!_isShowingWebDriveDictations)
                    {
                        _isShowingWebDriveDictations = true;

                        // The width change is the distance between the right edges of the web
                        // drive and local total labels, for example 260 - 200 = 60. It is measured
                        // the same way in both branches, so turning the option off and on again
                        // restores the original width.
                        int extraWidth = lblToDoAllValueWebDrive.Right - lblToDoAllValueLocal.Right;

                        lblToDoAllValueSeparator.Visible = lblToDoAllValueWebDrive.Visible = true;
                        lblSuspendedValueSeparator.Visible = lblSuspendedValueWebDrive.Visible = true;
                        panTitleBar.Width += extraWidth;
                        // The same change is passed to the main worklist form as a positive delta
                        // here and a negative one when hiding.
                        FormManager.I.WLMain.SetNotifWindowWidthInWLThread(this, extraWidth);

                        lblSuspendedValueLocal.Image = lblToDoAllValueLocal.Image = Resources.WLResources.LocalDictations;
                        toolTipManager.SetToolTip(lblToDoAllValueLocal, lblToDoAllText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_LOCAL_TODO, _iNumOfAllDictValueLocal));
                        toolTipManager.SetToolTip(lblSuspendedValueLocal, labSuspInToDoText.Text + " " + String.Format(Resources.WLStrings.NUMBER_OF_DICTATIONS_IN_LOCAL_TODO, _iNumOfWaitingDictValueLocal));
                    }
                }
                else
                {
                    if (_isShowingWebDriveDictations)
                    {
                        _isShowingWebDriveDictations = false;

                        int extraWidth = lblToDoAllValueWebDrive.Right - lblToDoAllValueLocal.Right;

                        lblToDoAllValueSeparator.Visible = lblToDoAllValueWebDrive.Visible = false;
                        lblSuspendedValueSeparator.Visible = lblSuspendedValueWebDrive.Visible = false;
                        panTitleBar.Width -= extraWidth;
                        FormManager.I.WLMain.SetNotifWindowWidthInWLThread(this, -extraWidth);

                        // With only local counts left, the local labels lose their icon and
                        // tooltip, and the count setters leave those tooltips empty until web
                        // drive display returns.
                        lblSuspendedValueLocal.Image = lblToDoAllValueLocal.Image = null;
                        toolTipManager.SetToolTip(lblToDoAllValueLocal, "");
                        toolTipManager.SetToolTip(lblSuspendedValueLocal, "");
                    }
                }
            }
        }
        #endregion Internal Properties

        #region Private Methodes

        /// <summary>
        /// Creates a row and inserts it so that all urgent rows stay above non-urgent ones. An
        /// empty or null author is replaced with the not-specified text.
        /// </summary>
        private void AddNotificationDictation(String filePath, String authorName, DateTime creation, TimeSpan audioLength, Boolean isPriority)
        {
            Trace.LogEnter("FrmNewDictNotif", "AddNotificationDictation", "{0}", filePath);

            Forms.DataSets.DSNotifDictations.DictationsRow row = dsNotifDictations.Dictations.NewDictationsRow();

            row.Author = String.IsNullOrEmpty(authorName) ? Resources.WLStrings.TEXT_NOT_SPECIFIED : authorName;
            row.Created = creation;
            row.AudioLength = audioLength;
            row.FilePath = filePath;
            row.IsPriority = isPriority;

            //urgent dictation should always be the 1st to appear
            if (isPriority)
            {
                // A new urgent row always goes to index 0, so the most recently added urgent
                // dictation is at the top.
                dsNotifDictations.Dictations.Rows.InsertAt(row, 0);
            }
            else
            {
                //find the 1st non-urgent dictation
                int newIndex;
                // Finds the end of the urgent block, which the inserts keep contiguous at the top.
                // For example, with [U, U, N, N] the new non-urgent row lands at index 2.
                for (newIndex = 0; newIndex < dsNotifDictations.Dictations.Count; newIndex++)
                {
                    if (!dsNotifDictations.Dictations[newIndex].IsPriority) //find the 1st non-urgent dictation
                        break;
                }
                dsNotifDictations.Dictations.Rows.InsertAt(row, newIndex);
            }
        }

        /// <summary>
        /// The two layouts are defined on the Dictations band. Normal keeps AudioLength on the
        /// first line at OriginX 6, while AudioLengthInNewRow moves it under Created at OriginY 2.
        /// Counts of 0 or 1 both select AudioLengthInNewRow.
        /// </summary>
        private void SetGridRowLayout()
        {
            Trace.LogEnter("FrmNewDictNotif", "SetGridRowLayout");

            // depending on how many rows are there, the layout should be set

            // if there are more than 1 dictations, we'll use the normal layout
            if (dsNotifDictations.Dictations.Count > 1)
                griDictations.DisplayLayout.Bands[dsNotifDictations.Dictations.TableName].RowLayouts["Normal"].Apply();
            // but if there is only 1 row, we'll move the AudioLength column to a new row
            else
                griDictations.DisplayLayout.Bands[dsNotifDictations.Dictations.TableName].RowLayouts["AudioLengthInNewRow"].Apply();
        }

        /// <summary>
        /// Each setting is skipped if the controller returns null. A locked setting disables its
        /// menu item, and this method never sets Enabled back to true.
        /// </summary>
        private void SetAndLockCheckboxesByUserSettings()
        {
            Trace.LogEnter("FrmNewDictNotif", "SetAndLockCheckboxesByUserSettings");

            var forAllDictationsItem = UserSettController.I.getBoolItem(SettingIDs.Notif_ForAllDictations);
            if (forAllDictationsItem != null)
            {
                ctxMenuItemDisplayVisualNotification.Checked = forAllDictationsItem.BoolValue;
                if (forAllDictationsItem.Locked)
                    ctxMenuItemDisplayVisualNotification.Enabled = false;
            }

            var forUrgentOnlyItem = UserSettController.I.getBoolItem(SettingIDs.Notif_ForUrgentDictationsOnly);
            if (forUrgentOnlyItem != null)
            {
                ctxMenuItemDisplayVisualNotificationForHighPriority.Checked = forUrgentOnlyItem.BoolValue;
                if (forUrgentOnlyItem.Locked)
                    ctxMenuItemDisplayVisualNotificationForHighPriority.Enabled = false;
            }

            var reminderItem = UserSettController.I.getBoolItem(SettingIDs.Notif_ReminderEnabled);
            if (reminderItem != null)
            {
                ctxMenuItemDisplayReminder.Checked = reminderItem.BoolValue;
                if (reminderItem.Locked)
                    ctxMenuItemDisplayReminder.Enabled = false;
            }
        }

        private void onUserSettingsChanged(UserSettingsChangedEventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "onUserSettingsChanged");

            // Picks up changed auto-close settings for a popup that is already open.
            InitializeTimers();

            // Refreshing the check states from settings must not echo them back through
            // NotificationSettingChanged. The finally block reattaches the handlers even if the
            // refresh throws, so the menu does not go silent.
            DetachContextMenuEventHandlers();
            try { SetAndLockCheckboxesByUserSettings(); }
            finally { AttachContextMenuEventHandlers(); }
        }

        private void StartTranscription()
        {
            Trace.LogEnter("FrmNewDictNotif", "StartTranscription");

            // The popup closes before the player check or any dialog appears.
            base.Close();

            if (Controllers.PlayRecController.I.IsPlayerVisible)
            {
                // The reminder timer is stopped while the modal warning is shown and set again
                // after it is dismissed.
                TypistTrayManager.I.stopReminderTimer();
                MessageBox.Show(FormManager.I.TopMostForm, Resources.WLStrings.MESSAGE_CANT_TRANSCRIBE_NEXT_WHILE_RECORDER_OPEN, Resources.WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TypistTrayManager.I.setReminderTimer();
            }
            else
            {
                // If the ask-next-dictation dialog is already open it is accepted; otherwise the
                // start-next-transcription functionality runs.
                if (FrmAskStartingNextDictation.IsOpen)// if it's open already then we just send activation
                    FrmAskStartingNextDictation.acceptIfOpen();
                else
                    FunctionalityManagement.FunctionalityController.executeFunctionality(FunctionalityManagement.FunctionalityID.FUNC_START_NEXT_TRANSCRIPTION);
            }
        }

        private void ShowWorklist()
        {
            Trace.LogEnter("FrmNewDictNotif", "ShowWorklist");

            // When the player or the carousel window is top-most, that form is activated instead
            // of the application, and the null-conditional call skips this when there is no
            // top-most form.
            if (Controllers.PlayRecController.I.IsPlayerVisible || FormManager.I.TopMostForm is CarouselTest.CarouselWindow)
                FormManager.I.TopMostForm?.ActivateForm();
            else
                FunctionalityManagement.FunctionalityHandlers.activateApplication();

            Close();
        }

        /// <summary>
        /// Calls must pair with DetachContextMenuEventHandlers. Attaching twice would run
        /// ctxNotificationSettingChanged twice per change.
        /// </summary>
        private void AttachContextMenuEventHandlers()
        {
            Trace.LogEnter("FrmNewDictNotif", "AttachContextMenuEventHandlers");

            ctxMenuItemDisplayVisualNotification.CheckedChanged += ctxNotificationSettingChanged;
            ctxMenuItemDisplayVisualNotificationForHighPriority.CheckedChanged += ctxNotificationSettingChanged;
            ctxMenuItemDisplayReminder.CheckedChanged += ctxNotificationSettingChanged;
        }

        private void DetachContextMenuEventHandlers()
        {
            Trace.LogEnter("FrmNewDictNotif", "DetachContextMenuEventHandlers");

            try { ctxMenuItemDisplayVisualNotification.CheckedChanged -= ctxNotificationSettingChanged; } catch { }
            try { ctxMenuItemDisplayVisualNotificationForHighPriority.CheckedChanged -= ctxNotificationSettingChanged; } catch { }
            try { ctxMenuItemDisplayReminder.CheckedChanged -= ctxNotificationSettingChanged; } catch { }
        }

        #endregion Private Methodes

        #region Event handlers

        private void llStartTrans_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "llStartTrans_Click");

            StartTranscription();
        }

        private void llGotoWorklist_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "llGotoWorklist_Click");

            ShowWorklist();
        }

        private void FrmNewDictNotif_ContextMenuButtonClick(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "FrmNewDictNotif_ContextMenuButtonClick");

            // Opens the menu at the cursor and flips it to the left when it would run past the
            // working area's width. For example, X 1850 plus a width of 200 is more than 1920,
            // which gives BelowLeft.
            Point mousePosition = Control.MousePosition;
            Screen screen = Screen.FromPoint(mousePosition);
            ctx.Show(mousePosition, mousePosition.X + ctx.Width > screen.WorkingArea.Width ? ToolStripDropDownDirection.BelowLeft : ToolStripDropDownDirection.BelowRight);
        }

        private void ctx_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "ctx_Closed");
            // The menu can close after an item already closed and disposed the popup, so the
            // button reset only runs while the form is alive.
            if (!this.IsDisposed)
            {
                this.panContextMenuButton.ResetAndRedraw();
            }
        }

        private void ctxMenuItemStartTranscription_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "ctxMenuItemStartTranscription_Click");

            StartTranscription();
        }

        private void ctxMenuItemShowWorklist_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "ctxMenuItemShowWorklist_Click");

            ShowWorklist();
        }

        /// <summary>
        /// These two items have no CheckOnClick and are toggled here instead. Checking one clears
        /// the other, so at most one is checked and both may be unchecked. Each Checked change
        /// raises CheckedChanged, so checking one while the other is checked reports twice.
        /// </summary>
        private void ctxMenuItemDisplayVisualNotification_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "ctxMenuItemDisplayVisualNotification_Click");

            if (ctxMenuItemDisplayVisualNotification.Checked)
                ctxMenuItemDisplayVisualNotification.Checked = false;
            else
            {
                ctxMenuItemDisplayVisualNotification.Checked = true;
                ctxMenuItemDisplayVisualNotificationForHighPriority.Checked = false;
            }
        }

        private void ctxMenuItemDisplayVisualNotificationForHighPriority_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmNewDictNotif", "ctxMenuItemDisplayVisualNotificationForHighPriority_Click");

            if (ctxMenuItemDisplayVisualNotificationForHighPriority.Checked)
                ctxMenuItemDisplayVisualNotificationForHighPriority.Checked = false;
            else
            {
                ctxMenuItemDisplayVisualNotificationForHighPriority.Checked = true;
                ctxMenuItemDisplayVisualNotification.Checked = false;
            }
        }

        private void ctxNotificationSettingChanged(object sender, System.EventArgs e)
        {
            // For the visual items, all three notification settings are sent together. For
            // example, both unchecked gives NotificationDisabled true, ForAllDictations false and
            // ForUrgentDictationsOnly false. The reminder item sends only its own setting.
            Dictionary<Common.IDs.SettingID, Boolean> itemsToSet = new Dictionary<Common.IDs.SettingID,Boolean>();

            if (sender.Equals(ctxMenuItemDisplayVisualNotification) || sender.Equals(ctxMenuItemDisplayVisualNotificationForHighPriority))
            {
                itemsToSet.Add(SettingIDs.Notif_NotificationDisabled, (!ctxMenuItemDisplayVisualNotification.Checked && !ctxMenuItemDisplayVisualNotificationForHighPriority.Checked));
                itemsToSet.Add(SettingIDs.Notif_ForAllDictations, ctxMenuItemDisplayVisualNotification.Checked);
                itemsToSet.Add(SettingIDs.Notif_ForUrgentDictationsOnly, ctxMenuItemDisplayVisualNotificationForHighPriority.Checked);
            }

            if (sender.Equals(ctxMenuItemDisplayReminder))
                itemsToSet.Add(SettingIDs.Notif_ReminderEnabled, ctxMenuItemDisplayReminder.Checked);

            if (itemsToSet.Count > 0 && NotificationSettingChanged != null)
                NotificationSettingChanged(itemsToSet);
        }

        #endregion Event handlers

        #region grid

        /// <summary>
        /// Runs for each grid row. The cast expects a non-null Boolean in IsPriority, and urgent
        /// rows get a bold font.
        /// </summary>
        private void griDictations_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // bold the text if it's an urgent dictation
            if ((Boolean)e.Row.Cells[dsNotifDictations.Dictations.IsPriorityColumn.ColumnName].Value)
                e.Row.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

            //add Tooltips
            e.Row.Cells[dsNotifDictations.Dictations.AuthorColumn.ColumnName].ToolTipText      = Controllers.DictContWrapper.getDictationPropertyInfoObject("Author").DisplayName + ": " + e.Row.Cells[dsNotifDictations.Dictations.AuthorColumn.ColumnName].Value?.ToString();
            // Created and AudioLength use the cell's display Text, so their tooltips show the
            // formatted values, such as the short date. Author uses the raw value.
            e.Row.Cells[dsNotifDictations.Dictations.CreatedColumn.ColumnName].ToolTipText     = Controllers.DictContWrapper.getDictationPropertyInfoObject("CreationDateTime").DisplayName + ": " + e.Row.Cells[dsNotifDictations.Dictations.CreatedColumn.ColumnName].Text;
            e.Row.Cells[dsNotifDictations.Dictations.AudioLengthColumn.ColumnName].ToolTipText = Controllers.DictContWrapper.getDictationPropertyInfoObject("DictationLength").DisplayName + ": " + e.Row.Cells[dsNotifDictations.Dictations.AudioLengthColumn.ColumnName].Text;
        }

        #endregion grid
    }
}
