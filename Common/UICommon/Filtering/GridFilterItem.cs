/*
 * Holds one filter criterion and renders it as a DataView row filter expression. The column key
 * goes in brackets, the operator picks the comparison, and the value is formatted by the
 * criterion's data type. The constructor does not set Datatype, so it stays String until a caller
 * sets it. GridFilterStringFactory sets it from the matching column before rendering.
 */
using System;
using System.Globalization;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
    /// <summary>One criterion of a filter: a column, an operator and a value.</summary>
    [Serializable]
    public class GridFilterItem
    {
        public GridFilterItem()
        {
        }

        public GridFilterItem(string uniqueID, string columnName, FilterOperatorEnum filterOperator, string comparisonValue)
        {
            UniqueID = uniqueID;
            ColumnName = columnName;
            Operator = filterOperator;
            Value = comparisonValue;
        }

        public string UniqueID { get; set; }

        public string ColumnName { get; set; }

        /// <summary>The criterion's column as shown (for a custom property filter: the property's name).</summary>
        public string Text => ColumnName;

        public FilterOperatorEnum Operator { get; set; }

        public string Value { get; set; }

        public enGridColumnDataTypes Datatype { get; set; }

        /// <summary>The criterion as a DataView row filter expression.</summary>
        public string ToFilterString()
        {
            // The key, not ColumnName, names the column, and the brackets let keys with spaces or
            // other special characters be read as one name.
            string column = "[" + UniqueID + "]";
            string value = FormatValue(Value);
            switch (Operator)
            {
                case FilterOperatorEnum.IsEqualTo: return column + " = " + value;
                case FilterOperatorEnum.NotEqual: return column + " <> " + value;
                case FilterOperatorEnum.GreaterThan: return column + " > " + value;
                case FilterOperatorEnum.LessThan: return column + " < " + value;
                case FilterOperatorEnum.GreateOrEqualThan: return column + " >= " + value;
                case FilterOperatorEnum.LessOrEqualThan: return column + " <= " + value;
                case FilterOperatorEnum.EnumSet: return column + " IN (" + value + ")";
                case FilterOperatorEnum.NotEnumSet: return "NOT " + column + " IN (" + value + ")";
                case FilterOperatorEnum.IsNull: return column + " IS NULL";
                // This default covers NotNull and any other operator value.
                default: return column + " IS NOT NULL";
            }
        }

        private string FormatValue(string value)
        {
            // Null counts as empty text, so every branch below has a string to parse.
            value = value ?? "";
            switch (Datatype)
            {
                case enGridColumnDataTypes.Int:
                case enGridColumnDataTypes.Decimal:
                    double number;
                    // The value is parsed with the current culture and written in invariant form,
                    // so "1,5" under a German culture becomes 1.5. Text that does not parse
                    // becomes 0.
                    return double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out number)
                        ? number.ToString(CultureInfo.InvariantCulture) : "0";
                case enGridColumnDataTypes.Date:
                case enGridColumnDataTypes.DateTime:
                    DateTime date;
                    // Dates go between # signs in month/day/year form, the form row filter
                    // expressions read. Text that does not parse becomes DateTime.MinValue, which
                    // gives #01/01/0001 00:00:00#.
                    return "#" + (DateTime.TryParse(value, out date) ? date : DateTime.MinValue).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case enGridColumnDataTypes.Bool:
                    // Only "true" in any letter case, or "1", gives true. Anything else, the empty
                    // string included, gives false.
                    return value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1" ? "true" : "false";
                default:
                    // Text is put in single quotes and each inner quote is doubled, so O'Neil
                    // becomes 'O''Neil'.
                    return "'" + value.Replace("'", "''") + "'";
            }
        }
    }
}
