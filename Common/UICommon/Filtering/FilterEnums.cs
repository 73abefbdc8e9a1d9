namespace Zentevik.GALNENIA.SpeechExec.UICommon.Filtering
{
    /// <summary>The kinds of values a filterable column holds.</summary>
    public enum enGridColumnDataTypes
    {
        String,
        Int,
        Decimal,
        Date,
        DateTime,
        Bool,
        Enum,
        EnumSet
    }

    /// <summary>How a filter criterion compares a column with its value.</summary>
    public enum FilterOperatorEnum
    {
        IsEqualTo,
        NotEqual,
        GreaterThan,
        LessThan,
        GreateOrEqualThan,
        LessOrEqualThan,
        EnumSet,
        NotEnumSet,
        IsNull,
        NotNull
    }

    /// <summary>How the criteria of a filter are joined.</summary>
    public enum FilterLogicalOperatorEnum
    {
        AND,
        OR
    }
}
