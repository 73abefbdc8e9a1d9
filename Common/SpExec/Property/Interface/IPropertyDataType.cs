namespace SpExec.Property.Interface
{
    /// <summary>
    /// The data type of a property value.
    /// </summary>
    public interface IPropertyDataType
    {
    }
}
