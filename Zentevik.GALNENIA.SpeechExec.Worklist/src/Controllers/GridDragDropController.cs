/*
 * Starts a shell file drag of the selected dictations when the user drags with the left button in
 * one grid. A single shared instance listens to that grid's mouse events. A left-button press
 * records a box of the system drag size, centred on the press point. The drag starts once a
 * left-button move leaves that box. attachControl first unhooks any previously attached grid, so
 * the handlers are subscribed to one grid only, even when the same grid is attached again.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Dragging the selected dictations out of the file list grid (as their files, e.g. to the
    /// Windows shell or onto a folder of the folder tree).
    /// </summary>
    internal class GridDragDropController
    {
        private static readonly GridDragDropController s_instance = new GridDragDropController();
        private WorklistGrid m_grid;
        private System.Drawing.Rectangle m_dragBox = System.Drawing.Rectangle.Empty;

        internal static GridDragDropController I => s_instance;

        internal void attachControl(WorklistGrid grid)
        {
            Trace.LogEnter("GridDragDropController", "attachControl");
            detachGrid();
            m_grid = grid;
            m_grid.MouseDown += onMouseDown;
            m_grid.MouseMove += onMouseMove;
        }

        internal void detachGrid()
        {
            if (m_grid == null) return;
            m_grid.MouseDown -= onMouseDown;
            m_grid.MouseMove -= onMouseMove;
            m_grid = null;
        }

        /// <summary>The tree controller keeps the folder types that take no drop; nothing more for the grid.</summary>
        internal void AttachDisabledDragDropFolderTypes()
        {
            CopyPasteController.I.AttachDisabledFolderTypes();
        }

        private void onMouseDown(object sender, MouseEventArgs e)
        {
            System.Drawing.Size dragSize = SystemInformation.DragSize;
            // Example: with a 4×4 drag size, a left press at (100, 50) gives the box (98, 48, 4,
            // 4). Any other button clears the box, so the following moves start nothing.
            m_dragBox = e.Button == MouseButtons.Left ? new System.Drawing.Rectangle(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height) : System.Drawing.Rectangle.Empty;
        }

        private void onMouseMove(object sender, MouseEventArgs e)
        {
            // An empty box means there was no left press, or a drag has already started from it.
            // Moves that stay inside the box are treated as jitter of a click.
            if (e.Button != MouseButtons.Left || m_dragBox == System.Drawing.Rectangle.Empty || m_dragBox.Contains(e.X, e.Y)) return;
            // The box is cleared before the drag so that later moves need a new press before
            // another drag can start.
            m_dragBox = System.Drawing.Rectangle.Empty;
            FileListController controller = MainGridController.ActiveController as FileListController;
            string[] files = controller?.SelectedDictationFileSpecs;
            // Only an active FileListController supplies files. Any other active grid type, or an
            // empty selection, starts no drag.
            if (files == null || files.Length == 0) return;
            StringCollection list = new StringCollection();
            list.AddRange(files);
            DataObject data = new DataObject();
            data.SetFileDropList(list);
            // Files are offered as a file drop list with copy or move, so the drop target chooses
            // the effect.
            m_grid.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }
    }
}
