using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms
{
    /// <summary>
    /// The program's common look of grids and link buttons.
    /// </summary>
    public sealed class TemplateFormWrapper
    {
        public static TemplateFormWrapper I { get; } = new TemplateFormWrapper();

        /// <summary>
        /// The common grid look: grid lines, no row selectors, row selection by click.
        /// </summary>
        public static void InitGridAppearance(UltraGrid grid)
        {
            grid.GridLinesVisible = true;
            grid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            grid.DisplayLayout.Override.HeaderAppearance.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Gives the grid the common look of the worklist grids, with extended row selection.
        /// </summary>
        public void CopyGridTemplate(UltraGrid grid)
        {
            InitGridAppearance(grid);
            grid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            grid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        /// <summary>
        /// Makes the button look like a link: flat, without border, blue text.
        /// </summary>
        /// <summary>The link look of the 2019 style (the same flat link look).</summary>
        public void InitLinkButtonAppearance2019(UltraButton button)
        {
            InitLinkButtonAppearance(button);
        }

        public void InitLinkButtonAppearance(UltraButton button)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.ForeColor = Color.Blue;
        }
    }
}
