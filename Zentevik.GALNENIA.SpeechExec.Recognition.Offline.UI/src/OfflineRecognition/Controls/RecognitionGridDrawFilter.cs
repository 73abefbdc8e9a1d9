using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using System.Drawing.Drawing2D;
namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
    /// <summary>
    /// Draw filter class for Offline recognition grid.
    /// </summary>
    internal class RecognitionGridDrawFilter : IUIElementDrawFilter
    {
        DSRecognitionQueue.QueueDataTable m_table;
        Color m_progressStartColor;
        Color m_progressEndColor;
        ExecUltraGrid m_grid;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table">Table containing grid data.</param>
        /// <param name="progressStartColor">Progress bar start clolor.</param>
        /// <param name="progressEndColor">Progress bar end color.</param>
        /// <param name="grid">Recognition Grid</param>
        internal RecognitionGridDrawFilter(DSRecognitionQueue.QueueDataTable table,
                                                Color progressStartColor,
                                                Color progressEndColor,
                                                ExecUltraGrid grid)
        {
            Trace.LogEnter("RecognitionGridDrawFilter", "RecognitionGridDrawFilter");
            m_table = table;
            m_grid = grid;
            m_progressStartColor = progressStartColor;
            m_progressEndColor = progressEndColor;
        }        
        /// <summary>
        /// Provides the custom progress bar indicator status for Offline recognition jobs.
        /// </summary>
        /// <param name="recognitionState">recognition job state</param>
        /// <returns>true/false</returns>
        private bool RenderCustomProgressIndicator(OfflineRecognitionState recognitionState)
        {
            Trace.LogEnter("RecognitionGridDrawFilter", "RenderCustomProgressIndicator");

            // Only jobs that are still moving get a bar: pending, transferring, cancelling and in
            // progress. Every other state keeps the plain cell text.
            switch (recognitionState)
            {
                case OfflineRecognitionState.Pending:
                case OfflineRecognitionState.Transferring:
                case OfflineRecognitionState.Cancelling:
                case OfflineRecognitionState.SigInProgress:                    
                    return true;
            }

            return false;
        }

        #region IUIElementDrawFilter Members
        /// <summary>
        /// Draw element in grid for progress bar(filter of type IUIElementDrawFilter)
        /// </summary>
        /// <param name="drawPhase">draw phase</param>
        /// <param name="drawParams">ref UIDrawParams</param>
        /// <returns>true: means grid will call DrawElement later with the draw parameters; 
        /// false: will not call your DrawElement method later</returns>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            EditorWithTextUIElement editorWithTextUIElement = drawParams.Element as EditorWithTextUIElement;

            if (editorWithTextUIElement != null)
            {
                CellUIElement cellUIElement = editorWithTextUIElement.GetAncestor(typeof(CellUIElement)) as CellUIElement;
                if (cellUIElement != null)
                {
                    UltraGridCell cell = cellUIElement.Cell;
                    if (cell.Column.Key == m_table.ProgressDisplayColumn.ColumnName)
                    {
                        // The state is read from the same row through its own column. That column
                        // decides whether the progress column shows a bar instead of its text.
                        object recognitionState = cell.Row.Cells[m_table.RecognitionStateColumn.ColumnName].Value;
                        if (recognitionState != null)
                        {
                            // An empty state string is skipped before the cast. The cast requires
                            // a boxed OfflineRecognitionState and throws for any other type.
                            if (recognitionState.ToString() != "" && RenderCustomProgressIndicator((OfflineRecognitionState)recognitionState))
                            {
                                // Setup rectangle to paint
                                Rectangle bounds = editorWithTextUIElement.RectInsideBorders;
                                Graphics graphics = drawParams.Graphics;
                                // The bar takes the middle three fifths of the cell, inset 2
                                // pixels top and bottom; the height never drops below 1. For a
                                // cell 100 wide and 20 high inside its borders, the bar is 60 wide
                                // from x+20 and 16 high.
                                bounds = new Rectangle(bounds.Left + bounds.Width / 5, bounds.Top + 2,
                                                        3 * (bounds.Width / 5), Math.Max(bounds.Height - 4, 1));

                                // Setup gradient brush
                                int numericValue = (int)cell.Row.Cells[m_table.ProgressColumn.ColumnName].Value;
                                // The gradient spans the full bar width, not just the filled part,
                                // so a partly filled bar shows only the start of the color range.
                                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, m_progressStartColor, m_progressEndColor, LinearGradientMode.Horizontal))
                                {
                                    // Fill bounds with brush using numeric value as percentage
                                    Rectangle rect = new Rectangle(bounds.Left, bounds.Top,
                                                                   bounds.Width * numericValue / 100, bounds.Height);
                                    graphics.FillRectangle(brush, rect);

                                    // Draw border and text
                                    bounds = new Rectangle(bounds.Left, bounds.Top - 1, bounds.Width, bounds.Height + 1);
                                    graphics.DrawRectangle(Pens.Black, bounds);
                                    SizeF textSize = graphics.MeasureString(string.Format("{0}%", numericValue), m_grid.Font);
                                    // The text is centered within the outline and truncated to
                                    // whole pixels. One pixel is added to each side so that
                                    // rounding down does not clip the last glyph.
                                    bounds = new Rectangle(bounds.Left + (bounds.Width - (int)textSize.Width) / 2,
                                                           bounds.Top + (bounds.Height - (int)textSize.Height) / 2,
                                                           (int)textSize.Width + 1, (int)textSize.Height + 1);
                                    graphics.DrawString(string.Format("{0}%", numericValue), m_grid.Font, Brushes.Black, bounds);

                                    // Returning false after painting stops the default drawing for
                                    // this element in this phase.
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            // Cells in other columns and jobs in other states fall through to here and keep their
            // default drawing.
            return true;
        }
        /// <summary>
        /// Get phases to filter(filter of type IUIElementDrawFilter).
        /// note)
        /// This method will return draw phases that grid calls this class DrawElement method
        /// "grid calls your DrawElement later with the draw parameters; 
        /// </summary>
        /// <param name="drawParams">ref UIDrawParams</param>
        /// <returns>The phases that you want the grid to call your DrawElement for the given element.</returns>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // Filtering only after the children are drawn means the bar is painted over the
            // editor's own text and background.
            return DrawPhase.AfterDrawChildElements;
        }
        #endregion
    }
}
