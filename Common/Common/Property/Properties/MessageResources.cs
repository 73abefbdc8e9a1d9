namespace Zentevik.GALNENIA.SpeechExec.Common.Property.Properties
{
    /// <summary>
    /// The message strings of the property lists; the Worklist's command handlers import it
    /// (as SpMessageResources) and read no entry yet.
    /// </summary>
    public static class MessageResources
    {
    }
}
