namespace Galnenia.XmlExchange
{
    /// <summary>
    /// A status entry of the XML data exchange file (the workflow names it by an alias only).
    /// </summary>
    public class GeneralStatusEntry
    {
    }
}
