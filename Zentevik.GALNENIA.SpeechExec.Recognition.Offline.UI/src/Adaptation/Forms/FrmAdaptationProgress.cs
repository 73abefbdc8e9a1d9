/*
 * Shows the progress of an adaptation run carried out by an AdaptationManager and lets the user
 * stop it or move on when it ends. The constructor subscribes to the manager's progress and finish
 * events. Each handler hops onto the UI thread through InvokeIfOpen and then adds or updates rows
 * in the typed DataSet _ds, which feeds a two-band grid of main operations and their
 * sub-operations; griAdaptation_InitializeRow colors each row from the appearances that
 * InitializeGrid registers under state names. Cancelling is cooperative: the Cancel button sets
 * FinishReason to UserCanceled, and the progress handlers hand that back to the worker through
 * e.Cancel. Finish handlers set _finished and force the button back on, and DoEnd detaches every
 * handler the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.DataSourceHandling;
using Zentevik.GALNENIA.SpeechExec.Common.ExceptionHandling;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.Common;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.ExecDictMetaDataHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data.Logic;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.UIHelpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using RecognitionStrings = Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    public partial class FrmAdaptationProgress : FrmBeginEndCallbackBase
    {
        #region Public constants

        /// <summary>
        /// Appearance key for rows of skipped dictations; it sits in the same Appearances
        /// collection as the keys made from AdaptationOperationState names, so it must not equal
        /// any of them.
        /// </summary>
        public static readonly string SkippedAppearanceID = "Skipped";
        /// <summary>
        /// Row colors used by InitializeGrid. Skipped and user-cancelled rows share the same pink,
        /// so the two look alike in the grid.
        /// </summary>
        public static readonly Color ColorSkipped = Color.Pink;
        public static readonly Color ColorCompleted = Color.FromArgb(171, 247, 218);
        public static readonly Color ColorInProgress = Color.FromArgb(255, 255, 200);
        public static readonly Color ColorFailed = Color.FromArgb(245, 217, 217);
        public static readonly Color ColorUserCanceled = Color.Pink;

        #endregion

        #region Private variables

        /// <summary>
        /// Source of every event this form listens to; it is also passed to AdaptationUIHelper when
        /// dictation states are reset on cancel or after a Dragon crash.
        /// </summary>
        private AdaptationManager _adaptationManager;
        /// <summary>
        /// Chooses the titles set in the constructor. HotkeydCollect also skips the button layout
        /// on Load, picks the "canceling" label text and makes a later Cancel reset dictation
        /// states.
        /// </summary>
        private AdaptationProgressType _adaptationType;
        /// <summary>
        /// Holds the one restore or cleanup notice window that may be open; a new notice closes the
        /// old one first, and CloseForm closes whatever is left.
        /// </summary>
        private FrmMessageWithDisableChk _restoreFailedFrm;

        // The running operation has finished
        private bool _finished;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent has to run before InitializeGrid, because the grid setup looks up
        /// the bands the designer code created. Only the acoustic and vocabulary types get texts
        /// here; any other type keeps the resource texts. The handlers are attached last and may be
        /// raised from worker threads, which is why each one marshals to the UI thread.
        /// </summary>
        public FrmAdaptationProgress(AdaptationManager adaptationManager, AdaptationProgressType adaptationType)
        {
            Trace.LogEnter("FrmAdaptationProgress", "FrmAdaptationProgress");

            InitializeComponent();
            InitializeGrid();

            _adaptationType = adaptationType;
            // Cancel is relabelled as a stop action for both long-running types; the finish
            // handlers later turn it into Close.
            switch (_adaptationType)
            {
                case AdaptationProgressType.AcousticAdaptation:
                    this.Text = Resources.Strings.TEXT_ACOUSTIC_ADAPTATION_FORM_TITLE;
                    lblAdaptationProgress.Text = Resources.Strings.TEXT_ACOUSTIC_ADAPTATION_IN_PROGRESS;
                    btnCancel.Text = Resources.Strings.TEXT_ADAPTATION_STOP;
                    break;
                case AdaptationProgressType.VocabularyExtension:
                    this.Text = Resources.Strings.TITLE_VOCABULARY_EXTENSION_IN_PROGRESS;
                    lblAdaptationProgress.Text = Resources.Strings.TEXT_VOCABULARY_EXTENSION_IN_PROGRESS;
                    btnCancel.Text = Resources.Strings.TEXT_ADAPTATION_STOP;
                    break;
            }

            // Each subscription below is removed in DoEnd. The restore-progress handler is also
            // removed earlier, in CloseForm.
            _adaptationManager = adaptationManager;
            _adaptationManager.PreviewDictationCollectProgress += _adaptationManager_PreviewGetDictationsProgress;
            _adaptationManager.DictationSkipped += _adaptationManager_DictationSkipped;
            _adaptationManager.PreviewAdaptationProgress += _adaptationManager_PreviewAdaptationProgress;
            _adaptationManager.CollectUnknownWordsFinished += _adaptationManager_CollectUnknownWordsFinished;
            _adaptationManager.AcousticAdaptationFinished += _adaptationManager_AcousticAdaptationFinished;
            _adaptationManager.PreviewSaveDragonUserProgress += _adaptationManager_PreviewSaveDragonUserProgress;
            _adaptationManager.RollbackDictStateProgress += _adaptationManager_RollbackDictStateProgress;
            _adaptationManager.PreviewVocabularyExtensionProgress += _adaptationManager_PreviewVocabularyExtensionProgress;
            _adaptationManager.VocabularyExtensionFinished += _adaptationManager_VocabularyExtensionFinished;
            _adaptationManager.PreviewRestoreDragonUserProgress += _adaptationManager_PreviewRestoreDragonUserProgress;
            _adaptationManager.PreviewCleanupDragonUserProgress += _adaptationManager_PreviewCleanupDragonUserProgress;
        }

        #endregion

        /// <summary>
        /// Bands are found by key: the main band by the MainOperation table name and the child band
        /// by the name of the table's first child relation. These match the band keys in the
        /// designer layout. Appearances are registered under the state names, so a row whose state
        /// is Failed gets the "Failed" appearance and ColorFailed.
        /// </summary>
        private void InitializeGrid()
        {
            Trace.LogEnter("FrmAdaptationProgress", "InitializeGrid");

            Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms.TemplateFormWrapper.InitGridAppearance(griAdaptation);

            griAdaptation.DisplayLayout.ViewStyle = ViewStyle.MultiBand;
            griAdaptation.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            griAdaptation.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            griAdaptation.DisplayLayout.Override.SelectTypeRow = SelectType.None;

            UltraGridLayout oLayout = griAdaptation.DisplayLayout;
            // Only the description text stays visible: the ID is hidden on main rows, and the
            // parent ID, state and type are hidden on sub-operation rows.
            oLayout.Bands[_ds.MainOperation.TableName].Columns[_ds.MainOperation.IDColumn.ColumnName].Hidden = true;
            oLayout.Bands[_ds.MainOperation.ChildRelations[0].RelationName].Columns[_ds.SubOperation.ParentIDColumn.ColumnName].Hidden = true;
            oLayout.Bands[_ds.MainOperation.ChildRelations[0].RelationName].Columns[_ds.SubOperation.OperationStateColumn.ColumnName].Hidden = true;
            oLayout.Bands[_ds.MainOperation.ChildRelations[0].RelationName].Columns[_ds.SubOperation.OperationTypeColumn.ColumnName].Hidden = true;
            // Multi-line cells together with free auto-sizing let long descriptions make a row
            // taller; UpdateGridRowAppearance calls PerformAutoSize after every color change for
            // the same reason.
            oLayout.Override.CellMultiLine = DefaultableBoolean.True;
            oLayout.Override.RowSizing = RowSizing.AutoFree;

            // Cannot use AdaptationOperationState.xxx because of local collisions names. Use AdaptationOperationState.Succeeded.ToString() instead of "Succeeded".
            oLayout.Appearances.Add(AdaptationOperationState.Succeeded.ToString()).BackColor = ColorCompleted;
            oLayout.Appearances.Add(AdaptationOperationState.Running.ToString()).BackColor   = ColorInProgress;
            oLayout.Appearances.Add(AdaptationOperationState.Failed.ToString()).BackColor    = ColorFailed;
            oLayout.Appearances.Add(AdaptationOperationState.UserCanceled.ToString()).BackColor = ColorUserCanceled;

            // do not use the same as OperationProgressState
            oLayout.Appearances.Add(SkippedAppearanceID).BackColor = ColorSkipped;
        }

        /// <summary>
        /// The buttons are repositioned and resized for every type except HotkeydCollect.
        /// </summary>
        private void FrmAdaptationProgress_Load(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "FrmAdaptationProgress_Load");

            if (_adaptationType != AdaptationProgressType.HotkeydCollect)
            {
                ControlLayoutHelper.AutoRepositionAndResizeButtons(true, true, btnCancel);
            }
        }

        /// <summary>
        /// Runs a handler on the form's thread. The worker may still report after the form is
        /// closed: there is nothing left to show it on then.
        /// </summary>
        private void InvokeIfOpen(Delegate handler, params object[] args)
        {
            // Invoke is synchronous: the worker thread waits until the handler has run on the UI
            // thread. That is what lets a handler's change to e.Cancel reach the worker when the
            // event returns. The filter swallows the exception only when the window handle is
            // gone; any other InvalidOperationException still propagates.
            try
            {
                Invoke(handler, args);
            }
            catch (InvalidOperationException) when (!IsHandleCreated)
            { }
        }

        /// <summary>
        /// Calls itself again through InvokeIfOpen when reached from another thread. A null row is
        /// ignored. The key must already be registered by InitializeGrid.
        /// </summary>
        private void UpdateGridRowAppearance(UltraGridRow row, string appearanceId)
        {
            Trace.LogEnter("FrmAdaptationProgress", "UpdateGridRowAppearance", "{0}", new object[] { appearanceId });

            if (griAdaptation.InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidTwoParamsDelegate<UltraGridRow, string>(UpdateGridRowAppearance), row, appearanceId);
                return;
            }

            if(row == null)
                return;

            row.Appearance = griAdaptation.DisplayLayout.Appearances[appearanceId];
            row.PerformAutoSize();
        }

        /// <summary>
        /// Turns the state into an appearance key by its enum name, which is the key InitializeGrid
        /// registered for it.
        /// </summary>
        private void UpdateGridRowAppearance(UltraGridRow row, AdaptationOperationState state)
        {
            Trace.LogEnter("FrmAdaptationProgress", "UpdateGridRowAppearance");

            UpdateGridRowAppearance(row, state.ToString());
        }

        /// <summary>
        /// Scans only the top-level (main operation) rows and colors the first one whose ID cell
        /// equals id. If no row matches, nothing changes.
        /// </summary>
        private void UpdateGridRowAppearanceById(int id, string appearanceId)
        {
            Trace.LogEnter("FrmAdaptationProgress", "UpdateGridRowAppearanceById", "{0}, {1}", new object[] { id, appearanceId });

            foreach (UltraGridRow row in griAdaptation.Rows)
            {
                if ((int)row.Cells[_ds.MainOperation.IDColumn.ColumnName].Value != id)
                    continue;

                UpdateGridRowAppearance(row, appearanceId);
                break;
            }
        }

        /// <summary>
        /// Reads the state from the data row behind the grid row. Main rows expose a typed state,
        /// while sub-operation rows store it in a form that has to be cast to the enum. Rows bound
        /// to neither table are left alone.
        /// </summary>
        private void UpdateRowAppearance(UltraGridRow row)
        {
            Trace.LogEnter("FrmAdaptationProgress", "UpdateRowAppearance");

            if (row == null)
                return;

            AdaptationOperationState state = AdaptationOperationState.Running;
            var oMainRow = griAdaptation.getDataRowOfGridRow(row) as DSAdaptationProgress.MainOperationRow;
            if (oMainRow != null)
            {
                state = oMainRow.OperationState;
            }
            else
            {
                var oSubRow = griAdaptation.getDataRowOfGridRow(row) as DSAdaptationProgress.SubOperationRow;
                if (oSubRow == null)
                    return;

                state = (AdaptationOperationState)oSubRow.OperationState;
            }

            UpdateGridRowAppearance(row, state);
        }

        /// <summary>
        /// The plain overload turns the button back on only while it is disabled and the run has
        /// not been cancelled. This keeps Cancel greyed out after the user has pressed it, even
        /// though progress events keep arriving.
        /// </summary>
        private void EnabledCancelButton()
        {
            Trace.LogEnter("FrmAdaptationProgress", "EnabledCancelButton");

            EnabledCancelButton(false);
        }

        /// <summary>
        /// force = true is used by the finish handlers, so the user can always close the form once
        /// the run has ended, even after a cancel.
        /// </summary>
        private void EnabledCancelButton(bool force)
        {
            Trace.LogEnter("FrmAdaptationProgress", "EnabledCancelButton", "{0}", new object[] { force });

            if (force || (!btnCancel.Enabled && !IsCanceled))
            {
                btnCancel.Enabled = true;
            }
        }

        /// <summary>
        /// The data row is written first so that a grid row with this ID exists to be colored. The
        /// explicit appearanceId may be a key that does not come from a state, such as
        /// SkippedAppearanceID.
        /// </summary>
        private void AddMainOperationRow(int id, string description, string appearanceId, bool commitChanges)
        {
            Trace.LogEnter("FrmAdaptationProgress", "AddMainOperationRow", "{0}, {1}, {2}, {3}", new object[] { id, description, appearanceId, commitChanges });

            // prevent the UpdateGridRowAppearanceById from being overridden, if you Refresh/Invalidate after
            // this function is used...
            _ds.MainOperation.AddOrUpdateRow(id, description, commitChanges);
            UpdateGridRowAppearanceById(id, appearanceId);
            griAdaptation.Refresh();
        }

        #region Event handlers

        /// <summary>
        /// Forwards to PreviewDragonUserProgress, which decides between a message window and a grid
        /// row.
        /// </summary>
        private void _adaptationManager_PreviewCleanupDragonUserProgress(CleanupDragonProfileProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_PreviewCleanupDragonUserProgress");

            PreviewDragonUserProgress(e, e.ShowInMessageBox);
        }

        /// <summary>
        /// Same path as the cleanup handler; restore and cleanup notices share one window slot.
        /// </summary>
        private void _adaptationManager_PreviewRestoreDragonUserProgress(RestoreDragonProfileProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_PreviewRestoreDragonUserProgress");

            PreviewDragonUserProgress(e, e.ShowInMessageBox);
        }

        /// <summary>
        /// When showInMessageBox is set, the notice goes to a separate window instead of the grid.
        /// A Failed state opens a modal error dialog. Because the worker reached this code through
        /// Invoke, it stays blocked until the user dismisses that dialog. Any other state opens a
        /// modeless warning, which stays open until the next notice or CloseForm.
        /// </summary>
        private void PreviewDragonUserProgress(AdaptationProgressEventArgsBase e, bool showInMessageBox)
        {
            Trace.LogEnter("FrmAdaptationProgress", "PreviewDragonUserProgress", "{0}", new object[] { showInMessageBox });

            if (this.InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidTwoParamsDelegate<AdaptationProgressEventArgsBase, bool>(PreviewDragonUserProgress), e, showInMessageBox);
                return;
            }

            if (showInMessageBox)
            {
                // Closes the previous notice so that _restoreFailedFrm tracks only one window.
                CloseRestoreFormIfNeeded();

                _restoreFailedFrm = new FrmMessageWithDisableChk();
                _restoreFailedFrm.CheckBoxText = null;
                _restoreFailedFrm.Message = e.Description;
                if (e.OperationState == AdaptationOperationState.Failed)
                {
                    _restoreFailedFrm.Title = global::SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE;
                    _restoreFailedFrm.Icon = System.Drawing.SystemIcons.Error;
                    _restoreFailedFrm.ShowDialog(this);
                }
                else
                {
                    _restoreFailedFrm.Title = CommonStrings.WARNING;
                    _restoreFailedFrm.Icon = System.Drawing.SystemIcons.Warning;
                    _restoreFailedFrm.Show(this);
                }
            }
            else
            {
                AddMainOperationRow(e.ID, e.Description, e.OperationState.ToString(), true);
            }
        }

        /// <summary>
        /// Errors from closing the window are ignored, and the field is cleared either way, so
        /// later calls do nothing.
        /// </summary>
        private void CloseRestoreFormIfNeeded()
        {
            Trace.LogEnter("FrmAdaptationProgress", "CloseRestoreFormIfNeeded");

            if (_restoreFailedFrm != null)
            {
                try
                {
                    _restoreFailedFrm.Close();
                }
                catch
                {
                }
                _restoreFailedFrm = null;
            }
        }

        /// <summary>
        /// Each save step becomes a main row keyed by e.ID and colored by its state name.
        /// </summary>
        private void _adaptationManager_PreviewSaveDragonUserProgress(SaveDragonProfileProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_PreviewSaveDragonUserProgress");

            if (this.InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<SaveDragonProfileProgressEventArgs>(_adaptationManager_PreviewSaveDragonUserProgress), e);
                return;
            }

            AddMainOperationRow(e.ID, e.Description, e.OperationState.ToString(), true);
        }

        /// <summary>
        /// Rollback steps are shown as main rows in the same way as save steps.
        /// </summary>
        private void _adaptationManager_RollbackDictStateProgress(RollbackDictStateProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_RollbackDictStateProgress");

            if (this.InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<RollbackDictStateProgressEventArgs>(_adaptationManager_RollbackDictStateProgress), e);
                return;
            }

            AddMainOperationRow(e.ID, e.Description, e.OperationState.ToString(), true);
        }

        /// <summary>
        /// Every collection event uses the fixed ID AdaptationManager.ID_DICT_COLLECT, so
        /// successive events update a single row instead of adding new ones.
        /// </summary>
        private void _adaptationManager_PreviewGetDictationsProgress(DictCollectProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_PreviewGetDictationsProgress");

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<DictCollectProgressEventArgs>(_adaptationManager_PreviewGetDictationsProgress), e);
                return;
            }

            AddMainOperationRow(AdaptationManager.ID_DICT_COLLECT, e.Description, e.OperationState.ToString(), true);
            // DoBegin disables Cancel at start, and it comes back here only once collection has
            // succeeded.
            if (e.OperationState == AdaptationOperationState.Succeeded)
            {
                EnabledCancelButton();
            }
        }

        /// <summary>
        /// The skipped dictation gets its own main row, with the skip reason as its text and the
        /// pink Skipped color rather than a state color.
        /// </summary>
        private void _adaptationManager_DictationSkipped(int id, string skipReason)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_DictationSkipped", "{0}, {1}", new object[] { id, skipReason });

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidTwoParamsDelegate<int, string>(_adaptationManager_DictationSkipped), id, skipReason);
                return;
            }

            EnabledCancelButton();
            AddMainOperationRow(id, skipReason, SkippedAppearanceID, true);
        }

        /// <summary>
        /// Adds one main row per item (e.ID) and one sub row per operation under it; InitializeRow
        /// then colors both. The label receives e.ID and e.ItemCount as its format arguments.
        /// </summary>
        private void _adaptationManager_PreviewAdaptationProgress(AdaptationProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_PreviewAdaptationProgress");

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<AdaptationProgressEventArgs>(_adaptationManager_PreviewAdaptationProgress), e);
                return;
            }

            EnabledCancelButton();
            DSAdaptationProgress.MainOperationRow oRow = _ds.MainOperation.AddOrUpdateRow(e.ID, e.ItemName, true);
            _ds.SubOperation.AddOrUpdateRow(oRow, e.Operation, e.OperationState, e.Description, true);
            // After a cancel, the label keeps its "stopping" text and e.Cancel is set to true,
            // which the worker sees when Invoke returns.
            if (!IsCanceled)
            {
                lblNumberOfProcessingDicts.Text = string.Format(Resources.Strings.TEXT_ADAPTATION_PROGRESS_NUMBER_OF_DICT, e.ID, e.ItemCount);
            }
            else
            {
                e.Cancel = IsCanceled;
            }
        }

        /// <summary>
        /// Stores the collection results for the caller. DictationsGrouppedByProfiles is always
        /// taken, even when null. UnknownWords is replaced only on a completed run that found at
        /// least one word.
        /// </summary>
        private void _adaptationManager_CollectUnknownWordsFinished(CollectUnknownWordsFinishedEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_CollectUnknownWordsFinished");

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<CollectUnknownWordsFinishedEventArgs>(_adaptationManager_CollectUnknownWordsFinished), e);
                return;
            }

            _finished = true;
            DictationsGrouppedByProfiles = e.DictationsGrouppedByProfiles;
            if ((e.FinishReason == AdaptationFinishReason.Completed) && (e.UnknownWords != null) && (e.UnknownWords.Count > 0))
            {
                UnknownWords = e.UnknownWords;
            }
            FinishReason = e.FinishReason;
            EnabledCancelButton(true);
            switch (e.FinishReason)
            {
                case AdaptationFinishReason.Completed:
                    lblNumberOfProcessingDicts.Text = Resources.Strings.TEXT_COLLECT_UNKNOWN_WORDS_FINISHED;
                    break;
                case AdaptationFinishReason.UserCanceled:
                    lblNumberOfProcessingDicts.Text = RecognitionStrings.VOCABULARY_EXTENSION_COLLECT_UNKNOWN_WORDS_USER_CANCELED;
                    break;
                case AdaptationFinishReason.Failed:
                    lblNumberOfProcessingDicts.Text = Resources.Strings.TEXT_COLLECT_UNKNOWN_WORDS_FAILED;
                    break;
                case AdaptationFinishReason.DragonCrashed:
                    lblNumberOfProcessingDicts.Text = Resources.Strings.TEXT_COLLECT_UNKNOWN_WORDS_DRAGONCRASHED;
                    break;
            }

            // Continue is offered when the run completed and found anything at all. For example, a
            // run with zero unknown words but three profile groups still shows Continue. In that
            // case Cancel is relabelled, and pressing it resets dictation states; otherwise the
            // only way out is Close.
            if ((e.FinishReason == AdaptationFinishReason.Completed) &&
                (((e.UnknownWords != null) && (e.UnknownWords.Count > 0)) ||
                 ((e.DictationsGrouppedByProfiles != null) && (e.DictationsGrouppedByProfiles.Count > 0))))
            {
                btnContinue.Visible = true;
                btnCancel.Text = Resources.Strings.TEXT_CANCEL_DIFFERENT_HOTKEY;
            }
            else
            {
                btnCancel.Text = Resources.Strings.TEXT_CLOSE;
            }
        }

        /// <summary>
        /// Ends an acoustic run. A reason not listed in the switch leaves the label empty.
        /// </summary>
        private void _adaptationManager_AcousticAdaptationFinished(AdaptationFinishReason reason)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_AcousticAdaptationFinished");

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<AdaptationFinishReason>(_adaptationManager_AcousticAdaptationFinished), reason);
                return;
            }

            _finished = true;
            EnabledCancelButton(true);
            btnCancel.Text = Resources.Strings.TEXT_CLOSE;
            string strFinishMessage = "";
            
            FinishReason = reason;
            switch (reason)
            {
                case AdaptationFinishReason.Completed:
                    strFinishMessage = Resources.Strings.TEXT_ACOUSTIC_ADAPTATION_FINISHED;
                    break;
                case AdaptationFinishReason.UserCanceled:
                    strFinishMessage = RecognitionStrings.ACOUSTIC_ADAPTATION_USER_CANCELED;
                    break;
                case AdaptationFinishReason.Failed:
                    strFinishMessage = RecognitionStrings.ACOUSTIC_ADAPTATION_USER_FAILED;
                    break;
                case AdaptationFinishReason.DragonCrashed:
                    strFinishMessage = RecognitionStrings.ACOUSTIC_ADAPTATION_USER_DRAGONCRASHED;
                    break;
            }
            lblNumberOfProcessingDicts.Text = strFinishMessage;
        }

        /// <summary>
        /// Same row handling as PreviewAdaptationProgress, but the label counts profiles, and the
        /// grid is refreshed explicitly after the data change.
        /// </summary>
        private void _adaptationManager_PreviewVocabularyExtensionProgress(VocabularyExtensionProgressEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_PreviewVocabularyExtensionProgress");

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<VocabularyExtensionProgressEventArgs>(_adaptationManager_PreviewVocabularyExtensionProgress), e);
                return;
            }

            EnabledCancelButton();
            DSAdaptationProgress.MainOperationRow oRow = _ds.MainOperation.AddOrUpdateRow(e.ID, e.ItemName, true);
            _ds.SubOperation.AddOrUpdateRow(oRow, e.Operation, e.OperationState, e.Description, true);
            if (!IsCanceled)
            {
                lblNumberOfProcessingDicts.Text = string.Format(Resources.Strings.TEXT_ADAPTATION_PROGRESS_NUMBER_OF_PROFILES, e.ID, e.ItemCount);
            }
            else
            {
                e.Cancel = IsCanceled;
            }

            griAdaptation.Refresh();
        }

        /// <summary>
        /// Ends a vocabulary-extension run. A reason not listed in the switch leaves the label text
        /// unchanged.
        /// </summary>
        private void _adaptationManager_VocabularyExtensionFinished(AdaptationFinishReason adaptationFinishReason)
        {
            Trace.LogEnter("FrmAdaptationProgress", "_adaptationManager_VocabularyExtensionFinished");

            if (InvokeRequired)
            {
                InvokeIfOpen(new TemplatedVoidDelegate<AdaptationFinishReason>(_adaptationManager_VocabularyExtensionFinished), adaptationFinishReason);
                return;
            }

            _finished = true;
            EnabledCancelButton(true);
            btnCancel.Text = Resources.Strings.TEXT_CLOSE;
            FinishReason = adaptationFinishReason;
            switch (adaptationFinishReason)
            {
                case AdaptationFinishReason.UserCanceled:
                    lblNumberOfProcessingDicts.Text = RecognitionStrings.VOCABULARY_EXTENSION_USER_CANCELED;
                    break;
                case AdaptationFinishReason.Completed:
                    lblNumberOfProcessingDicts.Text = RecognitionStrings.VOCABULARY_EXTENSION_COMPLETED;
                    break;
                case AdaptationFinishReason.Failed:
                    lblNumberOfProcessingDicts.Text = RecognitionStrings.VOCABULARY_EXTENSION_FAILED;
                    break;
                case AdaptationFinishReason.DragonCrashed:
                    lblNumberOfProcessingDicts.Text = RecognitionStrings.VOCABULARY_EXTENSION_DRAGONCRASHED;
                    break;
            }
        }

        /// <summary>
        /// Runs for every row the grid creates or reinitializes. It colors the row and scrolls it
        /// into view, so the newest operation stays visible.
        /// </summary>
        private void griAdaptation_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "griAdaptation_InitializeRow");

            UpdateRowAppearance(e.Row);
            griAdaptation.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(e.Row);

            // Only the newest main row stays expanded, plus any earlier rows that failed. For
            // example, when main row 2 appears, row 1 collapses if it succeeded but stays open if
            // it failed.
            if (e.Row.Band.Key == _ds.MainOperation.TableName)
            {
                if (e.Row.Index > 0)
                {
                    var oPrevMainRow = griAdaptation.GetDataRowOfGridRow(e.Row.Index - 1) as DSAdaptationProgress.MainOperationRow;
                    if ((oPrevMainRow != null) && (oPrevMainRow.OperationState != AdaptationOperationState.Failed))
                    {
                        griAdaptation.Rows[e.Row.Index - 1].Expanded = false;
                    }
                }

                e.Row.Expanded = true;
            }
            else
            {
                // A sub-operation can change the state of its main operation, so the parent row is
                // recolored along with the child.
                if ((e.Row.Band.Key == _ds.MainOperation.ChildRelations[0].RelationName) &&
                    e.Row.HasParent())
                {
                    UpdateRowAppearance(e.Row.ParentRow);
                }
            }
        }

        #endregion

        #region Buttons click

        /// <summary>
        /// Closes through CloseForm and leaves FinishReason as the finish handler set it.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "btnContinue_Click");

            CloseForm();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmAdaptationProgress", "btnCancel_Click");

            // Before the run ends, Cancel only records the request and greys the button out. The
            // work stops when the next progress event hands e.Cancel back, and the form stays open
            // until a finish handler re-enables the button.
            if (!_finished)
            {
                // user cancel the whole pocess
                FinishReason = AdaptationFinishReason.UserCanceled;
                lblNumberOfProcessingDicts.Text = _adaptationType == AdaptationProgressType.HotkeydCollect ? 
                                    Resources.Strings.TEXT_ADAPTATION_PROGRESS_CANCELING : 
                                    Resources.Strings.TEXT_ADAPTATION_PROGRESS_STOPPING;
                btnCancel.Enabled = false;
            }
            else
            {
                // After the run ends, a HotkeydCollect form counts Cancel as an abandon: the
                // collected dictations are returned to their states before the form closes. Other
                // types simply close.
                if (_adaptationType == AdaptationProgressType.HotkeydCollect)
                {
                    FinishReason = AdaptationFinishReason.UserCanceled;

                    // while canceling we need to return to dict state.
                    AdaptationUIHelper.ResetAdaptationDictationsState(_adaptationManager, DictationsGrouppedByProfiles, this);
                }

                CloseForm();
            }
        }

        #endregion

        /// <summary>
        /// Derived only from FinishReason, so both a Cancel click and a finish handler reporting
        /// UserCanceled make it true.
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                return FinishReason == AdaptationFinishReason.UserCanceled;
            }
        }

        [DefaultValue(AdaptationFinishReason.Completed)]
        public AdaptationFinishReason FinishReason { get; private set; }

        // set only if _adaptationType == AdaptationProgressType.HotkeydCollect
        public Dictionary<string, DragonProfile[]> UnknownWords { get; private set; }
        // set only if _adaptationType == AdaptationProgressType.HotkeydCollect
        public Dictionary<DragonProfile, DictController.IDictationProperty[]> DictationsGrouppedByProfiles { get; private set; }

        /// <summary>
        /// Detaches restore progress first, so no new notice window can open after the current one
        /// is closed. A completed HotkeydCollect run also checks that Dragon is still alive; if it
        /// is not, the result becomes DragonCrashed and the dictation states are reset before the
        /// form closes.
        /// </summary>
        public void CloseForm()
        {
            Trace.LogEnter("FrmAdaptationProgress", "CloseForm");

            try
            {
                _adaptationManager.PreviewRestoreDragonUserProgress -= _adaptationManager_PreviewRestoreDragonUserProgress;
            }
            catch
            { }
            CloseRestoreFormIfNeeded();

            if ((FinishReason == AdaptationFinishReason.Completed) &&
                (_adaptationType == AdaptationProgressType.HotkeydCollect) &&
                (!AdaptationUIHelper.CheckDragonIsAlive(true)))
            {
                FinishReason = AdaptationFinishReason.DragonCrashed;
                AdaptationUIHelper.ResetAdaptationDictationsState(_adaptationManager, DictationsGrouppedByProfiles, this);
            }

            Close();
        }

        #region Nativ class behaviors overridings

        /// <summary>
        /// Cancel starts disabled. It is re-enabled by a successful dictation collection, a skipped
        /// dictation or the first adaptation or vocabulary progress event.
        /// </summary>
        protected override void DoBegin()
        {
            Trace.LogEnter("FrmAdaptationProgress", "DoBegin");

            btnCancel.Enabled = false;
        }

        /// <summary>
        /// Detaches each handler the constructor attached, each in its own try block so that one
        /// failure does not stop the rest. The restore handler may already have been removed by
        /// CloseForm.
        /// </summary>
        protected override void DoEnd()
        {
            Trace.LogEnter("FrmAdaptationProgress", "DoEnd");

            try
            {
                _adaptationManager.PreviewDictationCollectProgress -= _adaptationManager_PreviewGetDictationsProgress;
            }
            catch{}
            try
            {
                _adaptationManager.DictationSkipped -= _adaptationManager_DictationSkipped;
            }
            catch{}
            try
            {
                _adaptationManager.PreviewAdaptationProgress -= _adaptationManager_PreviewAdaptationProgress;
            }
            catch{}
            try
            {
                _adaptationManager.CollectUnknownWordsFinished -= _adaptationManager_CollectUnknownWordsFinished;
            }
            catch{}
            try
            {
                _adaptationManager.AcousticAdaptationFinished -= _adaptationManager_AcousticAdaptationFinished;
            }
            catch{}
            try
            {
                _adaptationManager.PreviewSaveDragonUserProgress -= _adaptationManager_PreviewSaveDragonUserProgress;
            }
            catch{}
            try
            {
                _adaptationManager.RollbackDictStateProgress -= _adaptationManager_RollbackDictStateProgress;
            }
            catch{}
            try
            {
                _adaptationManager.PreviewVocabularyExtensionProgress -= _adaptationManager_PreviewVocabularyExtensionProgress;
            }
            catch{}
            try
            {
                _adaptationManager.VocabularyExtensionFinished -= _adaptationManager_VocabularyExtensionFinished;
            }
            catch{}
            try
            {
                _adaptationManager.PreviewRestoreDragonUserProgress -= _adaptationManager_PreviewRestoreDragonUserProgress;
            }
            catch{}
            try
            {
                _adaptationManager.PreviewCleanupDragonUserProgress -= _adaptationManager_PreviewCleanupDragonUserProgress;
            }
            catch { }
        }

        /// <summary>
        /// Adds the CS_NOCLOSE class style, so the form is left through its buttons and CloseForm
        /// rather than the window's close box.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle = cp.ClassStyle | NativeMethodsHelper.CS_NOCLOSE; // Disable close button
                return cp;
            }
        }

        #endregion
    }
}
