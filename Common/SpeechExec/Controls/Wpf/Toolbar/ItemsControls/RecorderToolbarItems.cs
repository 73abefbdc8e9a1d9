namespace SpeechExec.Controls.Wpf.Toolbar.ItemsControls
{
    /// <summary>
    /// The items of the recorder toolbar of the recognition windows.
    /// </summary>
    public enum RecorderToolbarItems
    {
        Record,
    }
}
