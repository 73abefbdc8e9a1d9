namespace SpExec.Property.Interface
{
    /// <summary>
    /// One entry of a pick list: the text shown to the user and the value that gets stored.
    /// </summary>
    public class SelectableEnumValuePair
    {
        public SelectableEnumValuePair(string displayValue, object value)
        {
            DisplayValue = displayValue;
            Value = value;
        }

        public string DisplayValue { get; private set; }

        public object Value { get; private set; }

        public override string ToString()
        {
            return DisplayValue;
        }
    }
}
