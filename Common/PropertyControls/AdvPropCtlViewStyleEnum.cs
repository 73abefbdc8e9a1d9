namespace Zentevik.GALNENIA.SpeechExec.PropertyControls
{
    /// <summary>How a property list shows its properties.</summary>
    public enum AdvPropCtlViewStyleEnum
    {
        /// <summary>One row per property: caption and value.</summary>
        Grid,
    }
}
