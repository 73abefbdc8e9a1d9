using System.Resources;
using Infragistics.Win.UltraWinGrid;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    public static class GridHelper
    {
        /// <summary>
        /// Sets each column caption to the resource text DBCOL_NAME_ + column key, where there is one.
        /// </summary>
        public static void setGridDBColumnCaptions(UltraGrid grid, ResourceManager resourceManager)
        {
            foreach (UltraGridBand band in grid.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    string caption = resourceManager.GetString("DBCOL_NAME_" + column.Key);
                    if (caption != null)
                    {
                        column.Header.Caption = caption;
                    }
                }
            }
        }
    }
}
