/*
 * Binds one WorklistGrid at a time to a controller and keeps the grid's column layout in step with
 * stored preferences and user settings. It also derives filter, menu and tooltip data from the
 * grid's columns. attachGrid first detaches any previous grid, which stores that grid's layout and
 * removes its handlers, and then hides the new grid without storing anything; activate docks it,
 * loads its column settings, shows it and wires the event handlers. Watching of column moves is
 * switched off while layout is changed by code, so that only moves made by the user rewrite the
 * saved column order. Derived controllers override the virtual hooks for selection, row commands,
 * datasets and redrawing; here those hooks only log or disable.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Context;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Common.Folders;
using Zentevik.GALNENIA.SpeechExec.Common.LocalPreferences;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.DataAction;
using Zentevik.GALNENIA.SpeechExec.Core.Datasets.CommandStatusFiles;
using Zentevik.GALNENIA.SpeechExec.Core.Datasets.DictationListEntries;
using Zentevik.GALNENIA.SpeechExec.Core.Datasets.DictationListEntryBase;
using Zentevik.GALNENIA.SpeechExec.Core.Datasets.DictationListEntryHistory;
using Zentevik.GALNENIA.SpeechExec.Core.Datasets.EnumDescriptions;
using Zentevik.GALNENIA.SpeechExec.Core.Datasets.NoteEntries;
using Zentevik.GALNENIA.SpeechExec.Core.Facades;
using Zentevik.GALNENIA.SpeechExec.Core.FilesTasksManagement;
using Zentevik.GALNENIA.SpeechExec.Core.History;
using Zentevik.GALNENIA.SpeechExec.Core.History.HistoryTasks;
using Zentevik.GALNENIA.SpeechExec.Core.PoolManagement;
using Zentevik.GALNENIA.SpeechExec.Core.PoolManagement.PoolEntries;
using Zentevik.GALNENIA.SpeechExec.Core.RapidContext;
using Zentevik.GALNENIA.SpeechExec.Core.REMPrincipalManagement.Principals;
using Zentevik.GALNENIA.SpeechExec.Delivery.TranscriptionServices.Resources;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Constants;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Dialogs;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Grid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Internal;
using Zentevik.GALNENIA.SpeechExec.UICommon.Localization;
using Zentevik.GALNENIA.SpeechExec.UICommon.PreferencesPages;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Updater.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.GridEvents;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools;
using Zentevik.GALNENIA.SpeechExec.Worklist.Definitions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Information;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Enum = System.Enum;

#endregion Using directives

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Base class for a grid controller (just the grid part, not the worklist panel)
    /// </summary>
    internal abstract class GridControllerBase
    {
        #region Fields

        /// <summary>
        /// The grid currently attached, or null before attachGrid and after detachGrid. Some
        /// members check it for null first, while others, such as activate,
        /// updateEditPropertiesColumn and ColumnMenuItems, assume it is set.
        /// </summary>
        protected Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistGrid m_griMain;
        /// <summary>
        /// Dataset whose first table supplies the columns for FilterableGridColumns. This class
        /// only reads it, so a derived controller must assign it before filter columns are
        /// requested.
        /// </summary>
        protected DataSet m_FilteringBaseDS;
        /// <summary>
        /// Keys of columns kept hidden whatever the user settings say. They are skipped by
        /// visibility and position changes, filter columns, toolbar menus and the saved order
        /// string. The collection starts empty.
        /// </summary>
        private StringCollection m_collAlwaysHiddenColumnIDs = new StringCollection();
        /// <summary>
        /// Exposed through HiddenTooltipColumnIDs; nothing else in this class reads it.
        /// </summary>
        private StringCollection m_collHiddenTooltipColumnIDs = new StringCollection();
        /// <summary>
        /// Maps a visible position (int key) to a column key (string value), because
        /// showDefaultColumns casts each key to int and looks the value up by that position.
        /// </summary>
        private SortedList m_collDefaultVisibleColumnIDs = new SortedList(10);
        /// <summary>
        /// Starts with room for four entries and is exposed only through the protected
        /// GridColumnKeyIconEnumAssignments property.
        /// </summary>
        private Dictionary<string, Image> m_GridColumnKeyIconEnumAssignments = new Dictionary<string, Image>(4);
        /// <summary>
        /// Backing list returned by the base SelectedDictationFileSpecsAsColl. Nothing in this
        /// class fills it, so it stays empty unless a derived class adds to it.
        /// </summary>
        protected List<string> m_collSelectedDictationNames = new List<string>();

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Basic constructor
        /// </summary>
        protected GridControllerBase()
        {
            // Only logs; no grid exists until attachGrid is called.
            Trace.LogEnter("GridControllerBase", "GridControllerBase");
        }

        #endregion Constructor

        /// <summary>
        /// Virtual so that setDS(DataSet) and the column helpers, which go through this property,
        /// follow any override.
        /// </summary>
        internal virtual Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistGrid Grid
        {
            get { return m_griMain; }
        }

        /// <summary>
        /// Raised with EventArgs.Empty from onGrid_AfterSelectChange, so it fires only while the
        /// grid handlers are enabled, that is between activate and deactivate or detachGrid.
        /// </summary>
        internal event EventHandler SelectionChanged;
        #region Virtual properties

        /// <summary>
        /// The base returns null and ignores assignment; only an override gives it meaning.
        /// </summary>
        internal virtual Type ControlledDatasetType
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Virtual, but nothing in this class reads it.
        /// </summary>
        internal virtual StringCollection HiddenTooltipColumnIDs
        {
            get { return m_collHiddenTooltipColumnIDs; }
        }

        /// <summary>
        /// Virtual, but hideHiddenColumns and FilterableGridColumns read
        /// m_collAlwaysHiddenColumnIDs directly, while the toggle, position, menu and order code
        /// read this property.
        /// </summary>
        internal virtual StringCollection AlwaysHiddenColumnIDs
        {
            get { return m_collAlwaysHiddenColumnIDs; }
        }

        /// <summary>
        /// showDefaultColumns reads the defaults through this property, so an override changes
        /// which columns are shown when no preferences load.
        /// </summary>
        internal virtual SortedList DefaultVisibleColumnIDs
        {
            get { return m_collDefaultVisibleColumnIDs; }
        }

        /// <summary>
        /// Maps a unique grid column-ID to an Image.
        /// </summary>
        protected virtual Dictionary<string, Image> GridColumnKeyIconEnumAssignments
        {
            // Only exposed here; no member of this class reads it.
            get { return m_GridColumnKeyIconEnumAssignments; }
        }

        internal string[] SelectedDictationFileSpecs
        {
            get
            {
                // Goes through the virtual property, so a derived selection list is the one
                // copied.
                List<string> collDictationSpecs = SelectedDictationFileSpecsAsColl;
                // A new array sized to the list, so an empty selection gives a zero-length array
                // and never null.
                string[] arrDictationSpecs = new string[collDictationSpecs.Count];
                if (collDictationSpecs.Count > 0)
                {
                    // The copy is skipped for an empty list; the array is already the right size.
                    collDictationSpecs.CopyTo(arrDictationSpecs, 0);
                }

                return arrDictationSpecs;
            }
        }

        internal virtual List<string> SelectedDictationFileSpecsAsColl
        {
            get { return m_collSelectedDictationNames; }
        }

        #endregion

        /// <summary>
        /// Gets a collection of Filter columns in the grid.
        /// </summary>
        internal GridColumnCollection FilterableGridColumns
        {
            get
            {
                // A fresh collection on each call. It stays empty when no grid is attached, and
                // callers then get no filter columns.
                GridColumnCollection filterColumns = new GridColumnCollection();
                if (m_griMain != null)
                {
                    if (m_FilteringBaseDS != null)
                    {
                        DataColumn column;
                        // Only the first table of the filtering dataset is used; any further
                        // tables are ignored.
                        DataTable table = m_FilteringBaseDS.Tables[0];
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            column = table.Columns[i];
                            // Columns that are always hidden, columns of type TimeSpan and the
                            // edit-properties link column are not offered as filters.
                            if (!m_collAlwaysHiddenColumnIDs.Contains(column.ColumnName) &&
                                column.DataType != typeof (TimeSpan) &&
                                column.ColumnName != "ColEditProperties")
                            {
                                GridColumn filterColumn = new GridColumn(column.ColumnName, column.Caption);
                                // This first type comes from the column's data type.
                                // SetGridColumnEnumInformation may replace it afterwards; for
                                // example WL_EXTENSION becomes Int with a list of named values.
                                filterColumn.Datatype = FilteringHelper.getFilterDataTypeByColumnType(column);
                                // The lookup by column name returns property info for dictation
                                // properties. For other names it returns null, and the method then
                                // takes its fallback branch.
                                SetGridColumnEnumInformation(filterColumn,
                                                             DictContWrapper.getDictationPropertyInfoObject(column.
                                                                                                                ColumnName));
                                // A text column without values of its own picks from those the list holds.
                                if (filterColumn.Datatype == enGridColumnDataTypes.String && filterColumn.EnumValues == null)
                                    filterColumn.EnumValues = FilteringHelper.getColumnValues(column);
                                // The column is added only after its type and value list are
                                // final, including the string-value fallback above.
                                filterColumns.Add(filterColumn);
                            }
                        }
                    }
                    else
                    {
                        // With a grid but no filtering dataset, a message box is shown and the
                        // empty collection is returned.
                        MessageBox.Show("m_FilteringBaseDS is not set to an object!");
                    }

                }

                return filterColumns;
            }
        }

        /// <summary>
        /// Passed as the grid kind to both storeGridColumnSettings and loadGridColumnSettings on
        /// the preferences manager, so stored and loaded layouts are keyed the same way.
        /// </summary>
        protected string GridType
        {
            get
            {
                // FileListController instances get one key and every other controller gets the
                // other.
                if (this is FileListController)
                    return "F";
                else
                    return "M";
            }
        }

        #region "Activation/Deactivation"

        /// <summary>
        /// Activates the grid object.
        /// </summary>
        internal virtual void activate()
        {
            // Expects a grid to have been attached, because the steps below use m_griMain without
            // a null check.
            Trace.LogEnter("GridControllerBase", "activate");

            // Watching stops before docking and loading so that moves made by code are not written
            // back as the user's column order.
            watchColPosChanges(false);
            // Docks the grid to fill its parent; deactivate later resets Dock to None.
            resizeGridBeforeActivate();
            // Loads the stored layout before the grid is shown, so the user does not see columns
            // being rearranged.
            loadGridColumnSettings();

            m_griMain.Show();
            m_griMain.BringToFront();
            // Handlers are added only here, after the layout is final. A second activate without a
            // deactivate in between would subscribe them again.
            enableGridEventHandlers();

            // loadGridColumnSettings already re-enables watching in its finally block; this call
            // leaves a single subscription because watchColPosChanges removes before adding.
            watchColPosChanges(true);
        }

        /// <summary>
        /// Deactivates the grid object.
        /// </summary>
        internal virtual void deactivate()
        {
            Trace.LogEnter("GridControllerBase", "deactivate");
            // The public deactivate always stores column settings; attachGrid uses the private
            // overload with false.
            deactivate(true);
        }

        /// <summary>
        /// Attaches a grid object the Controller.
        /// </summary>
        /// <param name="grid">The Grid object to be attached.</param>
        internal virtual void attachGrid(WorklistGrid grid)
        {
            Trace.LogEnter("GridControllerBase", "attachGrid");
            // Detaching first stores the old grid's layout and removes its handlers while
            // m_griMain still points to it.
            detachGrid();
            m_griMain = grid;
            // Hides the new grid, clears its selection and disables row commands without storing
            // its settings, because none have been loaded for it yet.
            deactivate(false);
        }

        /// <summary>
        /// Detachs the grid object from the controller.
        /// </summary>
        internal virtual void detachGrid()
        {
            Trace.LogEnter("GridControllerBase", "detachGrid");
            // Storing must come before m_griMain is cleared, since storeGridColumnSettings does
            // nothing when the grid is null.
            storeGridColumnSettings();
            // Handlers come off the old grid so that it can no longer raise SelectionChanged or
            // context menus on this controller.
            disableGridEventHandlers();
            m_griMain = null;
        }

        #endregion

        /// <summary>
        /// Assigns the DataSet to the main grid.
        /// </summary>
        /// <param name="ds">The DataSet to be assigned.</param>
        internal virtual void setDS(DataSet ds)
        {
            Trace.LogEnter("GridControllerBase", "setDS");
            // Routes through the Grid property and the virtual two-argument overload, so overrides
            // of either apply.
            setDS(Grid, ds);
        }

        /// <summary>
        /// Assigns a DataSet to a provided grid.
        /// </summary>
        /// <param name="grid">The Grid object to which a DataSet object should be assigned.</param>
        /// <param name="ds">The DataSet object.</param>
        internal virtual void setDS(WorklistGrid grid, DataSet ds)
        {
            Trace.LogEnter("GridControllerBase", "setDS");
            // No null check; the grid passed in must exist.
            grid.setDS(ds);
        }

        /// <summary>
        /// Activates or deactivates watching of column position changes.
        /// </summary>
        /// <param name="bWatchChanges">Watching on/off</param>
        internal virtual void watchColPosChanges(bool bWatchChanges)
        {
            Trace.LogEnter("GridControllerBase", "watchColPosChanges", "{0}", bWatchChanges);
            // Does nothing when no grid is attached, so it is safe to call during attach and
            // detach.
            if (m_griMain == null)
                return;

            if (bWatchChanges)
            {
                try
                {
                    // Removing before adding keeps at most one subscription, however many times
                    // watching is switched on.
                    m_griMain.AfterColPosChanged -= new AfterColPosChangedEventHandler(onGrid_AfterColPosChanged);
                }
                catch
                { /* do nothing */
                }

                m_griMain.AfterColPosChanged += new AfterColPosChangedEventHandler(onGrid_AfterColPosChanged);
            }
            else
            {
                try
                {
                    // Switching off when already off only runs the guarded removal.
                    m_griMain.AfterColPosChanged -= new AfterColPosChangedEventHandler(onGrid_AfterColPosChanged);
                }
                catch
                { /* do nothing */
                }
            }
        }

        /// <summary>
        /// Toggles the column visibility state.
        /// </summary>
        internal virtual void toggleColumnVisibility(string sColKey)
        {
            Trace.LogEnter("GridControllerBase", "toggleColumnVisibility", "{0}", sColKey);
            // Always-hidden keys are ignored silently, and unlike setColumnVisibility there is no
            // check that the key exists.
            if (!AlwaysHiddenColumnIDs.Contains(sColKey))
            {
                Grid.toggleColumnVisibleState(sColKey);
            }
        }

        /// <summary>
        /// Sets the column visibility state to the specified value.
        /// </summary>
        internal virtual void setColumnVisibility(string sColKey, bool bVisible)
        {
            Trace.LogEnter("GridControllerBase", "setColumnVisibility", "{0}, {1}", sColKey, bVisible);
            if (!AlwaysHiddenColumnIDs.Contains(sColKey))
            {
                // An unknown key is logged as an error and not thrown, so stale keys from settings
                // do not break the caller.
                if (Grid.Columns.Exists(sColKey))
                {
                    Grid.setColumnVisibleState(sColKey, bVisible);
                }
                else
                {
                    Trace.LogError(String.Concat("GridControllerBase.setColumnVisibility() - column key doesn't exist: ", sColKey));
                }
            }
        }

        /// <summary>
        /// Sets the position of a specified column
        /// </summary>
        /// <param name="sColKey">The id of the column</param>
        /// <param name="iVisiblePosition">The new position</param>
        internal virtual void setColumnVisiblePosition(string sColKey, int iVisiblePosition)
        {
            Trace.LogEnter("GridControllerBase", "setColumnVisiblePosition", "{0}, {1}", sColKey, iVisiblePosition);
            if (!AlwaysHiddenColumnIDs.Contains(sColKey))
            {
                if (Grid.Columns.Exists(sColKey))
                {
                    // The same always-hidden filter and existence check apply as for visibility.
                    Grid.setColumnVisiblePosition(sColKey, iVisiblePosition);
                }
                else
                {
                    Trace.LogError(String.Concat("GridControllerBase.setColumnVisiblePosition() - column key doesn't exist: ", sColKey));
                }
            }
        }

        /// <summary>
        /// Toggles the sort order of a specified column
        /// </summary>
        internal virtual void toggleColumnSorting(string sColKey)
        {
            Trace.LogEnter("GridControllerBase", "toggleColumnSorting", "{0}", sColKey);
            // No always-hidden filter here; any key is passed straight to the grid.
            Grid.toggleColumnSorting(sColKey);
        }

        /// <summary>
        /// Clears the sort order of a column
        /// </summary>
        internal virtual void clearColumnSorting(string sColKey)
        {
            Trace.LogEnter("GridControllerBase", "clearColumnSorting", "{0}", sColKey);
            Grid.clearColumnSorting(sColKey);
        }

        /// <summary>
        /// The grid is notified that it should cause a redraw of all rows that are currently selected.
        /// </summary>
        internal virtual void redrawSelectedRows()
        {
            // The base only logs; redrawing happens only in an override.
            Trace.LogEnter("GridControllerBase", "redrawSelectedRows");
        }

        /// <summary>
        /// Resizes the grid before it is activated.
        /// </summary>
        protected virtual void resizeGridBeforeActivate()
        {
            Trace.LogEnter("GridControllerBase", "resizeGridBeforeActivate");
            // activate calls this before loading settings; derived controllers may size the grid
            // differently.
            m_griMain.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Signals the UserSettingsController that the display order/visibility for columns of
        /// the given grid has changed.
        /// </summary>
        internal virtual void storeGridColumnSettings()
        {
            Trace.LogEnter("GridControllerBase", "storeGridColumnSettings");
            // Skipped when there is no preferences manager or no grid, so detachGrid can call it
            // on a controller that has never been attached.
            if (LocalPreferencesManager.I != null && m_griMain != null)
            {
                // The grid's current layout is stored under this controller's grid kind.
                LocalPreferencesManager.I.storeGridColumnSettings(m_griMain, GridType);
                // Persists the preferences right after the grid layout is recorded.
                LocalPreferencesManager.safeUpdatePreferences();
            }
        }

        /// <summary>
        /// Retrieves stored display order/visibility for columns for the given grid from the UserSettingsController
        /// and uses that data to set the appearance of the given grid.
        /// </summary>
        /// <returns>True, if settings have been loaded from StateMachine, false otherwise.</returns>
        internal virtual bool loadGridColumnSettings()
        {
            Trace.LogEnter("GridControllerBase", "loadGridColumnSettings");
            // Stays false when there is no preferences manager or when the manager reports that it
            // could not load; defaults are used in that case.
            bool bSuccessfullyLoadedPreferences = false;

            try
            {
                //stop event handling during resizing the grid.
                watchColPosChanges(false);
                // Starts as true so that, if anything throws before the grid's own value is read,
                // the finally block switches auto sorting back on.
                bool bAutoApplySorting = true;

                try
                {
                    //Make sure the order and the items to hide are reset when there is a lock in System
                    StringSettingItem pStringItem = UserSettController.I.getStringItem(SettingIDs.WL_DictationListColumnsOrder);
                    // Only a locked column-order setting triggers this step; unlocked settings are
                    // used as they stand.
                    if (pStringItem != null && pStringItem.Locked)
                    {
                        StringCollection collHiddenProps = new StringCollection();
                        // The hidden and order settings are split on commas into key lists, so a
                        // key must not itself contain a comma.
                        collHiddenProps.AddRange(UserSettController.QuickAccess.WL_HiddenDictationListColumnIDs.Split(new char[] {','}));
                        StringCollection collOrderedProps = new StringCollection();
                        collOrderedProps.AddRange(UserSettController.QuickAccess.WL_DictationListColumnsOrder.Split(new char[] {','}));

                        string sAdditionalProps = String.Empty;
                        foreach (IDictationPropertyInformation dpInfo in DictContWrapper.AllDictPropInfos)
                        {
                            // A custom property that appears in neither list is new to the locked
                            // layout. For example, with order "A,B", hidden "C" and custom
                            // property D, the hidden list becomes "C,D". On the next load D is
                            // already hidden and is not added again.
                            if (dpInfo.CustomProperty && !collOrderedProps.Contains(dpInfo.PropertyIdentifier) && !collHiddenProps.Contains(dpInfo.PropertyIdentifier))
                            {
                                sAdditionalProps += "," + dpInfo.PropertyIdentifier;
                            }
                        }
                        // Writing the extended list back to the setting hides new custom columns
                        // both here and in hideHiddenColumns.
                        UserSettController.QuickAccess.WL_HiddenDictationListColumnIDs += sAdditionalProps;
                    }

                    // Auto sorting is switched off while columns are shown, hidden and moved; the
                    // finally block restores the value saved here.
                    bAutoApplySorting = m_griMain.AutoApplySorting;
                    m_griMain.AutoApplySorting = false;

                    // Get user settings for grid columns.
                    if (LocalPreferencesManager.I != null)
                    {
                        // These two strings are what gets applied. Each may be replaced by
                        // generated defaults below.
                        string sOrder = UserSettController.QuickAccess.WL_DictationListColumnsOrder;
                        string sHidden = UserSettController.QuickAccess.WL_HiddenDictationListColumnIDs;

                        // With no stored grid layout yet, the grid's current layout is stored
                        // first, so the load call that follows has data to read.
                        if (!LocalPreferencesManager.I.areGridColumnsStored())
                        {
                            //First time gui
                            storeGridColumnSettings();
                        }
                        else if (String.IsNullOrEmpty(sOrder) && String.IsNullOrEmpty(sHidden))
                        {
                            // When both settings are empty, default visibility and order are
                            // computed without a dialog, using the filterable columns as input.
                            try
                            {
                                EditDictationPropertiesVisibilityAndOrderEventArgs e = new EditDictationPropertiesVisibilityAndOrderEventArgs();
                                e.HiddenProperties = String.Empty;
                                e.PropertiesOrder = String.Empty;
                                e.GridColumns = FilterableGridColumns;
                                e.ShowUI = false;
                                ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationListColumnsVisibilityAndOrder(e);
                                // If the helper throws, both strings stay empty and the load still
                                // goes ahead with them.
                                sHidden = e.HiddenProperties;
                                sOrder = e.PropertiesOrder;
                            }
                            catch (Exception ex)
                            {
                                Trace.LogError("Failed to initialize default column settings.", ex);
                            }
                        }

                        // The return value decides below whether defaults are applied and how many
                        // columns hideHiddenColumns touches.
                        bSuccessfullyLoadedPreferences = LocalPreferencesManager.I.loadGridColumnSettings(m_griMain,
                                                                                                          GridType,
                                                                                                          sOrder,
                                                                                                          sHidden);
                    }

                    // Without loaded preferences, the default positions in DefaultVisibleColumnIDs
                    // decide what is shown.
                    if (!bSuccessfullyLoadedPreferences)
                    {
                        //apply the default settings in case no data is at hand.
                        showDefaultColumns();
                    }

                    // After a successful load, only the always-hidden columns are re-hidden. After
                    // a fallback to defaults, the user's hidden list from settings is applied as
                    // well.
                    hideHiddenColumns(bSuccessfullyLoadedPreferences);
                    // Adds or re-shows the edit-properties column after the rest of the layout is
                    // set, so its visibility follows the current setting.
                    updateEditPropertiesColumn();
                }
                finally
                {
                    // Restored even if loading threw, so the grid is not left with sorting
                    // switched off.
                    m_griMain.AutoApplySorting = bAutoApplySorting;
                }

                //The sorting needs to be reapplied
                try
                {
                    // Sorting is reapplied only if it was on before, because columns may have
                    // moved while it was off.
                    if (bAutoApplySorting)
                    {
                        m_griMain.reapplySorting();
                        FileListGrid fileListGrid = m_griMain as FileListGrid;
                        if (fileListGrid != null && fileListGrid.Rows != null)
                        {
                            // For file list grids, every row's appearance is refreshed after the
                            // re-sort.
                            foreach (UltraGridRow row in fileListGrid.Rows)
                            {
                                fileListGrid.UpdateRowAppearance(row, null, false);
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    // Errors from re-sorting are logged and not thrown, so the load result is
                    // still returned.
                    Trace.LogError(e2);
                }
            }
            finally
            {
                // Watching is switched back on whatever happened above, and that includes
                // exceptions.
                watchColPosChanges(true);
            }

            return bSuccessfullyLoadedPreferences;
        }

        /// <summary>
        /// Uses the default settings for columns contained in m_collDefaultVisibleColumnIDs
        /// to set the appearance of the given grid (which columns are visible and in
        /// which visual order their are presented).
        /// </summary>
        protected virtual void showDefaultColumns()
        {
            Trace.LogEnter("GridControllerBase", "showDefaultColumns");
            // With no grid, no defaults or no columns the grid is left as it is, and nothing is
            // hidden.
            if (m_griMain == null || DefaultVisibleColumnIDs == null || DefaultVisibleColumnIDs.Count == 0)
                return;

            ColumnsCollection columnsCollection = m_griMain.Columns;
            if (columnsCollection == null || columnsCollection.Count == 0)
                return;
            // All columns are hidden first, so that only the default ones end up visible.
            ColumnEnumerator enumerator = columnsCollection.GetEnumerator();

            try
            {
                //first hide all columns
                while (enumerator.MoveNext())
                {
                    // Hides every column, including ones that hideHiddenColumns would hide later
                    // anyway.
                    enumerator.Current.Hidden = true;
                }
            }
            finally
            {
                // The enumerator is disposed only if it implements IDisposable.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            int nVisiblePosition;
            UltraGridColumn column;

            IDictionaryEnumerator defaultColumnsEnumerator = DefaultVisibleColumnIDs.GetEnumerator();

            try
            {
                //now show and position the columns that are supposed to be visible by default
                while (defaultColumnsEnumerator.MoveNext())
                {
                    // Entries arrive in ascending key order. With defaults {0:"A", 3:"B"}, A is
                    // shown at position 0 and B at position 3, and all other columns stay hidden.
                    nVisiblePosition = (int)defaultColumnsEnumerator.Key;
                    // The column key is looked up by its position. A key that names no grid column
                    // is not checked for here.
                    column = columnsCollection[DefaultVisibleColumnIDs[nVisiblePosition] as string];
                    column.Hidden = false;
                    // Positions come straight from the keys, so gaps between keys are passed to
                    // the grid unchanged.
                    column.Header.VisiblePosition = nVisiblePosition;
                }
            }
            finally
            {
                IDisposable disposable = defaultColumnsEnumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates the Edit Properties column in the grid.
        /// </summary>
        internal virtual void updateEditPropertiesColumn()
        {
            Trace.LogEnter("GridControllerBase", "updateEditPropertiesColumn");

            // Uses Grid without a null check, so a grid must be attached.
            if (Grid.Columns == null)
                return;

            UltraGridColumn _colEditProp = null;

            try
            {
                // The column is created only when it is missing and the setting is on; with the
                // setting off it is not created at all.
                if (!Grid.Columns.Exists("ColEditProperties"))
                {
                    if (UserSettController.QuickAccess.WL_DictationListColumnEditPropertiesEnabled)
                    {
                        // only add column, if it doesn't exist already
                        string strName = WLStrings.DBCOL_NAME_WL_EDIT_PROPERTIES;

                        // Before adding the column we have to disable fixing on all columns
                        ColumnEnumerator columnsEnumerator = Grid.Columns.GetEnumerator();

                        try
                        {
                            while (columnsEnumerator.MoveNext())
                            {
                                UltraGridColumn column = columnsEnumerator.Current;
                                column.Header.Fixed = false;
                                column.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
                            }
                        }
                        finally
                        {
                            IDisposable disposable = columnsEnumerator as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }

                        try
                        {
                            // An exception from Add is swallowed, and the code that follows
                            // assumes the column was created.
                            _colEditProp = Grid.Columns.Add("ColEditProperties",
                                                           strName);
                        }
                        catch
                        {
                        }

                        //set the appearance of this superspecial grid column
                        AppearanceBase appear = _colEditProp.Header.Appearance;

                        appear.Image = WLResources.mnu_edit_dict_properties_s;
                        appear.ImageHAlign = HAlign.Center;
                        appear.BackColor = Color.FromKnownColor(KnownColor.Control);
                        appear.ForeColor = appear.BackColor;
                        appear.FontData.SizeInPoints = 1;
                        appear.TextHAlign = HAlign.Right;
                        appear.TextVAlign = VAlign.Top;
                        // Minimum width is the icon width times 2.3 plus 10, truncated to int; a
                        // 16-pixel icon gives 36.8, which becomes 36, then 46.
                        _colEditProp.MinWidth = (int)(((Image)appear.Image).Width * 2.3f) + 10;

                        // Underlined text in the default LinkLabel link colour makes the cells
                        // look like links.
                        _colEditProp.CellAppearance.FontData.Underline = DefaultableBoolean.True;
                        _colEditProp.CellAppearance.ForeColor = new LinkLabel().LinkColor;

                        _colEditProp.CellAppearance.Cursor = Cursors.Hand;
                        // Every cell shows the column name both as its default value and as its
                        // null text, so empty rows still show the link.
                        _colEditProp.DefaultCellValue = _colEditProp.NullText = strName;
                        // Disabled activation stops cell editing, which keeps the cell text fixed.
                        _colEditProp.CellActivation = Activation.Disabled;
                        _colEditProp.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
                        _colEditProp.SortIndicator = SortIndicator.Disabled;
                        _colEditProp.Header.Fixed = true;
                        _colEditProp.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
                        // Turns on fixed headers for the layout, which the column's Header.Fixed
                        // needs in order to take effect.
                        Grid.DisplayLayout.UseFixedHeaders = true;
                    }
                }
                else
                {
                    // An existing column is reused, so a setting change is applied to it below and
                    // it is never added twice.
                    _colEditProp = Grid.Columns["ColEditProperties"];
                }
            } catch (Exception e)
            {
                // Errors are logged; a column found or created before the error still has its
                // visibility updated.
                Trace.LogError("Error in updateEditPropertiesColumn!", e);
            }
            if (_colEditProp != null)
            {
                try
                {
                    //And finally hide/show also if already created as the users preferences from last run might have changed
                    _colEditProp.Hidden = !UserSettController.QuickAccess.WL_DictationListColumnEditPropertiesEnabled;
                }
                catch (Exception e)
                {
                    Trace.LogError("Error in updateEditPropertiesColumn when settign Hidden on _colEditProp!", e);
                }
            }
        }

        /// <summary>
        /// Hides hidden columns in the grid.
        /// </summary>
        /// <param name="onlyHideAlwaysHiddenColumns">Indicates whether only always hidden columns should be hidden.</param>
        protected virtual void hideHiddenColumns(bool onlyHideAlwaysHiddenColumns)
        {
            Trace.LogEnter("GridControllerBase", "hideHiddenColumns", "{0}", onlyHideAlwaysHiddenColumns);
            // Both the grid and its columns must exist; otherwise nothing is hidden.
            if (m_griMain == null)
                return;

            ColumnsCollection columnCollection = m_griMain.Columns;
            if (m_griMain.Columns == null)
                return;

            string strColID;
            if (!onlyHideAlwaysHiddenColumns)
            {
                //now we can do the shuffling from our other property to ultra grid relation:
                // all columns, that are considered as hidden, are hidden by the ultra grid
                StringCollection collHiddenColumns = new StringCollection();
                // The hidden setting is split on commas. Empty or unknown entries are skipped by
                // the Exists check below.
                collHiddenColumns.AddRange(UserSettController.QuickAccess.WL_HiddenDictationListColumnIDs.Split(new char[] {','}));
                for (int i = 0; i < collHiddenColumns.Count; i++)
                {
                    strColID = collHiddenColumns[i];
                    if (columnCollection.Exists(strColID))
                    {
                        columnCollection[strColID].Hidden = true;
                        // The sort indicator is disabled together with hiding, so hidden columns
                        // also lose their header sort state.
                        columnCollection[strColID].SortIndicator = SortIndicator.Disabled;
                    }
                }
            }

            //some columns are alwaya hidden
            // these are managed by the developpers through this very  m_collAlwaysHiddenColumnIDs field.
            if (m_collAlwaysHiddenColumnIDs == null || m_collAlwaysHiddenColumnIDs.Count == 0)
                return;

            for (int i = 0; i < m_collAlwaysHiddenColumnIDs.Count; i++)
            {
                strColID = m_collAlwaysHiddenColumnIDs[i];
                if (columnCollection.Exists(strColID))
                {
                    // Always-hidden columns are hidden on every load, whether or not preferences
                    // were loaded.
                    columnCollection[strColID].Hidden = true;
                    columnCollection[strColID].SortIndicator = SortIndicator.Disabled;
                }
            }
        }

        /// <summary>
        /// Enables all event handlers used by the grid controller.
        /// </summary>
        protected virtual void enableGridEventHandlers()
        {
            Trace.LogEnter("GridControllerBase", "enableGridEventHandlers");
            // The toolbar event is static, so this controller answers sort-menu requests only
            // while it is active.
            MainToolbarController.RequestSortMenuItems += new DelRequestSortMenuItems(onRequestSortMenuItems);
            m_griMain.RightMouseUp += new MouseEventHandler(onGrid_RightMouseUp);
            m_griMain.KeyDown += new KeyEventHandler(onGrid_KeyDown);
            // Grid selection changes are forwarded as SelectionChanged.
            m_griMain.AfterSelectChange += new AfterSelectChangeEventHandler(onGrid_AfterSelectChange);
        }

        /// <summary>
        /// Disables all event handlers used by the grid controller.
        /// </summary>
        protected virtual void disableGridEventHandlers()
        {
            Trace.LogEnter("GridControllerBase", "disableGridEventHandlers");
            try
            {
                // The toolbar handler is removed even when no grid is attached; each removal is
                // guarded on its own so one failure does not skip the others.
                MainToolbarController.RequestSortMenuItems -= new DelRequestSortMenuItems(onRequestSortMenuItems);
            }
            catch
            { /* do nothing */
            }

            // Grid handlers can be removed only while the grid reference is still set, which is
            // why detachGrid calls this before clearing it.
            if (m_griMain != null)
            {
                try
                {
                    m_griMain.RightMouseUp -= new MouseEventHandler(onGrid_RightMouseUp);
                }
                catch
                { /* do nothing */
                }

                try
                {
                    m_griMain.KeyDown -= new KeyEventHandler(onGrid_KeyDown);
                }
                catch
                { /* do nothing */
                }

                try
                {
                    m_griMain.AfterSelectChange -= new AfterSelectChangeEventHandler(onGrid_AfterSelectChange);
                }
                catch
                { /* do nothing */
                }
            }
        }

        /// <summary>
        /// Disables all row related functionality.
        /// </summary>
        protected virtual void disableAllRowRelatedFunctionality()
        {
            // Turns off every command that needs a selected row; derived controllers switch the
            // ones that apply back on for the current selection.
            Trace.LogEnter("GridControllerBase", "disableAllRowRelatedFunctionality");

            // disable finally all row related functionality:
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DELETE_DICT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_CUT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_COPY);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_PASTE);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE);
            FunctionalityController.disableFunctionality(
                FunctionalityID.MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_RENAME_DICT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_CHANGE_STATE);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO);

            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);

            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CONVERT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_SPLIT_DICT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_OPEN_DOCUMENT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_ATTACH_DOCUMENT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DETACH_DOCUMENT);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_ENCRYPT_SELECTED);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_DECRYPT_SELECTED);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_AUTHOR_DICTATE);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_TRANS_TRANSCRIBE);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_SEND_EMAIL);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_UPLOAD_FTP);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_ADD_TO_SPEECH_RECOGNITION_QUEUE);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_UNARCHIVE_DICTATION);
            FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_TAKE_OVER_DICTATION);
        }

        /// <summary>
        /// Updates row related functionality.
        /// </summary>
        internal virtual void updateRowRelatedFunctionality(bool forceRefresh = false)
        {
            Trace.LogEnter("GridControllerBase", "updateRowRelatedFunctionality");
            // The base always disables and ignores forceRefresh; overrides decide what to
            // re-enable.
            disableAllRowRelatedFunctionality();
        }

        /// <summary>
        /// Clears the information about the selected dictations.
        /// </summary>
        protected virtual void clearSelectedDictationsInfo()
        {
            // The base only logs; derived controllers clear their own selection data.
            Trace.LogEnter("GridControllerBase", "clearSelectedDictationsInfo");
        }

        /// <summary>
        /// Restores the previously selected DictationFileSpecs after the grid
        /// has finished updating its row content.
        /// </summary>
        internal virtual void reselectSelectedDictations(List<string> collPreviouslySelectedFileSpecs)
        {
            // The base only logs and ignores the list it is given.
            Trace.LogEnter("GridControllerBase", "reselectSelectedDictations");
        }

        /// <summary>
        /// Provides value sorted by current position to be used with toolbars,
        /// when created from time to time by each event requesting this.
        /// </summary>
        internal VisibleColumnStateButtonTool[] ColumnMenuItems
        {
            get
            {
                //iterate over all columns and sort them by visible position:
                int iToolCount = m_griMain.Columns.Count - AlwaysHiddenColumnIDs.Count;
                if (iToolCount <= 0)
                    return null;

                // Sorted by visible position. SortedList.Add throws if two exposed columns report
                // the same position.
                SortedList sortedColTools = new SortedList(iToolCount);

                ColumnEnumerator enumerator = m_griMain.Columns.GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        UltraGridColumn col = enumerator.Current;
                        // only columns that are exposed to the outer world
                        if (!AlwaysHiddenColumnIDs.Contains(col.Key))
                        {
                            // Each exposed column becomes one visibility toggle tool, keyed by its
                            // current visible position.
                            sortedColTools.Add(col.Header.VisiblePosition,
                                               new VisibleColumnStateButtonTool(col));
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                ArrayList toolList = new ArrayList(iToolCount);
                // Values come out in ascending position, so the menu follows the on-screen column
                // order.
                toolList.AddRange(sortedColTools.Values);

                // A new array is returned on each call, built from the columns as they are at that
                // moment.
                return (VisibleColumnStateButtonTool[])toolList.ToArray(typeof (
                                                                             VisibleColumnStateButtonTool));
            }
        }

        #region Event handling

        /// <summary>
        /// Handler that deals with generating the sorting related menu items for the main toolbar.
        /// </summary>
        protected virtual void onRequestSortMenuItems(RequestSortMenuItemsEventArgs e)
        {
            Trace.LogEnter("GridControllerBase", "onRequestSortMenuItems");

            // disallow the sorting menu item, if there is nothing to make segnifikant sorting selection for
            if (m_griMain.Columns.Count <= AlwaysHiddenColumnIDs.Count)
            {
                e.LastSortedToolPos = -1;
                e.Items = null;
                return;
            }

            SortedColumnStateButtonTool sortedTool = null;

            ArrayList toolList = new ArrayList(m_griMain.Columns.Count - AlwaysHiddenColumnIDs.Count);

            int iLastSortedToolPos = -1;

            ColumnEnumerator enumerator = m_griMain.Columns.GetEnumerator();

            try
            {
                while (enumerator.MoveNext())
                {
                    UltraGridColumn col = enumerator.Current;
                    // only columns that are exposed to the outer world
                    if (!AlwaysHiddenColumnIDs.Contains(col.Key))
                    {
                        // fill into array (sorted ones first, ordered according to sort order)
                        sortedTool = new SortedColumnStateButtonTool(col);
                        // Sorted tools fill a front block in the order the enumerator yields them,
                        // and the rest are appended. With A unsorted, B sorted, C sorted and D
                        // unsorted the list is B, C, A, D, and the last sorted position is 1.
                        toolList.Insert(sortedTool.Sorted ? ++iLastSortedToolPos : toolList.Count,
                                        sortedTool);
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // -1 means no column is sorted; otherwise it is the index of the last sorted tool.
            e.LastSortedToolPos = iLastSortedToolPos;
            e.Items = (SortedColumnStateButtonTool[])toolList.ToArray(typeof (
                                                                           SortedColumnStateButtonTool));
        }

        /// <summary>
        /// Brings up the associated popup for the main grid
        /// </summary>
        protected virtual void showGridContextMenu(string sPopupToolKey, Point menuLocationClientCoordinates)
        {
            Trace.LogEnter("GridControllerBase", "showGridContextMenu", "{0}", sPopupToolKey);
            // The location is in the grid's client coordinates, and an empty key is passed by both
            // callers in this class.
            MainToolbarController.showPopupMenu(m_griMain, menuLocationClientCoordinates, sPopupToolKey);
        }

        /// <summary>
        /// Returns the text to be shown as a tooltip.
        /// </summary>
        /// <param name="griCell">The grid cell.</param>
        /// <returns>String value to be shown / empty if no tooltip should be shown for this cell.</returns>
        protected virtual string getToolTipValue(UltraGridCell griCell)
        {
            // Null and DBNull values fall through to the cell's display text.
            if (griCell.Value != null && griCell.Value != DBNull.Value)
            {
                // Boolean cells show localized yes or no rather than the raw value.
                if (griCell.Value is bool)
                {
                    if (!(bool) griCell.Value)
                        return EnumHelper.getNoLocalized();
                    else
                        return EnumHelper.getYesLocalized();
                }
                if (griCell.Column.Key == "WL_EXTENSION")
                {
                    string ext = griCell.Text;
                    try
                    {
                        // The extension's enum name is used; if the cast throws, the cell text
                        // captured above is kept.
                        ext = ((MediaExtension)griCell.Value).ToString();
                    }
                    catch
                    {
                    }
                    return ext;
                }
                if (griCell.Column.Key == "WL_MAIN_DOCUMENT_EXTENSION")
                {
                    string ext = griCell.Text;
                    try
                    {
                        // Any ToString failure is swallowed and the cell text is used.
                        ext = griCell.Value.ToString();
                    }
                    catch
                    {
                    }
                    return ext;
                }
            }
            return griCell.Text;
        }

        #endregion Event handling

        private void SetGridColumnEnumInformation(GridColumn gridColumn, IDictationPropertyInformation dictPropInfo)
        {
            Trace.LogEnter("GridControllerBase", "SetGridColumnEnumInformation");
            // With no property info, the type chosen from the column's data type stays, except for
            // the special cases below.
            if (dictPropInfo == null)
            {
                switch (gridColumn.Datatype)
                {
                    case enGridColumnDataTypes.Bool:
                        // Boolean columns filter by a yes/no value list.
                        gridColumn.EnumValues = EnumHelper.YesNoEnumValues;
                        break;
                    default:
                        if (gridColumn.UniqueID == "WL_EXTENSION")
                        {
                            // Extension filtering works on the integer value, with one entry per
                            // MediaExtension member pairing its number with its name.
                            gridColumn.Datatype = enGridColumnDataTypes.Int;
                            EnumValueCollection values = new EnumValueCollection();
                            foreach (MediaExtension ext in Enum.GetValues(typeof (MediaExtension)))
                            {
                                values.Add(new EnumValue((int) ext, ext.ToString()));
                            }
                            gridColumn.EnumValues = values;
                        }
                        else if (gridColumn.UniqueID == "WL_RESTRICTION")
                        {
                            // Restriction filtering uses a fixed list of five integer values
                            // paired with localized labels.
                            gridColumn.Datatype = enGridColumnDataTypes.Int;
                            EnumValueCollection values = new EnumValueCollection();
                            values.Add(new EnumValue(1,
                                                         WLStrings.TOOLTIP_RESTRICTION_NONE));
                            values.Add(new EnumValue(16,
                                                         WLStrings.TOOLTIP_RESTRICTION_ALL));
                            values.Add(new EnumValue(8,
                                                         WLStrings.TOOLTIP_RESTRICTION_NO_DELETE));
                            values.Add(new EnumValue(4,
                                                         WLStrings.TOOLTIP_RESTRICTION_NO_DICT_PROP_EDIT));
                            values.Add(new EnumValue(2,
                                                         WLStrings.TOOLTIP_RESTRICTION_NO_SOUND_EDIT));
                            gridColumn.EnumValues = values;
                        }
                        break;
                }
            }
            else
            {
                // With property info, the property's basic type overrides the type from the data
                // column; types not listed keep that type.
                switch (dictPropInfo.Type)
                {
                    case enBasicTypes.Int:
                        gridColumn.Datatype = enGridColumnDataTypes.Int;
                        break;
                    case enBasicTypes.DateTime:
                        gridColumn.Datatype = enGridColumnDataTypes.DateTime;
                        break;
                    case enBasicTypes.String:
                        gridColumn.Datatype = enGridColumnDataTypes.String;
                        break;
                    case enBasicTypes.Bool:
                        gridColumn.EnumValues = EnumHelper.YesNoEnumValues;
                        // Boolean properties return here, so any enum values of the property are
                        // not applied.
                        return;
                }

                // Enum descriptions replace any value list set so far, pairing each description's
                // value with its identifier.
                if (dictPropInfo.EnumValues != null)
                {
                    EnumValueCollection values = new EnumValueCollection();
                    foreach (IEnumDescription cur in dictPropInfo.EnumValues)
                    {
                        values.Add(new EnumValue(cur.Value, cur.Identifier));
                    }

                    gridColumn.EnumValues = values;
                }
            }
        }

        /// <summary>
        /// Deactivate the grid object.
        /// </summary>
        /// <param name="bStoreGridSettings">
        /// Controlls whether or not the grid settings
        /// should be stored to the user settings.
        /// </param>
        private void deactivate(bool bStoreGridSettings)
        {
            Trace.LogEnter("GridControllerBase", "deactivate", "{0}", bStoreGridSettings);

            // Handlers come off first, even with no grid, because the toolbar subscription is
            // static.
            disableGridEventHandlers();

            // Without a grid there is nothing to hide or clear.
            if (m_griMain == null)
                return;

            // disable stuff that depends on selection...
            disableAllRowRelatedFunctionality();
            GridHelper.clearSelectionRowsFast(m_griMain);

            // The selection-info hook runs after the grid selection is cleared, so derived data
            // matches the empty selection.
            clearSelectedDictationsInfo();

            if (bStoreGridSettings)
            {
                // Stores settings only when asked; attachGrid passes false because the new grid
                // has no loaded layout yet.
                storeGridColumnSettings();
            }

            m_griMain.Hide();
            // Undocking after hiding means the grid no longer fills its parent; activate docks it
            // again.
            m_griMain.Dock = DockStyle.None;
        }

        #region Event handling
        private void onGrid_RightMouseUp(object sender, MouseEventArgs e)
        {
            Trace.LogEnter("GridControllerBase", "onGrid_RightMouseUp");
            // Finds the cell under the mouse, if there is one.
            CellUIElement target = m_griMain.getCellUIElementFromPoint(e);

            // Right-clicking an unselected row selects the clicked cell; right-clicking an already
            // selected row keeps a multi-row selection for the menu.
            if (target != null && !target.Row.Selected)
            {
                target.Cell.Selected = true;
            }

            // The menu is shown even when the click was on no cell.
            showGridContextMenu("", new Point(e.X, e.Y));
        }

        private void onGrid_KeyDown(object sender, KeyEventArgs e)
        {
            Trace.LogEnter("GridControllerBase", "onGrid_KeyDown");
            // Only the context-menu key is handled; other keys pass through.
            if (e.KeyCode == Keys.Apps)
            {
                // context menu key pressed
                Point context = Point.Empty;

                UIElement el = null;
                // A selected cell is preferred over a selected row for placing the menu.
                if (m_griMain.SelectedCell != null)
                {
                    el = m_griMain.SelectedCell.GetUIElement();
                }
                else if (m_griMain.SelectedRow != null)
                {
                    el = m_griMain.SelectedRow.GetUIElement();
                }

                if (el != null)
                {
                    // The menu appears 10 pixels right and down from the element's top-left
                    // corner, clamped to at least 10. An element at (-5, 40) gives (5, 50), which
                    // becomes (10, 50).
                    context = el.Rect.Location;
                    context.Offset(10, 10);
                    context.X = Math.Max(10, context.X);
                    context.Y = Math.Max(10, context.Y);
                    // With neither a selected cell nor a selected row, no menu is shown.
                    showGridContextMenu("", context);
                }
            }
        }

        /// <summary>
        /// After selection has been changed.
        /// </summary>
        private void onGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            Trace.LogEnter("GridControllerBase", "onGrid_AfterSelectChange");
            // Subscribers are called only if any are attached.
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        private void onGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            Trace.LogEnter("GridControllerBase", "onGrid_AfterColPosChanged");
            // Only moves rewrite the order; other position change kinds are ignored.
            if (e.PosChanged == PosChanged.Moved)
            {
                string strOrder = "";
                SortedList sl = new SortedList();
                // Columns of the first band are collected by visible position; two columns with
                // the same position would make SortedList.Add throw.
                for (int i = 0; i < m_griMain.DisplayLayout.Bands[0].Columns.Count; i++)
                {
                    sl.Add(m_griMain.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition, m_griMain.DisplayLayout.Bands[0].Columns[i].Key);
                }

                // Keys are taken in ascending position, always-hidden ones are skipped, and ',' is
                // passed as the separator. Positions 0:"A", 1:"X", 2:"B" with X always hidden give
                // "A,B".
                foreach (string s in sl.Values)
                {
                    if (!AlwaysHiddenColumnIDs.Contains(s))
                    {
                        StringHelper.addPostfixIfNotEmpty(ref strOrder, ",");
                        strOrder += s;
                    }
                }

                // Written on every user move while watching is on, and read again by
                // loadGridColumnSettings as the order setting.
                UserSettController.QuickAccess.WL_DictationListColumnsOrder = strOrder;
            }
        }
        #endregion Event handling
    }
}
