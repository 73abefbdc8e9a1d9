/*
 * Shows a copy of a set of unknown words in a grid and lets the user choose, for each word or for
 * all words at once, whether and where it is added to the vocabulary, then closes with OK or
 * Cancel. The constructor copies the caller's rows into the form's own DSUnknownWords and picks
 * one of two layouts from the author flag: a checkbox column with Select All and Deselect All
 * buttons, or a drop-down column with an apply-to-all combo. Grid events, the buttons and the
 * combo all write the AddToVocabulary value of rows, after which the enabled state of OK and of
 * the select buttons is worked out again from the whole table. OK asks the adaptation manager to
 * group the words by profile; Cancel, or a failed Dragon check, calls
 * ResetAdaptationDictationsState instead. Callers read the outcome through UnknownWords,
 * SelectedUnknownWords or UnknownWordsToAddGroupedByProfiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Properties;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.UIHelpers;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Properties;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Infragistics.Win.UltraWinEditors;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms;
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    public partial class FrmAddUnknownWords : Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmSpecialRestorable
    {
        /// <summary>
        /// Key of the unbound column that InitializeGrid adds; MouseDown compares the clicked
        /// column's key with it to decide whether to open the word editor.
        /// </summary>
        private const string EditColumnId = "ColEditWord";

        /// <summary>
        /// Set by MouseDown when an AddToVocabulary cell is clicked and consumed by the next
        /// BeforeSelectChange, which cancels that one selection change and clears the flag, so the
        /// existing row selection survives the click.
        /// </summary>
        private bool _keepRowSelection;
        /// <summary>
        /// Drop-down items of the AddToVocabulary column in the non-author layout; each item pairs
        /// a VocabularyExtensionAddType value with its display text.
        /// </summary>
        private ValueList _addToVocabularyValueList;
        /// <summary>
        /// Read once in the constructor; it fixes the layout and the rules for the OK and select
        /// buttons for the whole life of the form.
        /// </summary>
        private bool _isAuthorMode;
        /// <summary>
        /// Backing field of IsDisplayedInDirectAdaptationWorkflow; false until that property is
        /// set, and read by UpdateUI and SetEnabledStateOfAddWordsButton.
        /// </summary>
        private bool _isDisplayedInDirectAdaptationWorkflow;
        /// <summary>
        /// Items bound to cmbApplyToAllWords in the non-author layout; it stays null in author
        /// mode.
        /// </summary>
        private List<VocabularyExtensionAddTypeInfo> _cmbApplyToAllWordsDataSource;
        /// <summary>
        /// Handed to ResetAdaptationDictationsState on Cancel and when the Dragon check fails; null
        /// when the one-argument constructor is used.
        /// </summary>
        private Dictionary<Recognition.Dragon.DragonProfile, DictController.IDictationProperty[]> _dictationsGrouppedByProfiles;
        /// <summary>
        /// When null, OK does no grouping and UnknownWordsToAddGroupedByProfiles returns null.
        /// </summary>
        private AdaptationManager _adaptationManager;

        /// <summary>
        /// Chains to the full constructor with no adaptation manager and no dictation map, so OK
        /// then only sets the dialog result.
        /// </summary>
        public FrmAddUnknownWords(DSUnknownWords ds)
            : this(ds, null, null)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "FrmAddUnknownWords");
        }

        /// <summary>
        /// The order of steps matters: controls must exist before they are hidden or bound, and the
        /// RowChanging listener is attached only after the rows are copied, so the copy does not
        /// run button updates for each added row.
        /// </summary>
        public FrmAddUnknownWords(DSUnknownWords ds, AdaptationManager adaptationManager, Dictionary<Zentevik.GALNENIA.SpeechExec.Recognition.Dragon.DragonProfile, Zentevik.GALNENIA.SpeechExec.DictController.IDictationProperty[]> dictationsGrouppedByProfiles)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "FrmAddUnknownWords");
            InitializeComponent();

            _isAuthorMode = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.IsAuthor;
            if (_isAuthorMode)
            {
                // The author layout uses the checkbox column and the select buttons, so the
                // apply-to-all label and combo are hidden.
                lblApplyToAllWordsDescription.Visible = false;
                cmbApplyToAllWords.Visible = false;
            }
            else
            {
                // The non-author layout needs room for the drop-down column, hides the select
                // buttons, and fills the combo with the same three choices as the grid drop-down,
                // stored as int to match the AddToVocabulary column.
                MinimumSize = new Size(820, 370);
                btnSelectAll.Visible = false;
                btnDeselectAll.Visible = false;
                _cmbApplyToAllWordsDataSource = new List<VocabularyExtensionAddTypeInfo>()
                {
                    new VocabularyExtensionAddTypeInfo()
                    {
                        VocabularyExtensionAddType = (int)Recognition.Enums.VocabularyExtensionAddType.DoNotAdd,
                        Text = Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_DO_NOT_ADD
                    },
                    new VocabularyExtensionAddTypeInfo()
                    {
                        VocabularyExtensionAddType = (int)Recognition.Enums.VocabularyExtensionAddType.AddToRelevantProfiles,
                        Text = Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_ADD_TO_RELEVANT_PROFILES
                    },
                    new VocabularyExtensionAddTypeInfo()
                    {
                        VocabularyExtensionAddType = (int)Recognition.Enums.VocabularyExtensionAddType.AddToAllUserProfiles,
                        Text = Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_ADD_TO_ALL_PROFILES
                    },
                };

                cmbApplyToAllWords.DataSource = _cmbApplyToAllWordsDataSource;
                cmbApplyToAllWords.ValueMember = "VocabularyExtensionAddType";
                cmbApplyToAllWords.DisplayMember = "Text";
                cmbApplyToAllWords.DataBind();
                // Index 0 is DoNotAdd; if this raises SelectionChanged, the handler loops over a
                // table that is still empty, because the rows are copied further down.
                cmbApplyToAllWords.SelectedIndex = 0;
            }

            // Both buttons get link styling and icons in either mode, even though the non-author
            // layout hides them.
            TemplateFormWrapper.I.InitLinkButtonAppearance(btnSelectAll);
            btnSelectAll.Appearance.Image = Zentevik.GALNENIA.SpeechExec.UICommon.Properties.Resources.SelectAllForDownload;
            TemplateFormWrapper.I.InitLinkButtonAppearance(btnDeselectAll);
            btnDeselectAll.Appearance.Image = Zentevik.GALNENIA.SpeechExec.UICommon.Properties.Resources.DeselectAllForDownload;

            lblVocabularyExtensionDescription.Text = _isAuthorMode ?
                Recognition.Offline.UI.Resources.Strings.TEXT_VOCABULARY_EXTENSION_DESCRIPTION_AUTHOR :
                Recognition.Offline.UI.Resources.Strings.TEXT_VOCABULARY_EXTENSION_DESCRIPTION_TRANSCRIPTIONIST;

            // Runs while the direct-workflow flag is still false, so OK gets its resource text and
            // the non-direct tooltip; setting IsDisplayedInDirectAdaptationWorkflow later calls
            // UpdateUI again.
            UpdateUI();

            // init form
            try
            {
                // copy the view's subset of words
                foreach (DSUnknownWords.UnknownWordsRow r in ds.UnknownWords.Rows)
                {
                    // Rows.Add with the ItemArray creates a new row in the form's own table, so
                    // edits made in this dialog change that row and not the caller's row.
                    _ds.UnknownWords.Rows.Add(r.ItemArray);
                }
            }
            finally
            {
                // add listener for add/update/delete word
                _ds.UnknownWords.UnknownWordsRowChanging += UnknownWords_UnknownWordsRowChanging;

                // init data grid
                InitializeGrid();

                // In author mode Deselect All starts disabled; it is enabled again once a row
                // change runs UpdateSelectDeselectButtonState.
                if (_isAuthorMode)
                {
                    btnDeselectAll.Enabled = false;
                }
                // OK starts disabled whatever values were copied; SetEnabledStateOfAddWordsButton
                // enables it after a change, and UpdateUI enables it in the direct workflow.
                btnOK.Enabled = false;

                HelpID = 300;
            }
            _dictationsGrouppedByProfiles = dictationsGrouppedByProfiles;
            _adaptationManager = adaptationManager;
        }

        /// <summary>
        /// Lays out Cancel and OK once the form has loaded and the resource sizes and texts have
        /// been applied.
        /// </summary>
        private void FrmVocabularyExtension_Load(object sender, EventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "FrmVocabularyExtension_Load");
            ControlLayoutHelper.AutoRepositionAndResizeButtons(true, true, new[] { btnCancel, btnOK });
        }

        /// <summary>
        /// Raised for every change to a row of the form's table, whether it comes from the grid,
        /// the select buttons or the combo; only the author layout shows select buttons, so only
        /// that mode updates them.
        /// </summary>
        private void UnknownWords_UnknownWordsRowChanging(object sender, DSUnknownWords.UnknownWordsRowChangeEvent e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "UnknownWords_UnknownWordsRowChanging");
            if (_isAuthorMode)
            {
                UpdateSelectDeselectButtonState();
            }
        }

        /// <summary>
        /// Opens FrmWordEditor modally over this form with the form's data set and the given row; a
        /// null row, as when the grid row has no UnknownWordsRow behind it, does nothing.
        /// </summary>
        public void EditWord(DSUnknownWords.UnknownWordsRow row)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "EditWord");
            if (row != null)
            {
                FrmWordEditor frm = new FrmWordEditor(_ds, row);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Flips the clicked row between DoNotAdd and AddToRelevantProfiles; any value other than
        /// DoNotAdd, such as AddToAllUserProfiles, counts as checked and becomes DoNotAdd. If the
        /// clicked row is selected, the same new value goes to every selected row, so with rows A,
        /// B and C selected and A unchecked, all three become AddToRelevantProfiles; otherwise the
        /// selection is replaced by the clicked row alone.
        /// </summary>
        public void ToggleWordCheckState(UltraGridRow row)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "ToggleWordCheckState");

            VocabularyExtensionAddType newAddType = (VocabularyExtensionAddType)row.Cells[_ds.UnknownWords.AddToVocabularyColumn.ColumnName].Value
                == VocabularyExtensionAddType.DoNotAdd ? VocabularyExtensionAddType.AddToRelevantProfiles : VocabularyExtensionAddType.DoNotAdd;

            row.Cells[_ds.UnknownWords.AddToVocabularyColumn.ColumnName].Value = (int)newAddType;

            if (row.Selected)
            {
                foreach (UltraGridRow selectedRow in griVocabularyExtension.Selected.Rows)
                {
                    selectedRow.Cells[_ds.UnknownWords.AddToVocabularyColumn.ColumnName].Value = (int)newAddType;
                }
            }
            else
            {
                griVocabularyExtension.Selected.Rows.All = new object[] { row };
            }
        }

        /// <summary>
        /// In the author layout a checked box means AddToRelevantProfiles.
        /// </summary>
        private void CheckAllItems()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "CheckAllItems");
            UpdateAddToVocabularyColumn((int)VocabularyExtensionAddType.AddToRelevantProfiles);
        }

        /// <summary>
        /// An unchecked box means DoNotAdd.
        /// </summary>
        private void UncheckAllItems()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "UncheckAllItems");
            UpdateAddToVocabularyColumn((int)VocabularyExtensionAddType.DoNotAdd);
        }

        /// <summary>
        /// Writes the value into every row of the form's table and accepts each change at once,
        /// which leaves every row in the Unchanged state; each assignment raises RowChanging, so in
        /// author mode the select buttons are refreshed as the loop runs.
        /// </summary>
        private void UpdateAddToVocabularyColumn(int addType)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "UpdateAddToVocabularyColumn", "{0}", addType);
            foreach (var row in _ds.UnknownWords)
            {
                row.AddToVocabulary = addType;
                row.AcceptChanges();
            }
        }

        /// <summary>
        /// Called once from the constructor after the rows are copied: it builds the value list,
        /// applies the shared grid template and resource captions, sets up each column for the
        /// current mode, sets the sort order and finally attaches CellChange.
        /// </summary>
        private void InitializeGrid()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "InitializeGrid");

            _addToVocabularyValueList = new ValueList();
            _addToVocabularyValueList.ValueListItems.Add(new ValueListItem(VocabularyExtensionAddType.DoNotAdd,
                                                                         Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_DO_NOT_ADD));
            _addToVocabularyValueList.ValueListItems.Add(new ValueListItem(VocabularyExtensionAddType.AddToRelevantProfiles,
                                                                         Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_ADD_TO_RELEVANT_PROFILES));
            _addToVocabularyValueList.ValueListItems.Add(new ValueListItem(VocabularyExtensionAddType.AddToAllUserProfiles,
                                                                         Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_ADD_TO_ALL_PROFILES));

            // The template and captions are applied first, so the settings that follow take
            // precedence over them.
            TemplateFormWrapper.I.CopyGridTemplate(griVocabularyExtension);
            GridHelper.setGridDBColumnCaptions(griVocabularyExtension, Recognition.Offline.UI.Resources.Strings.ResourceManager);

            griVocabularyExtension.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
            griVocabularyExtension.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            griVocabularyExtension.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            griVocabularyExtension.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            // Author mode fits the columns to the grid width; non-author mode allows only one
            // selected row at a time.
            if(_isAuthorMode)
            {
                griVocabularyExtension.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            }
            else
            {
                griVocabularyExtension.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            }

            // Row management
            griVocabularyExtension.DisplayLayout.Override.RowAppearance.BackColor = Color.FromArgb(204, 251, 233);
            // Alternate rows get a darker shade of the base row colour so neighbouring rows can be
            // told apart.
            griVocabularyExtension.DisplayLayout.Override.RowAlternateAppearance.BackColor = Color.FromArgb(171, 247, 218);

            // add edit column (pseudo column)
            UltraGridColumn ugcEdit = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns.Add(EditColumnId, "");
            // The column is unbound and holds no value, so every cell shows NullText styled as a
            // link; it is disabled and selects the row on click, and MouseDown opens the editor.
            ugcEdit.CellAppearance.Cursor = Cursors.Hand;
            ugcEdit.CellAppearance.ForeColor = Color.Blue;
            ugcEdit.CellAppearance.FontData.Underline = DefaultableBoolean.True;
            ugcEdit.CellAppearance.TextHAlign = HAlign.Center;
            ugcEdit.CellActivation = Activation.Disabled;
            ugcEdit.CellClickAction = CellClickAction.RowSelect;
            ugcEdit.Header.VisiblePosition = 3;
            // Equal minimum and maximum plus LockedWidth fix the width at 100.
            ugcEdit.Width = ugcEdit.MinWidth = ugcEdit.MaxWidth = 100;
            ugcEdit.LockedWidth = true;
            ugcEdit.NullText = Recognition.Offline.UI.Resources.Strings.TEXT_EDIT;
            ugcEdit.SortIndicator = SortIndicator.Disabled;

            // In author mode the column is an uncaptioned 40-pixel checkbox that is ActivateOnly,
            // so the grid does not toggle it; MouseDown calls ToggleWordCheckState instead. In
            // non-author mode it is a drop-down over the value list with its button always shown.
            UltraGridColumn ugcAddToVocabulary = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns[_ds.UnknownWords.AddToVocabularyColumn.ColumnName];
            ugcAddToVocabulary.Header.Caption = _isAuthorMode ? string.Empty : Recognition.Offline.UI.Resources.Strings.ADD_TO_VOCABULARY_COLUMN_HEADER;
            ugcAddToVocabulary.Style = _isAuthorMode ? ColumnStyle.CheckBox : ColumnStyle.DropDownList;

            if (!_isAuthorMode)
            {
                ugcAddToVocabulary.ValueList = _addToVocabularyValueList;
                ugcAddToVocabulary.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
                ugcAddToVocabulary.MinWidth = 110;
            }
            else
            {
                ugcAddToVocabulary.CellActivation = Activation.ActivateOnly;
                ugcAddToVocabulary.CellClickAction = CellClickAction.RowSelect;
                ugcAddToVocabulary.CellAppearance.Cursor = Cursors.Hand;
                ugcAddToVocabulary.MinWidth = ugcAddToVocabulary.MaxWidth = 40;
                ugcAddToVocabulary.LockedWidth = true;
            }
            // The written and spoken forms are read-only; a click on them selects the row.
            UltraGridColumn ugcDeviceWord = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns[_ds.UnknownWords.WrittenFormColumn.ColumnName];
            ugcDeviceWord.CellActivation = Activation.Disabled;
            ugcDeviceWord.CellClickAction = CellClickAction.RowSelect;
            ugcDeviceWord.MinWidth = 100;

            UltraGridColumn ugcTtsWord = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns[_ds.UnknownWords.SpokenFormColumn.ColumnName];
            ugcTtsWord.CellActivation = Activation.Disabled;
            ugcTtsWord.CellClickAction = CellClickAction.RowSelect;
            ugcTtsWord.MinWidth = 100;

            // Profile names and topic are hidden in author mode and sized to their content.
            UltraGridColumn ugcRelevantProfilesNames = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns[_ds.UnknownWords.RelevantProfilesNamesColumn.ColumnName];
            ugcRelevantProfilesNames.CellActivation = Activation.Disabled;
            ugcRelevantProfilesNames.CellClickAction = CellClickAction.RowSelect;
            ugcRelevantProfilesNames.MinWidth = 100;
            ugcRelevantProfilesNames.Hidden = _isAuthorMode;

            ugcRelevantProfilesNames.PerformAutoResize(PerformAutoSizeType.None, true);
            // A VisiblePosition far above the column count places this column after the others.
            ugcRelevantProfilesNames.Header.VisiblePosition = 100000;
            UltraGridColumn ugcRelevantTopic = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns[_ds.UnknownWords.RelevantTopicColumn.ColumnName];
            ugcRelevantTopic.CellActivation = Activation.Disabled;
            ugcRelevantTopic.CellClickAction = CellClickAction.RowSelect;
            ugcRelevantTopic.MinWidth = 100;
            ugcRelevantTopic.Hidden = _isAuthorMode;

            ugcRelevantTopic.PerformAutoResize(PerformAutoSizeType.None, true);
            UltraGridColumn ugcRelevantProfiles = griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].Columns[_ds.UnknownWords.RelevantProfilesColumn.ColumnName];
            // The profiles column is hidden in both modes.
            ugcRelevantProfiles.Hidden = true;

            // Clearing first drops any sort taken from the template; the added columns sort
            // ascending, first by written form, then spoken form, then in non-author mode by
            // profile names and topic.
            griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].SortedColumns.Clear();
            griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].SortedColumns.Add(_ds.UnknownWords.WrittenFormColumn.ColumnName, false);
            griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].SortedColumns.Add(_ds.UnknownWords.SpokenFormColumn.ColumnName, false);
            if (!_isAuthorMode)
            {
                griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].SortedColumns.Add(_ds.UnknownWords.RelevantProfilesNamesColumn.ColumnName, false);
                griVocabularyExtension.DisplayLayout.Bands[_ds.UnknownWords.TableName].SortedColumns.Add(_ds.UnknownWords.RelevantTopicColumn.ColumnName, false);
            }
            // MouseDown, BeforeSelectChange and AfterCellUpdate are attached in the designer;
            // CellChange is attached here.
            griVocabularyExtension.CellChange += griVocabularyExtension_CellChange;
        }

        /// <summary>
        /// Raised while a cell editor changes, such as a drop-down pick; UpdateData commits the
        /// editor value to the bound row so the button check reads the new value.
        /// </summary>
        private void griVocabularyExtension_CellChange(object sender, CellEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "griVocabularyExtension_CellChange");
            // get the bound data, so the editor's data changes are applied to it
            griVocabularyExtension.UpdateData();

            UpdateSelectDeselectButtonState();
        }

        /// <summary>
        /// Only edits to the AddToVocabulary column matter here.
        /// </summary>
        private void griVocabularyExtension_AfterCellUpdate(object sender, CellEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "griVocabularyExtension_AfterCellUpdate");
            if (e.Cell.Column.Key == _ds.UnknownWords.AddToVocabularyColumn.ColumnName)
            {
                // get the bound data, so the editor's data changes are applied to it
                griVocabularyExtension.UpdateData();

                // Passes the event so the edited cell's own value is checked before the rest of
                // the rows.
                SetEnabledStateOfAddWordsButton(e);

                // deselect the value selected in the combo
                if (!_isAuthorMode)
                {
                    // After a single-row edit the rows may no longer share one value, so the combo
                    // is cleared; SelectionChanged ignores index -1 and leaves the rows as they
                    // are.
                    cmbApplyToAllWords.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// In the direct workflow this returns at once, leaving OK as UpdateUI set it. Otherwise OK
        /// is enabled when the edited cell asks to add the word, or else when any row holds
        /// AddToRelevantProfiles or AddToAllUserProfiles; a null argument, as from the buttons and
        /// the combo, goes straight to the row scan. For example, setting one cell to DoNotAdd
        /// while another row holds AddToAllUserProfiles still enables OK.
        /// </summary>
        private void SetEnabledStateOfAddWordsButton(CellEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "SetEnabledStateOfAddWordsButton");
            if (IsDisplayedInDirectAdaptationWorkflow)
            {
                return;
            }

            bool enableAdd = false;
            if (e != null)
            {
                // Author mode counts only a checked box; non-author mode counts either of the two
                // adding choices.
                enableAdd = _isAuthorMode ? (VocabularyExtensionAddType)e.Cell.Value == VocabularyExtensionAddType.AddToRelevantProfiles :
                                           (VocabularyExtensionAddType)e.Cell.Value == VocabularyExtensionAddType.AddToRelevantProfiles ||
                                            (VocabularyExtensionAddType)e.Cell.Value == VocabularyExtensionAddType.AddToAllUserProfiles;
            }

            if (!enableAdd)
            {
                // Stops at the first row that adds a word.
                foreach (DSUnknownWords.UnknownWordsRow r in _ds.UnknownWords)
                {
                    if (r.AddToVocabulary == (int)VocabularyExtensionAddType.AddToRelevantProfiles ||
                        (_isAuthorMode && r.AddToVocabulary == (int)VocabularyExtensionAddType.AddToRelevantProfiles || r.AddToVocabulary == (int)VocabularyExtensionAddType.AddToAllUserProfiles))
                    {
                        enableAdd = true;
                        break;
                    }
                }
            }

            btnOK.Enabled = enableAdd;
        }

        /// <summary>
        /// A row counts as selected only when it holds AddToRelevantProfiles. With two rows of
        /// which one is selected, both buttons are enabled; with an empty table both flags stay
        /// true and both buttons are disabled.
        /// </summary>
        private void UpdateSelectDeselectButtonState()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "UpdateSelectDeselectButtonState");
            bool allDeselected = true;
            bool allSelected = true;
            foreach (DSUnknownWords.UnknownWordsRow r in _ds.UnknownWords)
            {
                if (r.AddToVocabulary == (int)VocabularyExtensionAddType.AddToRelevantProfiles)
                {
                    allDeselected = false;
                }
                else
                {
                    allSelected = false;
                }
            }
            btnSelectAll.Enabled = !allSelected;
            btnDeselectAll.Enabled = !allDeselected;
        }

        private void griVocabularyExtension_MouseDown(object sender, MouseEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "griVocabularyExtension_MouseDown");
            // Hit-tests the mouse position; a click outside a cell, or on a cell element with no
            // row, is ignored.
            CellUIElement cellUIElement = griVocabularyExtension.getCellUIElementFromPoint(e);

            // is that a cell
            if (cellUIElement == null || cellUIElement.Row == null) { return; }

            if (e.Button == MouseButtons.Left)
            {
                // toggle check state if click on checkbox
                if (cellUIElement.Column.Key == _ds.UnknownWords.AddToVocabularyColumn.ColumnName)
                {
                    // The flag is set in both modes, so the selection change this click would
                    // cause is cancelled; only author mode toggles the value here.
                    if (_isAuthorMode) ToggleWordCheckState(cellUIElement.Row);
                    _keepRowSelection = true;
                }

                // edit word if click on edit cell
                else if (cellUIElement.Column.Key == EditColumnId || e.Clicks == 2)
                {
                    EditWord(griVocabularyExtension.getDataRowOfGridRow(cellUIElement.Row) as DSUnknownWords.UnknownWordsRow);
                }
            }
        }

        private void griVocabularyExtension_BeforeSelectChange(object sender, Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "griVocabularyExtension_BeforeSelectChange");
            // Cancels one selection change after a checkbox click and then resets, so later clicks
            // select normally.
            e.Cancel = _keepRowSelection;
            _keepRowSelection = false;
        }

        /// <summary>
        /// After all rows are written, OK is worked out again without an edited cell.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "btnSelectAll_Click");
            CheckAllItems();
            SetEnabledStateOfAddWordsButton(null);
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "btnDeselectAll_Click");
            UncheckAllItems();
            SetEnabledStateOfAddWordsButton(null);
        }

        private void cmbApplyToAllWords_SelectionChanged(object sender, EventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "cmbApplyToAllWords_SelectionChanged");
            // A negative index means the combo was cleared by AfterCellUpdate, so the rows keep
            // their own values.
            if (cmbApplyToAllWords.SelectedIndex < 0)
            {
                return;
            }
            // The combo value is the int VocabularyExtensionAddType of the chosen item, and it is
            // written to every row.
            UpdateAddToVocabularyColumn((int)cmbApplyToAllWords.Value);
            SetEnabledStateOfAddWordsButton(null);
        }

        /// <summary>
        /// If CheckDragonIsAlive fails, the dictation state is reset and the dialog ends with
        /// Cancel, as with the Cancel button; otherwise the manager, when present, groups the words
        /// and the dialog ends with OK, which closes a modally shown form.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "btnOK_Click");
            if (!AdaptationUIHelper.CheckDragonIsAlive(true))
            {
                AdaptationUIHelper.ResetAdaptationDictationsState(_adaptationManager, _dictationsGrouppedByProfiles, this);
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            if (_adaptationManager != null)
            {
                // UnknownWordsToAddGroupedByProfiles calls the same grouping again each time it is
                // read.
                _adaptationManager.GroupWordsByProfile(UnknownWords);
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;

        }

        /// <summary>
        /// btnCancel is also the form's CancelButton, so pressing Esc runs this handler too.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "btnCancel_Click");
            AdaptationUIHelper.ResetAdaptationDictationsState(_adaptationManager, _dictationsGrouppedByProfiles, this);
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Marshals itself onto the UI thread through Invoke when needed. In the direct workflow OK
        /// is labelled Finish and enabled whatever the selection; otherwise OK's text is reloaded
        /// from the form resources, which restores the text after an earlier Finish. The tooltip
        /// depends on mode and workflow, with one shared text for non-author mode.
        /// </summary>
        private void UpdateUI()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("FrmAddUnknownWords", "UpdateUI");
            if (InvokeRequired)
            {
                Invoke(new VoidDelegate(UpdateUI));
                return;
            }

            if (_isDisplayedInDirectAdaptationWorkflow)
            {
                toolTipManager.SetUltraToolTip(picInfoProvider, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo()
                    {
                        ToolTipTextFormatted = _isAuthorMode ?
                            Recognition.Offline.UI.Resources.Strings.TEXT_VOCABULARY_EXTENSION_TOOLTIP_AUTHOR_DIRECT :
                            Recognition.Offline.UI.Resources.Strings.TEXT_VOCABULARY_EXTENSION_TOOLTIP_TRANSCRIPTIONIST
                    });
                
                btnOK.Text = Recognition.Offline.UI.Resources.Strings.TEXT_FINISH;
                btnOK.Enabled = true;
                btnCancel.Text = UICommonStrings.TEXT_CANCEL;
            }
            else
            {
                toolTipManager.SetUltraToolTip(picInfoProvider, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo()
                    {
                        ToolTipTextFormatted = _isAuthorMode ?
                            Recognition.Offline.UI.Resources.Strings.TEXT_VOCABULARY_EXTENSION_TOOLTIP_AUTHOR_ONLINE :
                            Recognition.Offline.UI.Resources.Strings.TEXT_VOCABULARY_EXTENSION_TOOLTIP_TRANSCRIPTIONIST
                    });
                ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAddUnknownWords));
                btnOK.Text = resources.GetString(btnOK.Name + ".Text");
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                // CS_NOCLOSE disables the title bar's close button, so the form is left through OK
                // or Cancel.
                param.ClassStyle = param.ClassStyle | NativeMethodsHelper.CS_NOCLOSE;
                return param;
            }
        }

        /// <summary>
        /// Setting this refreshes the button texts, OK's enabled state and the tooltip at once.
        /// </summary>
        public bool IsDisplayedInDirectAdaptationWorkflow
        {
            get
            {
                return _isDisplayedInDirectAdaptationWorkflow;
            }
            set
            {
                _isDisplayedInDirectAdaptationWorkflow = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// The form's own copy of the rows, including every change made in the dialog.
        /// </summary>
        public DSUnknownWords.UnknownWordsDataTable UnknownWords
        {
            get
            {
                return _ds.UnknownWords;
            }
        }

        /// <summary>
        /// Each read runs the grouping anew; returns null when no adaptation manager was given.
        /// </summary>
        public Dictionary<Recognition.Dragon.DragonProfile, VocabularyExtensionData> UnknownWordsToAddGroupedByProfiles
        {
            get
            {
                if (_adaptationManager != null)
                {
                    return _adaptationManager.GroupWordsByProfile(UnknownWords);
                }
                return null;
            }
        }

        /// <summary>
        /// Only rows holding AddToRelevantProfiles are returned, so of three rows set to DoNotAdd,
        /// AddToRelevantProfiles and AddToAllUserProfiles, only the second is in the array.
        /// </summary>
        public DSUnknownWords.UnknownWordsRow[] SelectedUnknownWords
        {
            get
            {
                List<DSUnknownWords.UnknownWordsRow> rows = new List<DSUnknownWords.UnknownWordsRow>();
                foreach (DSUnknownWords.UnknownWordsRow r in _ds.UnknownWords)
                {
                    if (r.AddToVocabulary == (int)VocabularyExtensionAddType.AddToRelevantProfiles)
                    {
                        rows.Add(r);
                    }
                }
                return rows.ToArray();
            }
        }
    }
}
