using System;
using System.Data;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
    public static class FilteringHelper
    {
        /// <summary>The kind of filter values for a data column's type.</summary>
        public static enGridColumnDataTypes getFilterDataTypeByColumnType(DataColumn column)
        {
            Type type = column.DataType;
            if (type == typeof(bool)) return enGridColumnDataTypes.Bool;
            if (type == typeof(DateTime)) return enGridColumnDataTypes.DateTime;
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)) return enGridColumnDataTypes.Int;
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float)) return enGridColumnDataTypes.Decimal;
            return enGridColumnDataTypes.String;
        }

        /// <summary>The texts the column holds in its table, each once and sorted, as the values
        /// a filter on the column picks from.</summary>
        public static EnumValueCollection getColumnValues(DataColumn column)
        {
            EnumValueCollection values = new EnumValueCollection();
            foreach (string text in column.Table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).Where(t => t != "").Distinct().OrderBy(t => t))
            {
                values.Add(new EnumValue(text, text));
            }
            return values;
        }

        /// <summary>The operator's localized text (its name when no text exists).</summary>
        public static string getFilterOperatorStringLocalized(FilterOperatorEnum op)
        {
            return UICommonStrings.ResourceManager.GetString("FILTER_OPERATOR_" + op.ToString().ToUpperInvariant()) ?? op.ToString();
        }
    }
}
