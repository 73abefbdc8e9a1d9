using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Common.DataSourceHandling
{
    public static class DataSourceHelper
    {
        /// <summary>
        /// The data row behind a bound list item (a DataRowView or a DataRow), or null.
        /// </summary>
        public static DataRow GetDataRow(object listObject)
        {
            var view = listObject as DataRowView;
            return view != null ? view.Row : listObject as DataRow;
        }
    }
}
