/*
 * Keeps the registered grid controllers and the one that is active, if any. changeView picks the
 * controller whose ControlledDatasetType is exactly the runtime type of the data set. It then
 * hands that controller the data set, activates it and raises ActiveGridChanged. A null data set
 * or an unknown type deactivates the current controller instead. SelectionChanged events from
 * registered controllers are forwarded as ActiveGridSelectionChanged only when they come from the
 * active controller. getActiveGridDictationsInfo counts rows, lengths and urgent dictations of the
 * active grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Knows the grid controllers of the main window and which of them is active: showing a
    /// dictation list activates the controller of that list's type.
    /// </summary>
    internal static class MainGridController
    {
        private static readonly List<GridControllerBase> m_controllers = new List<GridControllerBase>();
        private static GridControllerBase m_activeController;

        internal static event EventHandler ActiveGridChanged;
        internal static event EventHandler ActiveGridSelectionChanged;

        internal static GridControllerBase ActiveController
        {
            get { return m_activeController; }
        }

        /// <summary>
        /// Null while no controller is active.
        /// </summary>
        internal static WorklistGrid ActiveGrid
        {
            get { return m_activeController == null ? null : m_activeController.Grid; }
        }

        internal static void addGridController(GridControllerBase controller)
        {
            Trace.LogEnter("MainGridController", "addGridController");
            // A duplicate registration is ignored, which also keeps the selection handler from
            // being subscribed twice.
            if (m_controllers.Contains(controller)) return;
            m_controllers.Add(controller);
            controller.SelectionChanged += onControllerSelectionChanged;
        }

        internal static GridControllerBase[] getAllGridControllers()
        {
            return m_controllers.ToArray();
        }

        /// <summary>Shows the list in the grid of the controller for its type and makes that
        /// controller the active one.</summary>
        internal static void changeView(DataSet ds)
        {
            Trace.LogEnter("MainGridController", "changeView");
            // The comparison is by exact type, so a data set of a derived type finds no
            // controller. With several matches, the first one registered wins.
            GridControllerBase controller = ds == null ? null : m_controllers.Find(c => c.ControlledDatasetType == ds.GetType());
            if (controller == null)
            {
                // This also raises ActiveGridChanged, with a null sender.
                deactivateAll();
                return;
            }
            // activate adds the grid handlers, so the active controller is deactivated first,
            // also when it stays the active one
            if (m_activeController != null) m_activeController.deactivate();
            m_activeController = controller;
            controller.setDS(ds);
            controller.activate();
            controller.updateRowRelatedFunctionality();
            // The sender is the newly active controller.
            if (ActiveGridChanged != null) ActiveGridChanged(controller, EventArgs.Empty);
        }

        internal static void deactivateAll()
        {
            Trace.LogEnter("MainGridController", "deactivateAll");
            foreach (GridControllerBase controller in m_controllers)
            {
                // Only the active controller is deactivated, since the others hold no handlers
                // from activate.
                if (controller == m_activeController) controller.deactivate();
            }
            m_activeController = null;
            if (ActiveGridChanged != null) ActiveGridChanged(null, EventArgs.Empty);
        }

        internal static void storeGridSettings()
        {
            Trace.LogEnter("MainGridController", "storeGridSettings");
            foreach (GridControllerBase controller in m_controllers)
            {
                controller.storeGridColumnSettings();
            }
        }

        /// <summary>Counts of the active grid's list; not valid while no grid is active.</summary>
        internal static ActiveGridDictationsInfo getActiveGridDictationsInfo()
        {
            ActiveGridDictationsInfo info = new ActiveGridDictationsInfo();
            WorklistGrid grid = ActiveGrid;
            // With no active grid, IsInfoValid stays false and all counts stay zero.
            if (grid == null) return info;
            info.IsInfoValid = true;
            foreach (DataRow row in allRows(grid))
            {
                DSFILELIST.DICTATIONRow dict = row as DSFILELIST.DICTATIONRow;
                // RowCount includes rows that are not dictation rows, but only dictation rows add
                // length and urgency. Example: 3 rows, 2 of them dictations of 60 and 90 seconds,
                // give RowCount 3 and a total length of 2:30.
                info.RowCount++;
                if (dict == null) continue;
                info.LengthOfAllDictations += TimeSpan.FromSeconds(dict.DICTLENGTHSECONDS);
                if (dict.INNER_ISURGENT) info.PriorityDictationCount++;
            }
            // Selected rows are read separately from the grid's selection. For them only the count
            // and the length are summed, not the urgent dictations.
            foreach (DataRow row in grid.SelectedDataRows)
            {
                DSFILELIST.DICTATIONRow dict = row as DSFILELIST.DICTATIONRow;
                info.SelectedRowCount++;
                if (dict != null) info.LengthOfSelectedDictations += TimeSpan.FromSeconds(dict.DICTLENGTHSECONDS);
            }
            return info;
        }

        private static IEnumerable<DataRow> allRows(WorklistGrid grid)
        {
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in grid.Rows)
            {
                DataRow dataRow = grid.getDataRowOfGridRow(row);
                // Grid rows that map to no data row are skipped and so are not counted.
                if (dataRow != null) yield return dataRow;
            }
        }

        private static void onControllerSelectionChanged(object sender, EventArgs e)
        {
            // Selection changes in inactive grids are dropped, so they neither update the row
            // functions nor reach listeners.
            if (sender != m_activeController) return;
            m_activeController.updateRowRelatedFunctionality();
            if (ActiveGridSelectionChanged != null) ActiveGridSelectionChanged(sender, e);
        }
    }
}
